/*
 * Serves a paged product catalogue and a product detail page from the data context held in the db
 * field. Index takes one of four paths: a name search, a show-all request, a filter built from
 * price ranges and star ratings, or the default full list, each paged nine to a page. Both
 * ChiTietSanPham actions load the product whose MaSp equals idSp and hand the view a quantity
 * through ViewBag; the POST path reads it from the submitted form.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using CuaHangOnline.Models;
using PagedList;
using PagedList.Mvc;
namespace CuaHangOnline.Controllers
{
    public class ShopController : Controller
    {
        //
        // GET: /Shop/
        DbCuaHangOnlineDataContext db = new DbCuaHangOnlineDataContext ();
        public ActionResult Index(string search, int? page, string gia_1, string gia_2, string gia_3, string sao_5, string sao_4, string sao_3, string sao_2, string sao_1, string tatca, string tatca1)
        {
             int pageSize = 9;
            // A missing page number means the first page.
            int pageNumber = (page ?? 1);
            ViewBag.Search = search;
            // A search term wins over every filter argument, and in this branch those arguments
            // are not copied to ViewBag.
            if (search != null)
            {
                var lstTK = db.SanPhams.Where(n => n.TenSp.Contains(search));
                return View(lstTK.OrderBy(n => n.SoLuongSP).ToPagedList(pageNumber,pageSize));
                
            }
            else
            {
            var all_sanpham = from sanpham in db.SanPhams
                              select sanpham;
            ViewBag.Tatca = tatca;
            ViewBag.Tatca1 = tatca1;
            ViewBag.Gia_1 = gia_1;
            ViewBag.Gia_2 = gia_2;
            ViewBag.Gia_3 = gia_3;
            ViewBag.Sao_5 = sao_5;
            ViewBag.Sao_4 = sao_4;
            ViewBag.Sao_3 = sao_3;
            ViewBag.Sao_2 = sao_2;
            ViewBag.Sao_1 = sao_1;
            
            // Either show-all flag overrides any ticked price or star filter.
            if (ViewBag.Tatca != null || ViewBag.Tatca1 != null)
            {
                return View(all_sanpham.OrderBy(n=> n.SoLuongSP).ToPagedList (pageNumber , pageSize));
            }
            if (ViewBag.Sao_5 != null || ViewBag.Sao_4 !=null || ViewBag.Sao_3 != null || ViewBag.Sao_2 != null || ViewBag.Sao_1 != null || ViewBag.Gia_1 != null || ViewBag.Gia_2 != null || ViewBag.Gia_3 != null)
            {
                // Slot order matters: indices 0 to 2 are price ranges and 3 to 7 are star values,
                // and the two loops below read them by these positions.
                string[] arrGiaSp = new string[8] {gia_1, gia_2, gia_3, sao_5, sao_4, sao_3, sao_2, sao_1 };
                //khai báo 1 list lưu khoảng giá sản phẩm được chọn để lọc sản phẩm có giá trong khoảng được chọn
                List<LocGia> lstgiasp = new List<LocGia>();
                for (int i = 0; i < 3; i++) // lọc giá sản phẩm
                {
                    if (arrGiaSp[i] != null)
                    {
                        LocGia giasp = new Models.LocGia();
                        // A price slot arrives as "min,max", so "100,500" gives Gia1 = 100 and
                        // Gia2 = 500.
                        string[] numbers = arrGiaSp[i].Split(',');
                        giasp.Gia1 = Convert.ToInt32(numbers[0]);
                        giasp.Gia2 = Convert.ToInt32(numbers[1]);
                        lstgiasp.Add(giasp);
                    }
                    else
                    {
                        LocGia giasp = new Models.LocGia();
                        giasp.Gia1 = -1;
                        giasp.Gia2 = -1;
                        lstgiasp.Add(giasp);
                    }
                }
                List<int> arrsosao = new List<int>();
                
                // Slots 3 to 7 fill arrsosao[0] to arrsosao[4], in the order sao_5 down to sao_1.
                for (int i = 3; i < 8; i++) // lọc số sao sp
                {
                    if (arrGiaSp[i] != null)
                    {
                        // A star slot holds a single number, so "4" matches products with SoSao
                        // equal to 4.
                        arrsosao.Add(Convert.ToInt32(arrGiaSp[i]));

                    }
                    else
                    {
                        arrsosao.Add(-1);
                    }
                }
                // Each price slot is an inclusive range and each star slot is an exact match,
                // OR-ed together. An unticked slot becomes -1 to -1 or star -1, which no product
                // has. This result is never ordered, unlike the other branches.
                var allsp = db.SanPhams
                    .Where(n => n.Gia >= lstgiasp[0].Gia1 && n.Gia <= lstgiasp[0].Gia2 || n.Gia >= lstgiasp[1].Gia1 && n.Gia <= lstgiasp[1].Gia2 || n.Gia >= lstgiasp[2].Gia1 && n.Gia <= lstgiasp[2].Gia2 ||
                                    n.SoSao == arrsosao[0] || n.SoSao == arrsosao[1] || n.SoSao == arrsosao[2] || n.SoSao == arrsosao[3] || n.SoSao == arrsosao[4]);
                return View(allsp.ToPagedList(pageNumber, pageSize));
            }
            else
            {
                return View(all_sanpham.OrderBy(n=> n.SoLuongSP).ToPagedList (pageNumber , pageSize));    
            }
            }

        }
        [HttpGet]
        public ActionResult ChiTietSanPham(int idSp)
        { 
            // The first view of a product starts the quantity at 1.
            ViewBag.Soluong = 1;
            // The view gets a sequence rather than one product, and it is empty when no product
            // has this id.
            var sanpham = from sp in db.SanPhams where sp.MaSp == idSp  select sp;
            return View(sanpham);
        }

        [HttpPost]
        public ActionResult ChiTietSanPham(FormCollection f, int idSp)
        {
            // Convert.ToInt32 turns a missing field into 0, so both a zero quantity and an absent
            // one take this path.
            if (Convert.ToInt32(f["soluong"]) == 0)
            {
                // Redirecting to the full current URL sends the browser back to the GET action,
                // which resets the quantity to 1.
                return Redirect(Request.Url.ToString());
            }
            ViewBag.Soluong = Convert.ToInt32(f["soluong"]);
            var sanpham = from sp in db.SanPhams where sp.MaSp == idSp select sp;
            return View(sanpham);
        }
    }

}
