/*
 * Provides the product search page, which shows nine products per page. A GET lists all products
 * ordered by SoLuongSP. A POST keeps products whose TenSp contains the posted "timkiem" value.
 * Both actions render the same Timkiem view.
 */
using CuaHangOnline.Models;
using PagedList;
using System;
using System.Linq;
using System.Web;
using System.Web.Mvc;

namespace CuaHangOnline.Controllers
{
    public class SearchController : Controller
    {
        DbCuaHangOnlineDataContext db = new DbCuaHangOnlineDataContext();
       
        [HttpGet]
        public ActionResult Timkiem(int? page)
        {
            int pageSize = 9;
            int pageNum = (page ?? 1);
            var sanpham = from n in db.SanPhams orderby n.SoLuongSP select n;
            return View(sanpham.ToPagedList(pageNum,pageSize));
        }
        [HttpPost]
        public ActionResult Timkiem(int? page, FormCollection collection)
        {
            // The term is read from Request.Form, not from collection.
            var tim = Request.Form["timkiem"];
            int pageSize = 9;
            int pageNum = (page ?? 1);
            // Contains becomes a substring match in the database query.
            var lstTK = db.SanPhams.Where(n => n.TenSp.Contains(tim));
            return View(lstTK.ToPagedList(pageNum, pageSize));
        }
       
    }
}
