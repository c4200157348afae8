/*
 * Admin pages for customers: a paged list, plus adding, editing and deleting KhachHang rows. Each
 * POST reads the form fields by name from FormCollection and copies them onto the entity. It then
 * saves with SubmitChanges and sends the browser back to chitietKH, the list page.
 */
using CuaHangOnline.Models;
using PagedList;
using System;
using System.Linq;
using System.Web;
using System.Web.Mvc;

namespace CuaHangOnline.Areas.Admin.Controllers
{
    [DangNhapAdmin]
    public class KhachhangController : Controller
    {
        DbCuaHangOnlineDataContext db = new DbCuaHangOnlineDataContext();
        public ActionResult chitietKH(int? page)
        {
            int pageSize = 8;
            // Tạo biến số trang
            int pageNumber = (page ?? 1);
            // Truyền vào trang
            var kh = from s in db.KhachHangs select s;

            // Eight customers per page, ordered by MaKH; a null page means page 1.
            return View(kh.OrderBy(sl => sl.MaKH).ToPagedList(pageNumber, pageSize));
        }
        [HttpGet]
        public ActionResult ThemKH()
        {            
            return View();
        }
        [HttpPost]
        public ActionResult ThemKH(KhachHang kh, FormCollection f)
        {
            if (ModelState.IsValid)
            {

                kh.HoTen = f["hovaten"];
                kh.TaiKhoan = f["taikhoan"];
                kh.MatKhau = f["matkhau"];
                kh.Email = f["email"];
                kh.DiaChi = f["diachi"];
                kh.DienThoai = f["dienthoai"];
                // Convert.ToDateTime parses with the current culture; a null field gives
                // DateTime.MinValue and unreadable text throws FormatException.
                kh.NgaySinh = Convert.ToDateTime(f["ngaysinh"]);
                kh.Gioitinh = f["gioitinh"];


                //Thực hiện them Data base
                db.KhachHangs.InsertOnSubmit(kh);
                //Lưu
                db.SubmitChanges();
                //Trở lại trang Index
                return RedirectToAction("chitietKH");
            }
            // On invalid input the empty form is shown again, and the view can still read the
            // ModelState errors.
            return View();
        }
        [HttpGet]
        public ActionResult SuaKh(int makh)
        {
            // As in HomeController, the view gets a query of the zero or one matching rows.
            var es = db.KhachHangs.Where(n => n.MaKH == makh);
            return View(es);
        }
        [HttpPost]
        public ActionResult SuaKh(int makh, FormCollection f)
        {
            // The customer is loaded before the ModelState check, so the tracked entity can be
            // changed in place and saved by SubmitChanges.
            var es = db.KhachHangs.Where(n => n.MaKH == makh).SingleOrDefault();
            if (ModelState.IsValid)
            {
                es.HoTen = f["hovaten"];
                es.TaiKhoan = f["taikhoan"];
                es.MatKhau = f["matkhau"];
                es.Email = f["email"];
                es.DiaChi = f["diachi"];
                es.DienThoai = f["dienthoai"];
                es.NgaySinh = Convert.ToDateTime(f["ngaysinh"]);
                es.Gioitinh = f["gioitinh"];
                //Lưu
                db.SubmitChanges();
                //Trở lại trang Index
                return RedirectToAction("chitietKH");
            }
            // When the model is invalid, the row is queried again, so the view gets the same model
            // shape as in the GET request.
            return View(db.KhachHangs.Where(n => n.MaKH == makh));
        }

        public ActionResult XoaKh(int makh)
        {
            var xkh = db.KhachHangs.Where(n => n.MaKH == makh).SingleOrDefault();
            // With no matching makh nothing is deleted, and SubmitChanges has nothing to send.
            if (xkh != null)
            {
                db.KhachHangs.DeleteOnSubmit(xkh);
            }
            //Lưu
            db.SubmitChanges();
            return RedirectToAction("chitietKH");
        }
    }
}
