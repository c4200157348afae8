using CuaHangOnline.Models;
using System.Linq;
using System.Web.Mvc;

namespace CuaHangOnline.Areas.Admin.Controllers
{
    public class UserAdminController : Controller
    {
        DbCuaHangOnlineDataContext db = new DbCuaHangOnlineDataContext();

        [HttpGet]
        public ActionResult DangNhap()
        {
            return View();
        }

        [HttpPost]
        public ActionResult DangNhap(FormCollection f)
        {
            // SingleOrDefault gives null when no row matches, and throws when two admin rows share
            // this login name and password.
            pADMIN ad = db.pADMINs.SingleOrDefault(a => a.TenDn == f["taikhoan"] && a.MatKhau == f["matkhau"]);
            if (ad != null)
            {
                // The Admin controllers let a request in while this is set.
                Session["nAdmin"] = ad;
                return RedirectToAction("Index", "Home");
            }
            // A failed login renders the same DangNhap view again, with no message.
            return DangNhap();
        }
    }
}
