-- The shop's tables and a small seeded shop, for MariaDB (the SQL Server stand-in's server).
CREATE TABLE DanhMuc (Id INT AUTO_INCREMENT PRIMARY KEY, TenDanhMuc VARCHAR(100), ParentId INT NULL, OrderNumber INT NOT NULL);
CREATE TABLE DanhMucNoiBat (Id INT AUTO_INCREMENT PRIMARY KEY, TenDanhMuc VARCHAR(100));
CREATE TABLE SanPham (MaSp INT AUTO_INCREMENT PRIMARY KEY, TenSp VARCHAR(200), Gia INT NOT NULL, Giamgia INT NOT NULL,
  SoSao INT NOT NULL, IdDM INT NOT NULL, IdDMNoiBat INT NOT NULL, SoLuongSP INT NOT NULL, Anh VARCHAR(200));
CREATE TABLE Slide (Id INT AUTO_INCREMENT PRIMARY KEY, Loai VARCHAR(10), Anh VARCHAR(200));
CREATE TABLE NhaTaiTro (Id INT AUTO_INCREMENT PRIMARY KEY, Ten VARCHAR(100), Anh VARCHAR(200));
CREATE TABLE KhachHang (MaKH INT AUTO_INCREMENT PRIMARY KEY, HoTen VARCHAR(100), TaiKhoan VARCHAR(50), MatKhau VARCHAR(50),
  NgaySinh DATE NOT NULL, Gioitinh VARCHAR(10), DienThoai VARCHAR(20), Email VARCHAR(100), DiaChi VARCHAR(200));
CREATE TABLE pADMIN (MaAd INT AUTO_INCREMENT PRIMARY KEY, HoTen VARCHAR(100), DienThoai VARCHAR(20), TenDn VARCHAR(50),
  MatKhau VARCHAR(50), Quyen INT NOT NULL, Anh VARCHAR(200));
CREATE TABLE DatHang (MaDH INT AUTO_INCREMENT PRIMARY KEY, DaThanhToan BOOLEAN NOT NULL, TinhTrangGiaoHang INT NOT NULL);
CREATE TABLE ChitietDonHang (MaDH INT NOT NULL, MaSp INT NOT NULL, SoLuong INT NOT NULL, DonGia INT NOT NULL, PRIMARY KEY (MaDH, MaSp));

INSERT INTO DanhMuc VALUES (1, 'Quần áo', NULL, 1), (2, 'Giày dép', NULL, 2), (3, 'Áo', 1, 1), (4, 'Quần', 1, 2);
INSERT INTO DanhMucNoiBat VALUES (1, 'Bán chạy'), (2, 'Khuyến mãi');
INSERT INTO SanPham VALUES
  (1, 'Áo thun', 120000, 0, 5, 3, 1, 10, 'sp1.jpg'), (2, 'Áo sơ mi', 250000, 10, 4, 3, 1, 20, 'sp2.jpg'),
  (3, 'Áo khoác', 450000, 0, 5, 3, 1, 30, 'sp3.jpg'), (4, 'Áo len', 200000, 5, 4, 3, 1, 40, 'sp4.jpg'),
  (5, 'Áo polo', 90000, 0, 2, 3, 1, 50, 'sp5.jpg'), (6, 'Áo hoodie', 320000, 0, 4, 3, 1, 60, 'sp6.jpg'),
  (7, 'Áo vest', 800000, 15, 5, 3, 1, 70, 'sp7.jpg'), (8, 'Áo ba lỗ', 50000, 0, 1, 3, 1, 80, 'sp8.jpg'),
  (9, 'Áo dài', 950000, 0, 3, 3, 2, 90, 'sp9.jpg'), (10, 'Quần jean', 350000, 0, 3, 4, 1, 100, 'sp10.jpg'),
  (11, 'Giày thể thao', 280000, 0, 3, 2, 2, 110, 'sp11.jpg'), (12, 'Dép lê', 150000, 0, 0, 2, 2, 120, 'sp12.jpg');
INSERT INTO Slide VALUES (1, 'chinh', 'slide1.jpg'), (2, '1', 'slide2.jpg'), (3, '2', 'slide3.jpg');
INSERT INTO NhaTaiTro VALUES (1, 'Nhà tài trợ A', 'ntt1.png'), (2, 'Nhà tài trợ B', 'ntt2.png');
INSERT INTO KhachHang VALUES (1, 'Nguyễn Văn An', 'an', '123456', '1995-05-20', 'Nam', '0901234567', 'an@example.com', 'Hà Nội');
INSERT INTO pADMIN VALUES (1, 'Quản trị', '0900000000', 'admin', 'admin', 1, 'admin.jpg');
INSERT INTO DatHang VALUES (1, FALSE, 0), (2, TRUE, 1);
INSERT INTO ChitietDonHang VALUES (1, 1, 2, 120000), (1, 5, 1, 90000), (2, 7, 1, 800000);
