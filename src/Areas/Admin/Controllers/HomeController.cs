/*
 * Admin pages for products: a paged list, plus adding, editing and deleting SanPham rows through
 * one LINQ to SQL data context. Adding and editing follow the same flow. First the upload's
 * extension is checked, and the picture is saved under ~/Thuvien/img, replacing any file of that
 * name. Then the form fields are copied onto the product, SubmitChanges runs and the browser goes
 * back to Index. When the check fails, the POST action returns its GET twin, so the category lists
 * are loaded again before the form is shown. The class carries the DangNhapAdmin attribute.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using CuaHangOnline.Models;
using PagedList;
using System.IO;


namespace CuaHangOnline.Areas.Admin.Controllers
{
    [DangNhapAdmin]
    public class HomeController : Controller
    {
        /// <summary>
        /// MVC creates a controller per request, so this context and the changes it tracks last for
        /// one request.
        /// </summary>
        DbCuaHangOnlineDataContext db = new DbCuaHangOnlineDataContext();
        /// <summary>
        /// Path.GetExtension keeps the leading dot, so each allowed entry includes it and is
        /// lowercase.
        /// </summary>
        static readonly string[] DuoiAnh = { ".jpg", ".jpeg", ".png", ".gif" };

        // An upload must be a picture, as Thuvien/img is served as it is; else the form shows again.
        internal static void KiemTraAnh(ModelStateDictionary modelState, HttpPostedFileBase fFileUpload)
        {
            // The extension is lowercased before the lookup, so photo.PNG passes. A null upload
            // skips the check, which leaves the picture optional.
            if (fFileUpload != null && !DuoiAnh.Contains(Path.GetExtension(fFileUpload.FileName).ToLower()))
            {
                modelState.AddModelError("fFileUpload", "Ảnh phải là tệp .jpg, .jpeg, .png hoặc .gif");
            }
        }

        public ActionResult Index(int? page)
        {
            int pageSize = 8;
            // Tạo biến số trang
            int pageNumber = (page ?? 1);
            // Truyền vào trang
            var sp = from s in db.SanPhams select s;

            // Ordering by MaSp comes before paging; with page 3 and eight per page, rows 17 to 24
            // are shown, and a null page means page 1.
            return View(sp.OrderBy(sl => sl.MaSp).ToPagedList(pageNumber, pageSize));
        }

        public ActionResult ThemSP()
        {
            // These two sorted lists feed the view's category and featured-category choices.
            ViewBag.Danhmuc = db.DanhMucs.OrderBy(n => n.Id).ToList();
            ViewBag.DanhmucNB = db.DanhMucNoiBats.OrderBy(d => d.Id).ToList();
            return View();

        }
        [HttpPost]
        public ActionResult ThemSP(SanPham sp, FormCollection f, HttpPostedFileBase fFileUpload)
        {
            KiemTraAnh(ModelState, fFileUpload);
            if (ModelState.IsValid)
            {
                string fileName = null;
                if (fFileUpload != null)
                {
                    // Only the name part of the client's file name is kept, and that name alone is
                    // later stored in Anh.
                    fileName = Path.GetFileName(fFileUpload.FileName);
                    var path = Path.Combine(Server.MapPath("~/Thuvien/img"), fileName);
                    // An existing file of the same name is replaced by the upload; both branches
                    // end in SaveAs.
                    if (System.IO.File.Exists(path))
                    {
                        System.IO.File.Delete(path);
                        fFileUpload.SaveAs(path);
                    }
                    else
                    {
                        fFileUpload.SaveAs(path);
                    }
                }
                sp.TenSp = f["tensp"];
                // Convert.ToInt32 turns a missing (null) field into 0 and throws FormatException
                // on text such as "12.5".
                sp.Gia = Convert.ToInt32(f["dongia"]);
                sp.Giamgia = Convert.ToInt32(f["giamgia"]);
                sp.SoSao = Convert.ToInt32(f["sosao"]);
                sp.IdDM = Convert.ToInt32(f["danhmuc"]);
                sp.IdDMNoiBat = Convert.ToInt32(f["dmnoibat"]);
                sp.SoLuongSP = Convert.ToInt32(f["soluong"]);
                // With no upload, fileName is still null, so the product is stored without a
                // picture.
                sp.Anh = fileName;

                //Thực hiện them Data base
                db.SanPhams.InsertOnSubmit(sp);
                //Lưu
                db.SubmitChanges();
                //Trở lại trang Index
                return RedirectToAction("Index", "Home");
            }
            // The GET action reloads the ViewBag lists and shows the form again. ModelState,
            // errors included, is shared within this controller, so the view still sees the
            // errors.
            return ThemSP();
        }      
        public ActionResult Error()
        {
            return View();
        }
        [HttpGet]
        public ActionResult SuaSP(int masp)
        {
            ViewBag.Danhmuc = db.DanhMucs.OrderBy(n => n.Id).ToList();
            ViewBag.DanhmucNB = db.DanhMucNoiBats.OrderBy(d => d.Id).ToList();
            // The view receives a query of the matching rows, zero or one, rather than a single
            // product.
            var es = db.SanPhams.Where(n => n.MaSp == masp);
            return View(es);
        }
        [HttpPost]
        public ActionResult SuaSP(int masp, FormCollection f, HttpPostedFileBase fFileUpload)
        {
            KiemTraAnh(ModelState, fFileUpload);
            if (ModelState.IsValid)
            {
                // The data context tracks the loaded product, so changing it in place and calling
                // SubmitChanges writes an update.
                var es = db.SanPhams.Where(n => n.MaSp == masp).SingleOrDefault();


                // Without a new picture the product keeps its own.
                var fileName = es.Anh;
                if (fFileUpload != null)
                {
                    fileName = Path.GetFileName(fFileUpload.FileName);
                    var path = Path.Combine(Server.MapPath("~/Thuvien/img"), fileName);
                    if (System.IO.File.Exists(path))
                    {
                        System.IO.File.Delete(path);
                        fFileUpload.SaveAs(path);
                    }
                    else
                    {
                        fFileUpload.SaveAs(path);
                    }
                }
                es.TenSp = f["tensp"];
                es.Gia = Convert.ToInt32(f["dongia"]);
                es.Giamgia = Convert.ToInt32(f["giamgia"]);
                es.SoSao = Convert.ToInt32(f["sosao"]);
                es.IdDM = Convert.ToInt32(f["danhmuc"]);
                es.IdDMNoiBat = Convert.ToInt32(f["dmnoibat"]);
                es.SoLuongSP = Convert.ToInt32(f["soluong"]);
                es.Anh = fileName;



                //Lưu
                db.SubmitChanges();
                //Trở lại trang Index
                return RedirectToAction("Index", "Home");
            }
            // The lists and the product are loaded again for the form, as in the GET request.
            return SuaSP(masp);
        }

        public ActionResult XoaSp(int masp)
        {
            var xsp = db.SanPhams.Where(n => n.MaSp == masp).SingleOrDefault();
            // For an unknown masp nothing is marked, SubmitChanges has no pending change, and the
            // list is shown.
            if (xsp != null)
            {
                db.SanPhams.DeleteOnSubmit(xsp);
            }
            //Lưu
            db.SubmitChanges();
            return RedirectToAction("Index", "Home");
        }     
    }
}
