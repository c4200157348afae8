using System.Web.Mvc;
using System.Web.Routing;

namespace CuaHangOnline.Areas.Admin
{
    // Lets a request into an Admin controller only while an admin is signed in
    // (Session["nAdmin"], set by UserAdminController.DangNhap); else sends it to that sign-in.
    public class DangNhapAdminAttribute : ActionFilterAttribute
    {
        public override void OnActionExecuting(ActionExecutingContext filterContext)
        {
            if (filterContext.HttpContext.Session["nAdmin"] == null)
            {
                filterContext.Result = new RedirectToRouteResult(new RouteValueDictionary { { "action", "DangNhap" }, { "controller", "UserAdmin" } });
            }
        }
    }
}
