/*
 * Serves the storefront pages and the partial blocks embedded in them. Each action queries the
 * shared data context and passes the query or list to a view. Full-page actions page eight
 * products at a time, using page 1 when none is given. The category-menu partials build a child
 * count per category in ViewBag.lst, index-aligned with the model list, so the view can render
 * each category and descend through LoadChildDanhmuc.
 */
using CuaHangOnline.Models;
using PagedList;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Mvc;

namespace CuaHangOnline.Controllers
{
    public class HomeController : Controller
    {
        /// <summary>
        /// One data context per controller instance, used by every action in the request.
        /// </summary>
        DbCuaHangOnlineDataContext db = new DbCuaHangOnlineDataContext();

        public ActionResult Index(int? page)
        {
            int pageSize = 8;
            // ToPagedList skips (pageNum - 1) * pageSize items, so page 3 starts at the 17th
            // product.
            int pageNum = (page ?? 1);
            // A fixed order keeps the pages consistent between requests.
            var sanpham = from sp in db.SanPhams
                          orderby sp.SoLuongSP
                          select sp;
            return View(sanpham.ToPagedList(pageNum, pageSize));
        }

        [ChildActionOnly]
        public ActionResult DanhMucPartial()
        {
            // Top-level categories are the ones with a null ParentId.
            List<DanhMuc> lst = db.DanhMucs.Where(dm => dm.ParentId == null).OrderBy(dm => dm.OrderNumber).ToList();
            int[] soCon = new int[lst.Count];
            // Runs one count query per category; soCon[i] is the child count of lst[i].
            for (int i = 0; i < lst.Count; i++)
            {
                var lstCon = db.DanhMucs.Where(dm => dm.ParentId == lst[i].Id);
                soCon[i] = lstCon.Count();
            }
            ViewBag.lst = soCon;
            return PartialView(lst);
        }

        [ChildActionOnly]
        public ActionResult LoadChildDanhmuc(int parentId)
        {
            List<DanhMuc> lst = db.DanhMucs.Where(dm => dm.ParentId == parentId).OrderBy(dm=> dm.OrderNumber).ToList();
            // Number of direct children for this parent, available to the view.
            ViewBag.Count = lst.Count();

            int[] soCon = new int[lst.Count];
            for (int i = 0; i < lst.Count; i++)
            {
                var lstCon = db.DanhMucs.Where(dm => dm.ParentId == lst[i].Id);
                soCon[i] = lstCon.Count();
            }
            ViewBag.lst = soCon;
            // The explicit view name lets this action be invoked from its own partial for deeper
            // levels.
            return PartialView("LoadChildDanhMuc",lst);
        }

        [ChildActionOnly]
        public ActionResult DanhMucNoiBat()
        {
            var lst = from dmsp in db.DanhMucNoiBats
                      select dmsp;
            return PartialView(lst);
        }
        // partial thên trang ban đầu của index
        [ChildActionOnly]
        public ActionResult SanPhamMoi()
        {
            var lstSPMoi = (from sp in db.SanPhams
                            select sp)
                            .Where(sao => sao.SoSao == 5).Take(8);
            return PartialView(lstSPMoi);
        }
        // Load sản phẩm theo danh mục trang cha phụ
        public ActionResult SanPhamTheoDanhMuc(int idDM, int? page)
        {
            // Kept for the view, for example to build pager links for the same category.
            ViewBag.MaCD = idDM;
            int pageSize = 8;
            int pageNum = (page ?? 1);
            var lstSP = db.SanPhams.Where(s => s.IdDM == idDM);
            return View(lstSP.ToPagedList(pageNum, pageSize));
        }

        //load phần sản phẩm danh mục nổi bật
        public ActionResult SanPhamTheoDanhMucNoiBat(int idDMNB, int? page)
        {
            // Kept for the view, for example to build pager links for the same featured category.
            ViewBag.IdDMNB = idDMNB;
            int pageSize = 8;
            int pageNum = (page ?? 1);
            var lstSP = db.SanPhams.Where(n => n.IdDMNoiBat == idDMNB);
            return View(lstSP.ToPagedList(pageNum, pageSize));
        }

        // slide
        [ChildActionOnly]
        public ActionResult Slidechinh()
        {
            // dem so luong
            ViewBag.Count_Chinh =db.Slides.Where(n=>n.Loai=="chinh").Count();
            // The count above includes only "chinh", so it can be lower than the number of slides
            // selected here, which also matches "1".
            var lst = from s in db.Slides
                      where s.Loai=="chinh" || s.Loai=="1"
                      select s;
            return PartialView(lst);
        }
        [ChildActionOnly]
        public ActionResult Slidephu()
        {
            var lst = from s in db.Slides
                      where s.Loai == "2"
                      select s;
            return PartialView(lst);
        }
        //nha tai tro
        [ChildActionOnly]
        public ActionResult NhaTaiTroPartial()
        {
            var lst = from ntt in db.NhaTaiTros
                      select ntt;
            // ToList runs the query now, while the other partials pass deferred queries to their
            // views.
            return PartialView(lst.ToList());
        }
    }
}
