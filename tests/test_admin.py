import re

import pytest

from conftest import Site


@pytest.fixture
def admin():
    site = Site()
    site.post("/Admin/UserAdmin/DangNhap", data={"taikhoan": "admin", "matkhau": "admin"})
    return site


def row(page, name):
    """The id in the first cell of the list row that shows name, or None."""
    found = re.search(r"<td>(\d+)</td>(?:(?!</tr>).)*<td>" + re.escape(name) + "</td>", page, re.S)
    return found and int(found.group(1))


def picture(name):
    return {"fFileUpload": (name, b"\x89PNG", "image/png")}


def test_admin_sign_in(site):
    for path in ("/Admin/Home/Index", "/Admin/Home/XoaSp?masp=12", "/Admin/Khachhang/XoaKh?makh=1",
                 "/Admin/Qladmin/XoaAdmin?maad=1", "/Admin/Qldonhang/XoaDonhang?mahang=2"):
        away = site.get(path, allow_redirects=False)
        assert away.status_code == 302 and away.headers["Location"].endswith("/Admin/UserAdmin/DangNhap")
    wrong = site.post("/Admin/UserAdmin/DangNhap", data={"taikhoan": "admin", "matkhau": "sai"})
    assert 'name="matkhau"' in wrong.page and "Thêm sản phẩm" not in wrong.page
    home = site.post("/Admin/UserAdmin/DangNhap", data={"taikhoan": "admin", "matkhau": "admin"})
    assert "/Admin/Home" in home.url and row(home.page, "Áo thun") == 1


def test_products_add_edit_delete(admin):
    form = {"tensp": "Mũ lưỡi trai", "dongia": "70000", "giamgia": "0", "sosao": "4", "soluong": "130",
            "danhmuc": "2", "dmnoibat": "2"}
    assert 'name="tensp"' in admin.post("/Admin/Home/ThemSP", data=form, files=picture("test_mu.aspx")).page
    assert admin.get("/Thuvien/img/test_mu.aspx").status_code == 404
    admin.post("/Admin/Home/ThemSP", data=form, files=picture("test_mu.png"))
    masp = row(admin.get("/Admin/Home/Index?page=2").page, "Mũ lưỡi trai")
    assert masp and admin.get("/Thuvien/img/test_mu.png").content == b"\x89PNG"
    edit = admin.get(f"/Admin/Home/SuaSP?masp={masp}").page
    assert 'value="70000"' in edit and '<option value="2" selected="selected">Khuyến mãi' in edit
    admin.post(f"/Admin/Home/SuaSP?masp={masp}", data={**form, "tensp": "Mũ len"}, files=picture("test_mu2.png"))
    admin.post(f"/Admin/Home/SuaSP?masp={masp}", data={**form, "tensp": "Mũ len", "sosao": "5"})  # no new picture
    edit = admin.get(f"/Admin/Home/SuaSP?masp={masp}").page
    assert "test_mu2.png" in edit and 'name="sosao" type="number" value="5"' in edit
    assert row(admin.get("/Admin/Home/Index?page=2").page, "Mũ len") == masp
    admin.get(f"/Admin/Home/XoaSp?masp={masp}")
    assert row(admin.get("/Admin/Home/Index?page=2").page, "Mũ len") is None


def test_customers_add_edit_delete(admin):
    form = {"hovaten": "Lê Văn Cường", "taikhoan": "cuong", "matkhau": "c", "email": "c@example.com",
            "diachi": "Đà Nẵng", "dienthoai": "0933", "ngaysinh": "", "gioitinh": "Nam"}
    no_date = admin.post("/Admin/Khachhang/ThemKH", data=form)
    assert no_date.url.endswith("/ThemKH") and 'name="hovaten"' in no_date.page
    assert row(admin.get("/Admin/Khachhang/chitietKH").page, "Lê Văn Cường") is None
    admin.post("/Admin/Khachhang/ThemKH", data={**form, "ngaysinh": "1990-12-01"})
    makh = row(admin.get("/Admin/Khachhang/chitietKH").page, "Lê Văn Cường")
    assert 'value="1990-12-01"' in admin.get(f"/Admin/Khachhang/SuaKh?makh={makh}").page
    admin.post(f"/Admin/Khachhang/SuaKh?makh={makh}", data={**form, "hovaten": "Lê Cường", "ngaysinh": "1991-01-02"})
    assert 'value="1991-01-02"' in admin.get(f"/Admin/Khachhang/SuaKh?makh={makh}").page
    assert row(admin.get("/Admin/Khachhang/chitietKH").page, "Lê Cường") == makh
    admin.get(f"/Admin/Khachhang/XoaKh?makh={makh}")
    assert row(admin.get("/Admin/Khachhang/chitietKH").page, "Lê Cường") is None


def test_admin_accounts_add_edit_delete(admin):
    form = {"hoten": "Phạm Duy", "dienthoai": "0944", "taikhoan": "duy", "matkhau": "d", "quyen": "2"}
    assert 'name="hoten"' in admin.post("/Admin/Qladmin/Themmoi", data=form, files=picture("test_duy.aspx")).page
    assert admin.get("/Thuvien/img/test_duy.aspx").status_code == 404
    admin.post("/Admin/Qladmin/Themmoi", data=form, files=picture("test_duy.png"))
    maad = row(admin.get("/Admin/Qladmin/chitietAdmin").page, "Phạm Duy")
    admin.post(f"/Admin/Qladmin/SuaAdmin?maad={maad}", data=form, files=picture("test_duy2.png"))
    admin.post(f"/Admin/Qladmin/SuaAdmin?maad={maad}", data={**form, "hoten": "Phạm Văn Duy"})  # no new picture
    edit = admin.get(f"/Admin/Qladmin/SuaAdmin?maad={maad}").page
    assert 'value="Phạm Văn Duy"' in edit and "test_duy2.png" in edit and 'name="quyen" type="number" value="2"' in edit
    admin.get(f"/Admin/Qladmin/XoaAdmin?maad={maad}")
    assert row(admin.get("/Admin/Qladmin/chitietAdmin").page, "Phạm Văn Duy") is None


def test_orders_state_lines_delete(admin):
    changed = admin.post("/Admin/Qldonhang/ptDonHang", data=[("1", "1"), ("TinhTrangGiaoHang", "2")]).page
    order = changed.split("<td>1</td>")[1].split("</form>")[0]
    assert '<option value="1" selected="selected">Đã thanh toán' in order
    assert '<option value="2" selected="selected">Đã giao' in order
    lines = admin.get("/Admin/Qldonhang/ChitietDonHang?mahang=1").page
    assert "<td>1</td><td>2</td><td>120000</td>" in lines and "<td>5</td><td>1</td><td>90000</td>" in lines
    left = admin.get("/Admin/Qldonhang/XoaDonhang?mahang=1").page
    assert 'name="1"' not in left and 'name="2"' in left
