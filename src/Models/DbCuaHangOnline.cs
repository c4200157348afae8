using System;
using System.Configuration;
using System.Data.Common;
using System.Data.Linq;
using System.Data.Linq.Mapping;

namespace CuaHangOnline.Models
{
    /// <summary>
    /// No entity maps an IsVersion column, so an update puts every column's original value in its
    /// WHERE clause, and SubmitChanges throws ChangeConflictException if the row changed meanwhile.
    /// </summary>
    public class DbCuaHangOnlineDataContext : DataContext
    {
        // The connection comes from the provider that Web.config names, so the same model runs on
        // SQL Server (System.Data.SqlClient) or on the MariaDB stand-in in stubs/SqlServer.
        public DbCuaHangOnlineDataContext() : base(Connect()) { }

        /// <summary>
        /// Nothing is opened here, because the DataContext opens the connection around each query.
        /// A missing "CuaHangOnline" entry leaves cs null, and an unregistered provider name makes
        /// GetFactory throw.
        /// </summary>
        static DbConnection Connect()
        {
            var cs = ConfigurationManager.ConnectionStrings["CuaHangOnline"];
            var con = DbProviderFactories.GetFactory(cs.ProviderName).CreateConnection();
            con.ConnectionString = cs.ConnectionString;
            return con;
        }

        public Table<SanPham> SanPhams => GetTable<SanPham>();
        public Table<DanhMuc> DanhMucs => GetTable<DanhMuc>();
        public Table<DanhMucNoiBat> DanhMucNoiBats => GetTable<DanhMucNoiBat>();
        public Table<Slide> Slides => GetTable<Slide>();
        public Table<NhaTaiTro> NhaTaiTros => GetTable<NhaTaiTro>();
        public Table<KhachHang> KhachHangs => GetTable<KhachHang>();
        public Table<pADMIN> pADMINs => GetTable<pADMIN>();
        public Table<DatHang> DatHangs => GetTable<DatHang>();
        public Table<ChitietDonHang> ChitietDonHangs => GetTable<ChitietDonHang>();
    }

    /// <summary>
    /// With no Name on [Table] or [Column], the class name is the table name and each property name
    /// is the column name, so renaming one remaps it.
    /// </summary>
    [Table]
    public class SanPham
    {
        /// <summary>
        /// The database assigns this key on insert and SubmitChanges reads it back, so a value set
        /// on a new object is not inserted.
        /// </summary>
        [Column(IsPrimaryKey = true, IsDbGenerated = true)] public int MaSp { get; set; }
        [Column] public string TenSp { get; set; }
        [Column] public int Gia { get; set; }
        [Column] public int Giamgia { get; set; }
        [Column] public int SoSao { get; set; }
        [Column] public int IdDM { get; set; }
        [Column] public int IdDMNoiBat { get; set; }
        [Column] public int SoLuongSP { get; set; }
        [Column] public string Anh { get; set; }
    }

    [Table]
    public class DanhMuc
    {
        [Column(IsPrimaryKey = true, IsDbGenerated = true)] public int Id { get; set; }
        [Column] public string TenDanhMuc { get; set; }
        /// <summary>
        /// This is nullable because the column may hold NULL. The plain int and DateTime columns
        /// here cannot load a NULL.
        /// </summary>
        [Column] public int? ParentId { get; set; }
        [Column] public int OrderNumber { get; set; }
    }

    [Table]
    public class DanhMucNoiBat
    {
        [Column(IsPrimaryKey = true, IsDbGenerated = true)] public int Id { get; set; }
        [Column] public string TenDanhMuc { get; set; }
    }

    [Table]
    public class Slide
    {
        [Column(IsPrimaryKey = true, IsDbGenerated = true)] public int Id { get; set; }
        [Column] public string Loai { get; set; }
        [Column] public string Anh { get; set; }
    }

    [Table]
    public class NhaTaiTro
    {
        [Column(IsPrimaryKey = true, IsDbGenerated = true)] public int Id { get; set; }
        [Column] public string Ten { get; set; }
        [Column] public string Anh { get; set; }
    }

    [Table]
    public class KhachHang
    {
        [Column(IsPrimaryKey = true, IsDbGenerated = true)] public int MaKH { get; set; }
        [Column] public string HoTen { get; set; }
        [Column] public string TaiKhoan { get; set; }
        [Column] public string MatKhau { get; set; }
        [Column] public DateTime NgaySinh { get; set; }
        [Column] public string Gioitinh { get; set; }
        [Column] public string DienThoai { get; set; }
        [Column] public string Email { get; set; }
        [Column] public string DiaChi { get; set; }
    }

    [Table]
    public class pADMIN
    {
        [Column(IsPrimaryKey = true, IsDbGenerated = true)] public int MaAd { get; set; }
        [Column] public string HoTen { get; set; }
        [Column] public string DienThoai { get; set; }
        [Column] public string TenDn { get; set; }
        [Column] public string MatKhau { get; set; }
        [Column] public int Quyen { get; set; }
        [Column] public string Anh { get; set; }
    }

    [Table]
    public class DatHang
    {
        [Column(IsPrimaryKey = true, IsDbGenerated = true)] public int MaDH { get; set; }
        [Column] public bool DaThanhToan { get; set; }
        [Column] public int TinhTrangGiaoHang { get; set; }
    }

    [Table]
    public class ChitietDonHang
    {
        /// <summary>
        /// MaDH and MaSp together form the key, so an order holds a product in at most one row.
        /// </summary>
        [Column(IsPrimaryKey = true)] public int MaDH { get; set; }
        [Column(IsPrimaryKey = true)] public int MaSp { get; set; }
        [Column] public int SoLuong { get; set; }
        [Column] public int DonGia { get; set; }
    }

    // The price range that ShopController builds from a "min,max" filter value.
    public class LocGia
    {
        public int Gia1 { get; set; }
        public int Gia2 { get; set; }
    }
}
