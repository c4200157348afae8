/*
 * Lets an administrator list, create, edit and delete administrator accounts in the pADMINs table,
 * all through one data context per controller instance. Create and edit follow the same path. The
 * upload is first checked by HomeController.KiemTraAnh into ModelState. If that passes, an
 * optional picture is saved under ~/Thuvien/img and the form fields are copied onto the record.
 * The change is then submitted and the browser is sent back to the paged list.
 */
using CuaHangOnline.Models;
using PagedList;
using System;
using System.IO;
using System.Linq;
using System.Web;
using System.Web.Mvc;

namespace CuaHangOnline.Areas.Admin.Controllers
{
    [DangNhapAdmin]
    public class QladminController : Controller
    {
        /// <summary>
        /// Change tracking lives in this context, so records loaded in an action are saved by that
        /// action's SubmitChanges.
        /// </summary>
        DbCuaHangOnlineDataContext db = new DbCuaHangOnlineDataContext();
        public ActionResult chitietAdmin(int? page)
        {
            int pageSize = 5;
            // A missing page number means page 1; with five per page in MaAd order, page 3 shows
            // the 11th to 15th accounts.
            int pageNum = (page ?? 1);
            var kq = db.pADMINs
                               .OrderBy(sl => sl.MaAd);
            return View(kq.ToPagedList(pageNum, pageSize));
        }
        [HttpGet]
        public ActionResult Themmoi()
        {
          
            return View();
        }
        [HttpPost]
        public ActionResult Themmoi(pADMIN ad,FormCollection f,HttpPostedFileBase fFileUpload) {
            // This must run before ModelState.IsValid is read so that a rejected image stops the
            // insert.
            HomeController.KiemTraAnh(ModelState, fFileUpload);
            if (ModelState.IsValid)
            {
                string fileName = null;
                if (fFileUpload != null)
                {
                    // Only the bare file name is kept, so an upload whose name matches a file
                    // already in the folder deletes and replaces that file.
                    fileName = Path.GetFileName(fFileUpload.FileName);
                    var path = Path.Combine(Server.MapPath("~/Thuvien/img"),fileName);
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
                ad.HoTen = f["hoten"];
                ad.DienThoai = f["dienthoai"];
                ad.TenDn = f["taikhoan"];
                ad.MatKhau = f["matkhau"];
                // A missing quyen field converts to 0, while non-numeric text makes
                // Convert.ToInt32 throw.
                ad.Quyen = Convert.ToInt32(f["quyen"]);
                // Stays null when no picture was uploaded.
                ad.Anh = fileName;
                db.pADMINs.InsertOnSubmit(ad);
                db.SubmitChanges();
                return RedirectToAction("chitietAdmin", "Qladmin");
            }
            return View();
        }
        [HttpGet]
        public ActionResult SuaAdmin(int maad)
        {
            // The view receives a query of zero or one matching account rather than a single
            // record.
            return View(db.pADMINs.Where(n=> n.MaAd==maad));
        }
        [HttpPost]
        public ActionResult SuaAdmin(int maad, FormCollection f, HttpPostedFileBase fFileUpload)
        {
            var ad = db.pADMINs.Where(n => n.MaAd == maad).SingleOrDefault();
            HomeController.KiemTraAnh(ModelState, fFileUpload);

            if (ModelState.IsValid)
            {
                // Without a new picture the account keeps its own.
                var fileName = ad.Anh;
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
                ad.HoTen = f["hoten"];
                ad.DienThoai = f["dienthoai"];
                ad.TenDn = f["taikhoan"];
                ad.MatKhau = f["matkhau"];
                ad.Quyen = Convert.ToInt32(f["quyen"]);
                ad.Anh = fileName;
                db.SubmitChanges();
                return RedirectToAction("chitietAdmin", "Qladmin");
            }
            // On a failed check the same account is reloaded so the form can be shown again.
            return View(db.pADMINs.Where(n => n.MaAd == maad));
        }
        public ActionResult XoaAdmin(int maad)
        {
            var ad = db.pADMINs.Where(n => n.MaAd == maad).SingleOrDefault();
            if (ad != null)
            {
                db.pADMINs.DeleteOnSubmit(ad);
            }
            // With no matching account nothing is queued, and the action still redirects to the
            // list.
            db.SubmitChanges();
            return RedirectToAction("chitietAdmin");
        }
    }
}
