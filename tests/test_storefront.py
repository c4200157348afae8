import re

from conftest import ids


def test_category_pages_keep_their_category_in_the_pager(site):
    for path in ("/Home/SanPhamTheoDanhMuc?idDM=3", "/Home/SanPhamTheoDanhMucNoiBat?idDMNB=1"):
        first = site.get(path).page
        assert ids(first) == list(range(1, 9))
        second = re.search(r'href="([^"]*page=2)"', first).group(1)
        assert ids(site.get(second.replace("&amp;", "&")).page) == ([9] if "idDM=" in path else [10])


def test_search_by_name_and_empty_search(site):
    assert ids(site.post("/Search/Timkiem", data={"timkiem": "Áo"}).page) == list(range(1, 10))
    assert len(ids(site.post("/Search/Timkiem", data={"timkiem": ""}).page)) == 9
    assert ids(site.get("/Search/Timkiem?page=2").page) == [10, 11, 12]


def test_shop_filters_keep_their_boxes_ticked(site):
    by_price = site.get("/Shop/Index", params={"gia_1": "0,100000"}).page
    assert ids(by_price) == [5, 8] and 'name="gia_1" value="0,100000" checked' in by_price
    assert ids(site.get("/Shop/Index", params={"sao_5": "5", "sao_1": "1"}).page) == [1, 3, 7, 8]  # not 12, with 0 stars
    assert ids(site.get("/Shop/Index", params={"search": "jean", "sao_5": "5"}).page) == [10]
    everything = site.get("/Shop/Index", params={"tatca": "Tất cả", "sao_1": "1"}).page
    assert len(ids(everything)) == 9 and 'name="tatca" value="Tất cả" checked' in everything
    second = re.search(r'href="(\?[^"]*page=2[^"]*)"', everything).group(1)
    assert ids(site.get("/Shop/Index" + second.replace("&amp;", "&")).page) == [10, 11, 12]


def test_product_page_quantity(site):
    path = "/Shop/ChiTietSanPham?idSp=3"
    assert "Áo khoác" in site.get(path).page
    assert 'name="soluong" type="number" value="3"' in site.post(path, data={"soluong": "3"}).page
    zero = site.post(path, data={"soluong": "0"}, allow_redirects=False)
    assert zero.status_code == 302 and zero.headers["Location"].endswith(path)


def test_sign_up_then_sign_in(site):
    form = {"myName": "Trần Thị Bình", "Taikhoan": "binh", "matkhau": "bi", "ngaysinh": "2001-02-03",
            "gioitinh": "Nữ", "Email": "binh@example.com", "sdt": "0912", "diachi": "Huế"}
    assert 'name="myName"' in site.post("/User/Dangky", data={**form, "ngaysinh": ""}).page
    signed_up = site.post("/User/Dangky", data={**form, "gioitinh": None})
    assert signed_up.url.endswith("/User/Dangnhap")
    home = site.post("/User/Dangnhap", data={"username": "binh", "password": "bi"})
    assert home.url.endswith("/") and "<b>Trần Thị Bình</b>" in home.page


def test_sign_in_and_out(site):
    wrong = site.post("/User/Dangnhap", data={"username": "an", "password": "sai"})
    assert wrong.url.endswith("/User/Dangnhap") and 'name="password"' in wrong.page and "Đăng xuất" not in wrong.page
    assert "<b>Nguyễn Văn An</b>" in site.post("/User/Dangnhap", data={"username": "an", "password": "123456"}).page
    out = site.get("/User/Dangxuat").page
    assert "Nguyễn Văn An" not in out and "Đăng nhập" in out
