/*
 * Lets an administrator work with orders in DatHang. It shows a paged list of orders and updates
 * one order's payment and delivery status from a posted form. It also lists an order's
 * ChitietDonHang lines and deletes an order together with its lines.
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
    public class QldonhangController : Controller
    {
        DbCuaHangOnlineDataContext db = new DbCuaHangOnlineDataContext();

        public ActionResult ptDonHang(int? page)
        {
            int pageSize = 8;
            int pageNum = (page ?? 1);
            var kq = db.DatHangs
    .OrderBy(sl => sl.MaDH);
            return View(kq.ToPagedList(pageNum, pageSize));
        }
        [HttpPost]
        public ActionResult ptDonHang(int? page, FormCollection f)
        {
            // The posted form must hold the order number as its first key and the delivery-status
            // field name as its second; for keys "12" and "x12" with values "1" and "2", order 12
            // becomes paid with delivery status 2.
            string key = f.Keys[0];
            string value = f.Keys[1];
            // so sanh combobox voi dathang de chuyen trang thai
            var dh = db.DatHangs.Where(n => n.MaDH == Convert.ToInt32(key)).SingleOrDefault();
            if (dh != null)
            {
                // Only the value 1 marks the order paid; any other number marks it unpaid.
                if (Convert.ToInt32(f.Get(key)) == 1)
                {
                    dh.DaThanhToan = true;
                }
                else
                {
                    dh.DaThanhToan = false;
                }
                dh.TinhTrangGiaoHang = Convert.ToInt32(f[value]);
                db.SubmitChanges();
            }
            // The list is rebuilt after the update so the same page shows the new status.
            int pageSize = 8;
            int pageNum = (page ?? 1);
            var kq = db.DatHangs
               .OrderBy(sl => sl.MaDH);
            return View(kq.ToPagedList(pageNum, pageSize));
        }
        public ActionResult ChitietDonHang(int mahang)
        {
            return View(db.ChitietDonHangs.Where(n => n.MaDH == mahang));
        }
        public ActionResult XoaDonhang(int mahang)
        {
            var ctdh = db.ChitietDonHangs.Where(n => n.MaDH == mahang);
            // Detail lines are removed and submitted before the order row, so the order is deleted
            // only after its lines are gone.
            db.ChitietDonHangs.DeleteAllOnSubmit(ctdh);
            db.SubmitChanges();
            var dh = db.DatHangs.SingleOrDefault(nl => nl.MaDH == mahang);
            if (dh != null)
            {
                db.DatHangs.DeleteOnSubmit(dh);
            }
            db.SubmitChanges();
            return RedirectToAction("ptDonHang");
        }
    }
}
