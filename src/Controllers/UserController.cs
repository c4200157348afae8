/*
 * Customer sign-in, sign-out and sign-up. Sign-in looks up a KhachHang whose account and password
 * both match the form, then stores the customer's name and the entity in Session. Sign-out removes
 * those two keys. Sign-up copies the form fields onto a new KhachHang, inserts it and sends the
 * user to sign-in.
 */
using CuaHangOnline.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Mvc;

namespace CuaHangOnline.Controllers
{
    public class UserController : Controller
    {
        DbCuaHangOnlineDataContext db = new DbCuaHangOnlineDataContext();
        // GET: User
        [HttpGet]
        public ActionResult Dangnhap()
        {
            return View();
        }
        [HttpPost]
        [ValidateInput(true)]
        public ActionResult Dangnhap(FormCollection f)
        {

            //lay du lieu tren trang ve
            KhachHang kh = db.KhachHangs.SingleOrDefault(k => k.TaiKhoan == f["username"] &&
            k.MatKhau == f["password"]);
            // SingleOrDefault gives null when no row matches and throws if more than one row
            // matches.
            if(kh != null)
            {
                // The khachhang key holds the display name and TaiKhoan holds the whole entity;
                // Dangxuat removes both keys.
                Session["khachhang"] = kh.HoTen;
                Session["TaiKhoan"] = kh;
                return RedirectToAction("Index", "Home");
            }
            // A failed match shows the sign-in view again without any message.
            return Dangnhap();

        }
        public ActionResult Dangxuat()
        {
            Session.Remove("TaiKhoan");
            Session.Remove("khachhang");
            return RedirectToAction("Index", "Home");

        }
        [HttpGet]
        public ActionResult Dangky()
        {
            return View();
        }
        [HttpPost]
        [ValidateInput(true)]
        public ActionResult Dangky(FormCollection f, KhachHang kh)
        {
            // An empty birth date leaves the model invalid: show the form again.
            if (!ModelState.IsValid)
            {
                return View();
            }
            string Hoten = f["myName"];
            string taikhoan = f["Taikhoan"];
            string matkhau = f["matkhau"];
            // A string argument is not IFormattable, so the date pattern is not applied and the
            // raw field text comes back unchanged.
            string Ngaysinh = String.Format("{0:MM/dd/yyyy}", f["ngaysinh"]);
            string Gioitinh = f["gioitinh"];
            string Email = f["Email"];
            string Dienthoai = f["sdt"];
            string Diachi = f["diachi"];

            kh.HoTen = Hoten;
            kh.TaiKhoan = taikhoan;
            kh.MatKhau = matkhau;
            // DateTime.Parse reads that text with the current culture and throws FormatException
            // if it cannot read it.
            kh.NgaySinh = DateTime.Parse(Ngaysinh);
            kh.Gioitinh = Gioitinh;
            kh.DienThoai = Dienthoai;
            kh.Email = Email;
            kh.DiaChi = Diachi;

            //Thực hiện them Data base
            db.KhachHangs.InsertOnSubmit(kh);
            //Lưu
            db.SubmitChanges();
            //Trở lại trang đăng nhập
            return RedirectToAction("Dangnhap");
        }
    }
}
