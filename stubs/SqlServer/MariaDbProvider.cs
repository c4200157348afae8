// Stand-in for SQL Server, which can't be had here: an ADO.NET provider that hands LINQ to SQL's
// T-SQL to MariaDB (in sql_mode MSSQL, which takes [bracket] quoting), rewriting the two forms
// MariaDB refuses: SELECT TOP (n) and the SCOPE_IDENTITY() query sent after an INSERT.
using System.Data;
using System.Data.Common;
using System.Text.RegularExpressions;
using MySqlConnector;

namespace Stubs.SqlServer
{
    public class MariaDbFactory : DbProviderFactory
    {
        public static readonly MariaDbFactory Instance = new MariaDbFactory();
        /// <summary>
        /// This factory only creates connections. Its other Create methods keep the base behaviour
        /// of returning null, unlike SqlClientFactory.
        /// </summary>
        public override DbConnection CreateConnection() => new MariaDbConnection();
    }

    public class MariaDbConnection : DbConnection
    {
        internal readonly MySqlConnection Inner = new MySqlConnection();

        public override string ConnectionString { get => Inner.ConnectionString; set => Inner.ConnectionString = value; }
        public override string Database => Inner.Database;
        public override string DataSource => Inner.DataSource;
        public override string ServerVersion => Inner.ServerVersion;
        public override ConnectionState State => Inner.State;
        public override void ChangeDatabase(string databaseName) => Inner.ChangeDatabase(databaseName);
        public override void Close() => Inner.Close();

        public override void Open()
        {
            Inner.Open();
            new MySqlCommand("SET sql_mode='MSSQL'", Inner).ExecuteNonQuery();
        }

        protected override DbTransaction BeginDbTransaction(IsolationLevel isolationLevel) =>
            new MariaDbTransaction(this, Inner.BeginTransaction(isolationLevel));

        protected override DbCommand CreateDbCommand() => new MariaDbCommand { Connection = this };
    }

    public class MariaDbTransaction : DbTransaction
    {
        readonly MariaDbConnection connection;
        internal readonly MySqlTransaction Inner;

        public MariaDbTransaction(MariaDbConnection connection, MySqlTransaction inner)
        {
            this.connection = connection;
            Inner = inner;
        }

        protected override DbConnection DbConnection => connection;
        public override IsolationLevel IsolationLevel => Inner.IsolationLevel;
        public override void Commit() => Inner.Commit();
        public override void Rollback() => Inner.Rollback();
    }

    public class MariaDbCommand : DbCommand
    {
        static readonly Regex Top = new Regex(@"^SELECT TOP \((\S+)\)(.*)$", RegexOptions.Singleline);
        static readonly Regex Identity = new Regex(@"\s+SELECT CONVERT\(Int,SCOPE_IDENTITY\(\)\) AS \[value\]\s*$");
        readonly MySqlCommand inner = new MySqlCommand();
        MariaDbConnection connection;
        MariaDbTransaction transaction;

        public override string CommandText { get; set; }
        public override int CommandTimeout { get => inner.CommandTimeout; set => inner.CommandTimeout = value; }
        public override CommandType CommandType { get => inner.CommandType; set => inner.CommandType = value; }
        public override bool DesignTimeVisible { get; set; }
        public override UpdateRowSource UpdatedRowSource { get => inner.UpdatedRowSource; set => inner.UpdatedRowSource = value; }
        protected override DbParameterCollection DbParameterCollection => inner.Parameters;

        protected override DbConnection DbConnection
        {
            get => connection;
            set { connection = (MariaDbConnection)value; inner.Connection = connection?.Inner; }
        }

        protected override DbTransaction DbTransaction
        {
            get => transaction;
            set { transaction = (MariaDbTransaction)value; inner.Transaction = transaction?.Inner; }
        }

        public override void Cancel() => inner.Cancel();
        /// <summary>
        /// Prepare does nothing in this stub, whereas SqlCommand.Prepare prepares the command on
        /// the server.
        /// </summary>
        public override void Prepare() { }
        protected override DbParameter CreateDbParameter() => inner.CreateParameter();

        MySqlCommand Rewritten()
        {
            var sql = Identity.Replace(CommandText, ";\nSELECT LAST_INSERT_ID() AS [value]");
            inner.CommandText = Top.Replace(sql, "SELECT$2 LIMIT $1");
            return inner;
        }

        protected override DbDataReader ExecuteDbDataReader(CommandBehavior behavior) => Rewritten().ExecuteReader(behavior);
        public override int ExecuteNonQuery() => Rewritten().ExecuteNonQuery();
        public override object ExecuteScalar() => Rewritten().ExecuteScalar();
    }
}
