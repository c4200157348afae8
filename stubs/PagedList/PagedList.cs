// Stand-in for the PagedList and PagedList.Mvc packages, which NuGet does not serve here.
// Only the members the shop calls: one page of a query (the database counts and pages it)
// and a pager that links every page.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Web;
using System.Web.Mvc;

namespace PagedList
{
    public interface IPagedList
    {
        int PageNumber { get; }
        int PageCount { get; }
    }

    public interface IPagedList<out T> : IPagedList, IEnumerable<T> { }

    public class PagedList<T> : IPagedList<T>
    {
        readonly List<T> items;

        public PagedList(IQueryable<T> superset, int pageNumber, int pageSize)
        {
            PageNumber = pageNumber;
            PageCount = (superset.Count() + pageSize - 1) / pageSize;
            items = superset.Skip((pageNumber - 1) * pageSize).Take(pageSize).ToList();
        }

        public int PageNumber { get; private set; }
        public int PageCount { get; private set; }
        public IEnumerator<T> GetEnumerator() => items.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public static class PagedListExtensions
    {
        public static IPagedList<T> ToPagedList<T>(this IQueryable<T> superset, int pageNumber, int pageSize)
        {
            return new PagedList<T>(superset, pageNumber, pageSize);
        }
    }
}

namespace PagedList.Mvc
{
    public static class PagerExtensions
    {
        public static IHtmlString PagedListPager(this HtmlHelper html, IPagedList list, Func<int, string> generatePageUrl)
        {
            var sb = new StringBuilder("<div class=\"pager\">");
            for (int i = 1; i <= list.PageCount; i++)
            {
                sb.Append(i == list.PageNumber ? "<b>" + i + "</b> "
                    : "<a href=\"" + HttpUtility.HtmlAttributeEncode(generatePageUrl(i)) + "\">" + i + "</a> ");
            }
            return new HtmlString(sb.Append("</div>").ToString());
        }
    }
}
