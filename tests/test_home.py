from conftest import ids


def test_home_pages_products_under_the_layout(site):
    first, second = site.get("/").page, site.get("/?page=2").page
    assert ids(first.split("<h2>Sản phẩm</h2>")[1]) == list(range(1, 9))
    assert ids(second.split("<h2>Sản phẩm</h2>")[1]) == [9, 10, 11, 12]
    new = first.split("<h2>Sản phẩm mới</h2>")[1].split("<h2>")[0]
    assert ids(new) == [1, 3, 7]  # the 5-star products
    assert ids(first, "idDM") == [1, 3, 4, 2]  # "Quần áo" holds its children "Áo" and "Quần"
    assert "Áo</a>" in first and ids(first, "idDMNB") == [1, 2]
    for picture in ("slide1.jpg", "slide2.jpg", "slide3.jpg", "ntt1.png", "ntt2.png"):
        assert "/Thuvien/img/" + picture in first
