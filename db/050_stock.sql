-- Đặt hàng, nhập hàng, xuất (chuyển) kho và tồn kho: tables with their standard procedures,
-- the stock functions (also used by the sales check), the stock card, the month close and
-- the stock and receipt reports.

CREATE TABLE IF NOT EXISTS PhieuDatHang (
  MaDH BIGINT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  NgayDH DATETIME,
  Code VARCHAR(10),
  MaNguoiLap INT,
  NguoiNhan VARCHAR(200),
  Dealer VARCHAR(200),
  ShipTo VARCHAR(200),
  GhiChu VARCHAR(1000),
  MaNguoiTao INT,
  NgayTao DATETIME,
  MaNguoiSua INT,
  NgaySua DATETIME
);

CREATE TABLE IF NOT EXISTS ChiTietDatHang (
  MaChiTietDH BIGINT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  MaDH BIGINT,
  MaMH BIGINT,
  SoLuong INT,
  Gia DOUBLE,
  DangShip INT,
  DaNhan INT,
  HKMargin DOUBLE,
  MaNguoiTao INT,
  NgayTao DATETIME,
  MaNguoiSua INT,
  NgaySua DATETIME,
  KEY (MaDH)
);

CREATE TABLE IF NOT EXISTS PendingOrder (
  MaPO BIGINT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  MaMH BIGINT,
  SL DOUBLE,
  KEY (MaMH)
);

CREATE TABLE IF NOT EXISTS NhapHang (
  MaNH BIGINT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  NgayNhap DATETIME,
  SoCTThu VARCHAR(50),
  MaHopDong VARCHAR(50),
  MaKho INT,
  NguoiGiao VARCHAR(200),
  DCNguoiGiao VARCHAR(200),
  LyDo VARCHAR(1000),
  GhiChu VARCHAR(1000),
  LoaiGhiSo VARCHAR(200),
  MaNguoiTao INT,
  NgayTao DATETIME,
  MaNguoiSua INT,
  NgaySua DATETIME,
  KEY (NgayNhap)
);

CREATE TABLE IF NOT EXISTS ChiTietNhapHang (
  MaChiTietNH BIGINT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  MaNH BIGINT,
  MaMH BIGINT,
  MaNCC INT,
  MaDVT INT,
  SoLuong DOUBLE,
  Gia DOUBLE,
  MaNguoiTao INT,
  NgayTao DATETIME,
  MaNguoiSua INT,
  NgaySua DATETIME,
  KEY (MaNH), KEY (MaMH)
);

CREATE TABLE IF NOT EXISTS Xuat (
  MaXuat BIGINT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  Code VARCHAR(50),
  Ngay DATETIME,
  TuKho INT,
  DenKho INT,
  DienGiai VARCHAR(200),
  MaNguoiTao INT,
  NgayTao DATETIME,
  MaNguoiSua INT,
  NgaySua DATETIME,
  KEY (Code)
);

CREATE TABLE IF NOT EXISTS ChiTietXuat (
  MaChiTietXuat BIGINT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  MaXuat BIGINT,
  MaMH BIGINT,
  SL DOUBLE,
  MaNguoiTao INT,
  NgayTao DATETIME,
  MaNguoiSua INT,
  NgaySua DATETIME,
  KEY (MaXuat), KEY (MaMH)
);

CREATE TABLE IF NOT EXISTS TonKho (
  MaTK BIGINT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  MaMH BIGINT,
  MaKho INT,
  SL DOUBLE,
  MaNguoiTao INT,
  NgayTao DATETIME,
  MaNguoiSua INT,
  NgaySua DATETIME,
  KEY (MaMH, MaKho)
);

CREATE TABLE IF NOT EXISTS LichSuTonKho (
  MaLSTK BIGINT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  MaMH BIGINT,
  Thang VARCHAR(6),
  MaKho INT,
  DauKy DOUBLE,
  Nhap DOUBLE,
  Xuat DOUBLE,
  CuoiKy DOUBLE,
  MaNguoiTao INT,
  NgayTao DATETIME,
  MaNguoiSua INT,
  NgaySua DATETIME,
  KEY (Thang), KEY (MaMH)
);

CREATE TABLE IF NOT EXISTS DongKho (
  MaDongKho BIGINT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  Thang VARCHAR(6),
  TuNgay DATETIME,
  DenNgay DATETIME
);

DELIMITER //

CREATE OR REPLACE PROCEDURE usp_InsertPhieuDatHang(
  IN p_NgayDH DATETIME, IN p_Code VARCHAR(10), IN p_MaNguoiLap INT, IN p_NguoiNhan VARCHAR(200), IN p_Dealer VARCHAR(200), IN p_ShipTo VARCHAR(200), IN p_GhiChu VARCHAR(1000), IN p_MaNguoiTao INT, OUT p_NgayTao DATETIME, IN p_MaNguoiSua INT, OUT p_NgaySua DATETIME, OUT p_MaDH BIGINT)
BEGIN
  SET p_NgayTao = NOW(), p_NgaySua = NOW();
  INSERT INTO PhieuDatHang (NgayDH, Code, MaNguoiLap, NguoiNhan, Dealer, ShipTo, GhiChu, MaNguoiTao, NgayTao, MaNguoiSua, NgaySua)
  VALUES (p_NgayDH, p_Code, p_MaNguoiLap, p_NguoiNhan, p_Dealer, p_ShipTo, p_GhiChu, p_MaNguoiTao, p_NgayTao, p_MaNguoiSua, p_NgaySua);
  SET p_MaDH = LAST_INSERT_ID();
END //

CREATE OR REPLACE PROCEDURE usp_UpdatePhieuDatHang(
  IN p_MaDH BIGINT, IN p_NgayDH DATETIME, IN p_Code VARCHAR(10), IN p_MaNguoiLap INT, IN p_NguoiNhan VARCHAR(200), IN p_Dealer VARCHAR(200), IN p_ShipTo VARCHAR(200), IN p_GhiChu VARCHAR(1000), IN p_MaNguoiTao INT, IN p_MaNguoiSua INT, OUT p_NgaySua DATETIME)
BEGIN
  SET p_NgaySua = NOW();
  UPDATE PhieuDatHang SET NgayDH = p_NgayDH, Code = p_Code, MaNguoiLap = p_MaNguoiLap, NguoiNhan = p_NguoiNhan, Dealer = p_Dealer, ShipTo = p_ShipTo, GhiChu = p_GhiChu, MaNguoiTao = p_MaNguoiTao, MaNguoiSua = p_MaNguoiSua, NgaySua = p_NgaySua
  WHERE MaDH = p_MaDH;
END //

CREATE OR REPLACE PROCEDURE usp_DeletePhieuDatHang(IN p_MaDH BIGINT)
BEGIN
  DELETE FROM PhieuDatHang WHERE MaDH = p_MaDH;
END //

CREATE OR REPLACE PROCEDURE usp_SelectPhieuDatHang(IN p_MaDH BIGINT)
BEGIN
  SELECT MaDH, NgayDH, Code, MaNguoiLap, NguoiNhan, Dealer, ShipTo, GhiChu, MaNguoiTao, NgayTao, MaNguoiSua, NgaySua FROM PhieuDatHang WHERE MaDH = p_MaDH;
END //

CREATE OR REPLACE PROCEDURE usp_SelectPhieuDatHangsAll()
BEGIN
  SELECT MaDH, NgayDH, Code, MaNguoiLap, NguoiNhan, Dealer, ShipTo, GhiChu, MaNguoiTao, NgayTao, MaNguoiSua, NgaySua FROM PhieuDatHang;
END //

CREATE OR REPLACE PROCEDURE usp_SelectPhieuDatHangsDynamic(IN p_WhereCondition VARCHAR(500), IN p_OrderByExpression VARCHAR(250))
BEGIN
  SET @sql = CONCAT('SELECT MaDH, NgayDH, Code, MaNguoiLap, NguoiNhan, Dealer, ShipTo, GhiChu, MaNguoiTao, NgayTao, MaNguoiSua, NgaySua FROM PhieuDatHang WHERE ',
    p_WhereCondition, IF(IFNULL(p_OrderByExpression, '') = '', '', CONCAT(' ORDER BY ', p_OrderByExpression)));
  PREPARE stmt FROM @sql;
  EXECUTE stmt;
  DEALLOCATE PREPARE stmt;
END //

CREATE OR REPLACE PROCEDURE usp_DeletePhieuDatHangsDynamic(IN p_WhereCondition VARCHAR(500))
BEGIN
  SET @sql = CONCAT('DELETE FROM PhieuDatHang WHERE ', p_WhereCondition);
  PREPARE stmt FROM @sql;
  EXECUTE stmt;
  DEALLOCATE PREPARE stmt;
END //

CREATE OR REPLACE PROCEDURE usp_InsertChiTietDatHang(
  IN p_MaDH BIGINT, IN p_MaMH BIGINT, IN p_SoLuong INT, IN p_Gia DOUBLE, IN p_DangShip INT, IN p_DaNhan INT, IN p_HKMargin DOUBLE, IN p_MaNguoiTao INT, OUT p_NgayTao DATETIME, IN p_MaNguoiSua INT, OUT p_NgaySua DATETIME, OUT p_MaChiTietDH BIGINT)
BEGIN
  SET p_NgayTao = NOW(), p_NgaySua = NOW();
  INSERT INTO ChiTietDatHang (MaDH, MaMH, SoLuong, Gia, DangShip, DaNhan, HKMargin, MaNguoiTao, NgayTao, MaNguoiSua, NgaySua)
  VALUES (p_MaDH, p_MaMH, p_SoLuong, p_Gia, p_DangShip, p_DaNhan, p_HKMargin, p_MaNguoiTao, p_NgayTao, p_MaNguoiSua, p_NgaySua);
  SET p_MaChiTietDH = LAST_INSERT_ID();
END //

CREATE OR REPLACE PROCEDURE usp_UpdateChiTietDatHang(
  IN p_MaChiTietDH BIGINT, IN p_MaDH BIGINT, IN p_MaMH BIGINT, IN p_SoLuong INT, IN p_Gia DOUBLE, IN p_DangShip INT, IN p_DaNhan INT, IN p_HKMargin DOUBLE, IN p_MaNguoiTao INT, IN p_MaNguoiSua INT, OUT p_NgaySua DATETIME)
BEGIN
  SET p_NgaySua = NOW();
  UPDATE ChiTietDatHang SET MaDH = p_MaDH, MaMH = p_MaMH, SoLuong = p_SoLuong, Gia = p_Gia, DangShip = p_DangShip, DaNhan = p_DaNhan, HKMargin = p_HKMargin, MaNguoiTao = p_MaNguoiTao, MaNguoiSua = p_MaNguoiSua, NgaySua = p_NgaySua
  WHERE MaChiTietDH = p_MaChiTietDH;
END //

CREATE OR REPLACE PROCEDURE usp_DeleteChiTietDatHang(IN p_MaChiTietDH BIGINT)
BEGIN
  DELETE FROM ChiTietDatHang WHERE MaChiTietDH = p_MaChiTietDH;
END //

CREATE OR REPLACE PROCEDURE usp_SelectChiTietDatHang(IN p_MaChiTietDH BIGINT)
BEGIN
  SELECT MaChiTietDH, MaDH, MaMH, SoLuong, Gia, DangShip, DaNhan, HKMargin, MaNguoiTao, NgayTao, MaNguoiSua, NgaySua FROM ChiTietDatHang WHERE MaChiTietDH = p_MaChiTietDH;
END //

CREATE OR REPLACE PROCEDURE usp_SelectChiTietDatHangsAll()
BEGIN
  SELECT MaChiTietDH, MaDH, MaMH, SoLuong, Gia, DangShip, DaNhan, HKMargin, MaNguoiTao, NgayTao, MaNguoiSua, NgaySua FROM ChiTietDatHang;
END //

CREATE OR REPLACE PROCEDURE usp_SelectChiTietDatHangsDynamic(IN p_WhereCondition VARCHAR(500), IN p_OrderByExpression VARCHAR(250))
BEGIN
  SET @sql = CONCAT('SELECT MaChiTietDH, MaDH, MaMH, SoLuong, Gia, DangShip, DaNhan, HKMargin, MaNguoiTao, NgayTao, MaNguoiSua, NgaySua FROM ChiTietDatHang WHERE ',
    p_WhereCondition, IF(IFNULL(p_OrderByExpression, '') = '', '', CONCAT(' ORDER BY ', p_OrderByExpression)));
  PREPARE stmt FROM @sql;
  EXECUTE stmt;
  DEALLOCATE PREPARE stmt;
END //

CREATE OR REPLACE PROCEDURE usp_DeleteChiTietDatHangsDynamic(IN p_WhereCondition VARCHAR(500))
BEGIN
  SET @sql = CONCAT('DELETE FROM ChiTietDatHang WHERE ', p_WhereCondition);
  PREPARE stmt FROM @sql;
  EXECUTE stmt;
  DEALLOCATE PREPARE stmt;
END //

CREATE OR REPLACE PROCEDURE usp_InsertPendingOrder(
  IN p_MaMH BIGINT, IN p_SL DOUBLE, OUT p_MaPO BIGINT)
BEGIN
  INSERT INTO PendingOrder (MaMH, SL)
  VALUES (p_MaMH, p_SL);
  SET p_MaPO = LAST_INSERT_ID();
END //

CREATE OR REPLACE PROCEDURE usp_UpdatePendingOrder(
  IN p_MaPO BIGINT, IN p_MaMH BIGINT, IN p_SL DOUBLE)
BEGIN
  UPDATE PendingOrder SET MaMH = p_MaMH, SL = p_SL
  WHERE MaPO = p_MaPO;
END //

CREATE OR REPLACE PROCEDURE usp_DeletePendingOrder(IN p_MaPO BIGINT)
BEGIN
  DELETE FROM PendingOrder WHERE MaPO = p_MaPO;
END //

CREATE OR REPLACE PROCEDURE usp_SelectPendingOrder(IN p_MaPO BIGINT)
BEGIN
  SELECT MaPO, MaMH, SL FROM PendingOrder WHERE MaPO = p_MaPO;
END //

CREATE OR REPLACE PROCEDURE usp_SelectPendingOrdersAll()
BEGIN
  SELECT MaPO, MaMH, SL FROM PendingOrder;
END //

CREATE OR REPLACE PROCEDURE usp_SelectPendingOrdersDynamic(IN p_WhereCondition VARCHAR(500), IN p_OrderByExpression VARCHAR(250))
BEGIN
  SET @sql = CONCAT('SELECT MaPO, MaMH, SL FROM PendingOrder WHERE ',
    p_WhereCondition, IF(IFNULL(p_OrderByExpression, '') = '', '', CONCAT(' ORDER BY ', p_OrderByExpression)));
  PREPARE stmt FROM @sql;
  EXECUTE stmt;
  DEALLOCATE PREPARE stmt;
END //

CREATE OR REPLACE PROCEDURE usp_DeletePendingOrdersDynamic(IN p_WhereCondition VARCHAR(500))
BEGIN
  SET @sql = CONCAT('DELETE FROM PendingOrder WHERE ', p_WhereCondition);
  PREPARE stmt FROM @sql;
  EXECUTE stmt;
  DEALLOCATE PREPARE stmt;
END //

CREATE OR REPLACE PROCEDURE usp_InsertNhapHang(
  IN p_NgayNhap DATETIME, IN p_SoCTThu VARCHAR(50), IN p_MaHopDong VARCHAR(50), IN p_MaKho INT, IN p_NguoiGiao VARCHAR(200), IN p_DCNguoiGiao VARCHAR(200), IN p_LyDo VARCHAR(1000), IN p_GhiChu VARCHAR(1000), IN p_LoaiGhiSo VARCHAR(200), IN p_MaNguoiTao INT, OUT p_NgayTao DATETIME, IN p_MaNguoiSua INT, OUT p_NgaySua DATETIME, OUT p_MaNH BIGINT)
BEGIN
  SET p_NgayTao = NOW(), p_NgaySua = NOW();
  INSERT INTO NhapHang (NgayNhap, SoCTThu, MaHopDong, MaKho, NguoiGiao, DCNguoiGiao, LyDo, GhiChu, LoaiGhiSo, MaNguoiTao, NgayTao, MaNguoiSua, NgaySua)
  VALUES (p_NgayNhap, p_SoCTThu, p_MaHopDong, p_MaKho, p_NguoiGiao, p_DCNguoiGiao, p_LyDo, p_GhiChu, p_LoaiGhiSo, p_MaNguoiTao, p_NgayTao, p_MaNguoiSua, p_NgaySua);
  SET p_MaNH = LAST_INSERT_ID();
END //

CREATE OR REPLACE PROCEDURE usp_UpdateNhapHang(
  IN p_MaNH BIGINT, IN p_NgayNhap DATETIME, IN p_SoCTThu VARCHAR(50), IN p_MaHopDong VARCHAR(50), IN p_MaKho INT, IN p_NguoiGiao VARCHAR(200), IN p_DCNguoiGiao VARCHAR(200), IN p_LyDo VARCHAR(1000), IN p_GhiChu VARCHAR(1000), IN p_LoaiGhiSo VARCHAR(200), IN p_MaNguoiTao INT, IN p_MaNguoiSua INT, OUT p_NgaySua DATETIME)
BEGIN
  SET p_NgaySua = NOW();
  UPDATE NhapHang SET NgayNhap = p_NgayNhap, SoCTThu = p_SoCTThu, MaHopDong = p_MaHopDong, MaKho = p_MaKho, NguoiGiao = p_NguoiGiao, DCNguoiGiao = p_DCNguoiGiao, LyDo = p_LyDo, GhiChu = p_GhiChu, LoaiGhiSo = p_LoaiGhiSo, MaNguoiTao = p_MaNguoiTao, MaNguoiSua = p_MaNguoiSua, NgaySua = p_NgaySua
  WHERE MaNH = p_MaNH;
END //

CREATE OR REPLACE PROCEDURE usp_DeleteNhapHang(IN p_MaNH BIGINT)
BEGIN
  DELETE FROM NhapHang WHERE MaNH = p_MaNH;
END //

CREATE OR REPLACE PROCEDURE usp_SelectNhapHang(IN p_MaNH BIGINT)
BEGIN
  SELECT MaNH, NgayNhap, SoCTThu, MaHopDong, MaKho, NguoiGiao, DCNguoiGiao, LyDo, GhiChu, LoaiGhiSo, MaNguoiTao, NgayTao, MaNguoiSua, NgaySua FROM NhapHang WHERE MaNH = p_MaNH;
END //

CREATE OR REPLACE PROCEDURE usp_SelectNhapHangsAll()
BEGIN
  SELECT MaNH, NgayNhap, SoCTThu, MaHopDong, MaKho, NguoiGiao, DCNguoiGiao, LyDo, GhiChu, LoaiGhiSo, MaNguoiTao, NgayTao, MaNguoiSua, NgaySua FROM NhapHang;
END //

CREATE OR REPLACE PROCEDURE usp_SelectNhapHangsDynamic(IN p_WhereCondition VARCHAR(500), IN p_OrderByExpression VARCHAR(250))
BEGIN
  SET @sql = CONCAT('SELECT MaNH, NgayNhap, SoCTThu, MaHopDong, MaKho, NguoiGiao, DCNguoiGiao, LyDo, GhiChu, LoaiGhiSo, MaNguoiTao, NgayTao, MaNguoiSua, NgaySua FROM NhapHang WHERE ',
    p_WhereCondition, IF(IFNULL(p_OrderByExpression, '') = '', '', CONCAT(' ORDER BY ', p_OrderByExpression)));
  PREPARE stmt FROM @sql;
  EXECUTE stmt;
  DEALLOCATE PREPARE stmt;
END //

CREATE OR REPLACE PROCEDURE usp_DeleteNhapHangsDynamic(IN p_WhereCondition VARCHAR(500))
BEGIN
  SET @sql = CONCAT('DELETE FROM NhapHang WHERE ', p_WhereCondition);
  PREPARE stmt FROM @sql;
  EXECUTE stmt;
  DEALLOCATE PREPARE stmt;
END //

CREATE OR REPLACE PROCEDURE usp_InsertChiTietNhapHang(
  IN p_MaNH BIGINT, IN p_MaMH BIGINT, IN p_MaNCC INT, IN p_MaDVT INT, IN p_SoLuong DOUBLE, IN p_Gia DOUBLE, IN p_MaNguoiTao INT, OUT p_NgayTao DATETIME, IN p_MaNguoiSua INT, OUT p_NgaySua DATETIME, OUT p_MaChiTietNH BIGINT)
BEGIN
  SET p_NgayTao = NOW(), p_NgaySua = NOW();
  INSERT INTO ChiTietNhapHang (MaNH, MaMH, MaNCC, MaDVT, SoLuong, Gia, MaNguoiTao, NgayTao, MaNguoiSua, NgaySua)
  VALUES (p_MaNH, p_MaMH, p_MaNCC, p_MaDVT, p_SoLuong, p_Gia, p_MaNguoiTao, p_NgayTao, p_MaNguoiSua, p_NgaySua);
  SET p_MaChiTietNH = LAST_INSERT_ID();
END //

CREATE OR REPLACE PROCEDURE usp_UpdateChiTietNhapHang(
  IN p_MaChiTietNH BIGINT, IN p_MaNH BIGINT, IN p_MaMH BIGINT, IN p_MaNCC INT, IN p_MaDVT INT, IN p_SoLuong DOUBLE, IN p_Gia DOUBLE, IN p_MaNguoiTao INT, IN p_MaNguoiSua INT, OUT p_NgaySua DATETIME)
BEGIN
  SET p_NgaySua = NOW();
  UPDATE ChiTietNhapHang SET MaNH = p_MaNH, MaMH = p_MaMH, MaNCC = p_MaNCC, MaDVT = p_MaDVT, SoLuong = p_SoLuong, Gia = p_Gia, MaNguoiTao = p_MaNguoiTao, MaNguoiSua = p_MaNguoiSua, NgaySua = p_NgaySua
  WHERE MaChiTietNH = p_MaChiTietNH;
END //

CREATE OR REPLACE PROCEDURE usp_DeleteChiTietNhapHang(IN p_MaChiTietNH BIGINT)
BEGIN
  DELETE FROM ChiTietNhapHang WHERE MaChiTietNH = p_MaChiTietNH;
END //

CREATE OR REPLACE PROCEDURE usp_SelectChiTietNhapHang(IN p_MaChiTietNH BIGINT)
BEGIN
  SELECT MaChiTietNH, MaNH, MaMH, MaNCC, MaDVT, SoLuong, Gia, MaNguoiTao, NgayTao, MaNguoiSua, NgaySua FROM ChiTietNhapHang WHERE MaChiTietNH = p_MaChiTietNH;
END //

CREATE OR REPLACE PROCEDURE usp_SelectChiTietNhapHangsAll()
BEGIN
  SELECT MaChiTietNH, MaNH, MaMH, MaNCC, MaDVT, SoLuong, Gia, MaNguoiTao, NgayTao, MaNguoiSua, NgaySua FROM ChiTietNhapHang;
END //

CREATE OR REPLACE PROCEDURE usp_SelectChiTietNhapHangsDynamic(IN p_WhereCondition VARCHAR(500), IN p_OrderByExpression VARCHAR(250))
BEGIN
  SET @sql = CONCAT('SELECT MaChiTietNH, MaNH, MaMH, MaNCC, MaDVT, SoLuong, Gia, MaNguoiTao, NgayTao, MaNguoiSua, NgaySua FROM ChiTietNhapHang WHERE ',
    p_WhereCondition, IF(IFNULL(p_OrderByExpression, '') = '', '', CONCAT(' ORDER BY ', p_OrderByExpression)));
  PREPARE stmt FROM @sql;
  EXECUTE stmt;
  DEALLOCATE PREPARE stmt;
END //

CREATE OR REPLACE PROCEDURE usp_DeleteChiTietNhapHangsDynamic(IN p_WhereCondition VARCHAR(500))
BEGIN
  SET @sql = CONCAT('DELETE FROM ChiTietNhapHang WHERE ', p_WhereCondition);
  PREPARE stmt FROM @sql;
  EXECUTE stmt;
  DEALLOCATE PREPARE stmt;
END //

CREATE OR REPLACE PROCEDURE usp_InsertXuat(
  IN p_Code VARCHAR(50), IN p_Ngay DATETIME, IN p_TuKho INT, IN p_DenKho INT, IN p_DienGiai VARCHAR(200), IN p_MaNguoiTao INT, OUT p_NgayTao DATETIME, IN p_MaNguoiSua INT, OUT p_NgaySua DATETIME, OUT p_MaXuat BIGINT)
BEGIN
  SET p_NgayTao = NOW(), p_NgaySua = NOW();
  INSERT INTO Xuat (Code, Ngay, TuKho, DenKho, DienGiai, MaNguoiTao, NgayTao, MaNguoiSua, NgaySua)
  VALUES (p_Code, p_Ngay, p_TuKho, p_DenKho, p_DienGiai, p_MaNguoiTao, p_NgayTao, p_MaNguoiSua, p_NgaySua);
  SET p_MaXuat = LAST_INSERT_ID();
END //

CREATE OR REPLACE PROCEDURE usp_UpdateXuat(
  IN p_MaXuat BIGINT, IN p_Code VARCHAR(50), IN p_Ngay DATETIME, IN p_TuKho INT, IN p_DenKho INT, IN p_DienGiai VARCHAR(200), IN p_MaNguoiTao INT, IN p_MaNguoiSua INT, OUT p_NgaySua DATETIME)
BEGIN
  SET p_NgaySua = NOW();
  UPDATE Xuat SET Code = p_Code, Ngay = p_Ngay, TuKho = p_TuKho, DenKho = p_DenKho, DienGiai = p_DienGiai, MaNguoiTao = p_MaNguoiTao, MaNguoiSua = p_MaNguoiSua, NgaySua = p_NgaySua
  WHERE MaXuat = p_MaXuat;
END //

CREATE OR REPLACE PROCEDURE usp_DeleteXuat(IN p_MaXuat BIGINT)
BEGIN
  DELETE FROM Xuat WHERE MaXuat = p_MaXuat;
END //

CREATE OR REPLACE PROCEDURE usp_SelectXuat(IN p_MaXuat BIGINT)
BEGIN
  SELECT MaXuat, Code, Ngay, TuKho, DenKho, DienGiai, MaNguoiTao, NgayTao, MaNguoiSua, NgaySua FROM Xuat WHERE MaXuat = p_MaXuat;
END //

CREATE OR REPLACE PROCEDURE usp_SelectXuatsAll()
BEGIN
  SELECT MaXuat, Code, Ngay, TuKho, DenKho, DienGiai, MaNguoiTao, NgayTao, MaNguoiSua, NgaySua FROM Xuat;
END //

CREATE OR REPLACE PROCEDURE usp_SelectXuatsDynamic(IN p_WhereCondition VARCHAR(500), IN p_OrderByExpression VARCHAR(250))
BEGIN
  SET @sql = CONCAT('SELECT MaXuat, Code, Ngay, TuKho, DenKho, DienGiai, MaNguoiTao, NgayTao, MaNguoiSua, NgaySua FROM Xuat WHERE ',
    p_WhereCondition, IF(IFNULL(p_OrderByExpression, '') = '', '', CONCAT(' ORDER BY ', p_OrderByExpression)));
  PREPARE stmt FROM @sql;
  EXECUTE stmt;
  DEALLOCATE PREPARE stmt;
END //

CREATE OR REPLACE PROCEDURE usp_DeleteXuatsDynamic(IN p_WhereCondition VARCHAR(500))
BEGIN
  SET @sql = CONCAT('DELETE FROM Xuat WHERE ', p_WhereCondition);
  PREPARE stmt FROM @sql;
  EXECUTE stmt;
  DEALLOCATE PREPARE stmt;
END //

CREATE OR REPLACE PROCEDURE usp_InsertChiTietXuat(
  IN p_MaXuat BIGINT, IN p_MaMH BIGINT, IN p_SL DOUBLE, IN p_MaNguoiTao INT, OUT p_NgayTao DATETIME, IN p_MaNguoiSua INT, OUT p_NgaySua DATETIME, OUT p_MaChiTietXuat BIGINT)
BEGIN
  SET p_NgayTao = NOW(), p_NgaySua = NOW();
  INSERT INTO ChiTietXuat (MaXuat, MaMH, SL, MaNguoiTao, NgayTao, MaNguoiSua, NgaySua)
  VALUES (p_MaXuat, p_MaMH, p_SL, p_MaNguoiTao, p_NgayTao, p_MaNguoiSua, p_NgaySua);
  SET p_MaChiTietXuat = LAST_INSERT_ID();
END //

CREATE OR REPLACE PROCEDURE usp_UpdateChiTietXuat(
  IN p_MaChiTietXuat BIGINT, IN p_MaXuat BIGINT, IN p_MaMH BIGINT, IN p_SL DOUBLE, IN p_MaNguoiTao INT, IN p_MaNguoiSua INT, OUT p_NgaySua DATETIME)
BEGIN
  SET p_NgaySua = NOW();
  UPDATE ChiTietXuat SET MaXuat = p_MaXuat, MaMH = p_MaMH, SL = p_SL, MaNguoiTao = p_MaNguoiTao, MaNguoiSua = p_MaNguoiSua, NgaySua = p_NgaySua
  WHERE MaChiTietXuat = p_MaChiTietXuat;
END //

CREATE OR REPLACE PROCEDURE usp_DeleteChiTietXuat(IN p_MaChiTietXuat BIGINT)
BEGIN
  DELETE FROM ChiTietXuat WHERE MaChiTietXuat = p_MaChiTietXuat;
END //

CREATE OR REPLACE PROCEDURE usp_SelectChiTietXuat(IN p_MaChiTietXuat BIGINT)
BEGIN
  SELECT MaChiTietXuat, MaXuat, MaMH, SL, MaNguoiTao, NgayTao, MaNguoiSua, NgaySua FROM ChiTietXuat WHERE MaChiTietXuat = p_MaChiTietXuat;
END //

CREATE OR REPLACE PROCEDURE usp_SelectChiTietXuatsAll()
BEGIN
  SELECT MaChiTietXuat, MaXuat, MaMH, SL, MaNguoiTao, NgayTao, MaNguoiSua, NgaySua FROM ChiTietXuat;
END //

CREATE OR REPLACE PROCEDURE usp_SelectChiTietXuatsDynamic(IN p_WhereCondition VARCHAR(500), IN p_OrderByExpression VARCHAR(250))
BEGIN
  SET @sql = CONCAT('SELECT MaChiTietXuat, MaXuat, MaMH, SL, MaNguoiTao, NgayTao, MaNguoiSua, NgaySua FROM ChiTietXuat WHERE ',
    p_WhereCondition, IF(IFNULL(p_OrderByExpression, '') = '', '', CONCAT(' ORDER BY ', p_OrderByExpression)));
  PREPARE stmt FROM @sql;
  EXECUTE stmt;
  DEALLOCATE PREPARE stmt;
END //

CREATE OR REPLACE PROCEDURE usp_DeleteChiTietXuatsDynamic(IN p_WhereCondition VARCHAR(4000))
BEGIN
  SET @sql = CONCAT('DELETE FROM ChiTietXuat WHERE ', p_WhereCondition);
  PREPARE stmt FROM @sql;
  EXECUTE stmt;
  DEALLOCATE PREPARE stmt;
END //

CREATE OR REPLACE PROCEDURE usp_InsertTonKho(
  IN p_MaMH BIGINT, IN p_MaKho INT, IN p_SL DOUBLE, IN p_MaNguoiTao INT, OUT p_NgayTao DATETIME, IN p_MaNguoiSua INT, OUT p_NgaySua DATETIME, OUT p_MaTK BIGINT)
BEGIN
  SET p_NgayTao = NOW(), p_NgaySua = NOW();
  INSERT INTO TonKho (MaMH, MaKho, SL, MaNguoiTao, NgayTao, MaNguoiSua, NgaySua)
  VALUES (p_MaMH, p_MaKho, p_SL, p_MaNguoiTao, p_NgayTao, p_MaNguoiSua, p_NgaySua);
  SET p_MaTK = LAST_INSERT_ID();
END //

CREATE OR REPLACE PROCEDURE usp_UpdateTonKho(
  IN p_MaTK BIGINT, IN p_MaMH BIGINT, IN p_MaKho INT, IN p_SL DOUBLE, IN p_MaNguoiTao INT, IN p_MaNguoiSua INT, OUT p_NgaySua DATETIME)
BEGIN
  SET p_NgaySua = NOW();
  UPDATE TonKho SET MaMH = p_MaMH, MaKho = p_MaKho, SL = p_SL, MaNguoiTao = p_MaNguoiTao, MaNguoiSua = p_MaNguoiSua, NgaySua = p_NgaySua
  WHERE MaTK = p_MaTK;
END //

CREATE OR REPLACE PROCEDURE usp_DeleteTonKho(IN p_MaTK BIGINT)
BEGIN
  DELETE FROM TonKho WHERE MaTK = p_MaTK;
END //

CREATE OR REPLACE PROCEDURE usp_SelectTonKho(IN p_MaTK BIGINT)
BEGIN
  SELECT MaTK, MaMH, MaKho, SL, MaNguoiTao, NgayTao, MaNguoiSua, NgaySua FROM TonKho WHERE MaTK = p_MaTK;
END //

CREATE OR REPLACE PROCEDURE usp_SelectTonKhosAll()
BEGIN
  SELECT MaTK, MaMH, MaKho, SL, MaNguoiTao, NgayTao, MaNguoiSua, NgaySua FROM TonKho;
END //

CREATE OR REPLACE PROCEDURE usp_SelectTonKhosDynamic(IN p_WhereCondition VARCHAR(500), IN p_OrderByExpression VARCHAR(250))
BEGIN
  SET @sql = CONCAT('SELECT MaTK, MaMH, MaKho, SL, MaNguoiTao, NgayTao, MaNguoiSua, NgaySua FROM TonKho WHERE ',
    p_WhereCondition, IF(IFNULL(p_OrderByExpression, '') = '', '', CONCAT(' ORDER BY ', p_OrderByExpression)));
  PREPARE stmt FROM @sql;
  EXECUTE stmt;
  DEALLOCATE PREPARE stmt;
END //

CREATE OR REPLACE PROCEDURE usp_DeleteTonKhosDynamic(IN p_WhereCondition VARCHAR(500))
BEGIN
  SET @sql = CONCAT('DELETE FROM TonKho WHERE ', p_WhereCondition);
  PREPARE stmt FROM @sql;
  EXECUTE stmt;
  DEALLOCATE PREPARE stmt;
END //

CREATE OR REPLACE PROCEDURE usp_InsertLichSuTonKho(
  IN p_MaMH BIGINT, IN p_Thang VARCHAR(6), IN p_MaKho INT, IN p_DauKy DOUBLE, IN p_Nhap DOUBLE, IN p_Xuat DOUBLE, IN p_CuoiKy DOUBLE, IN p_MaNguoiTao INT, OUT p_NgayTao DATETIME, IN p_MaNguoiSua INT, OUT p_NgaySua DATETIME, OUT p_MaLSTK BIGINT)
BEGIN
  SET p_NgayTao = NOW(), p_NgaySua = NOW();
  INSERT INTO LichSuTonKho (MaMH, Thang, MaKho, DauKy, Nhap, Xuat, CuoiKy, MaNguoiTao, NgayTao, MaNguoiSua, NgaySua)
  VALUES (p_MaMH, p_Thang, p_MaKho, p_DauKy, p_Nhap, p_Xuat, p_CuoiKy, p_MaNguoiTao, p_NgayTao, p_MaNguoiSua, p_NgaySua);
  SET p_MaLSTK = LAST_INSERT_ID();
END //

CREATE OR REPLACE PROCEDURE usp_UpdateLichSuTonKho(
  IN p_MaLSTK BIGINT, IN p_MaMH BIGINT, IN p_Thang VARCHAR(6), IN p_MaKho INT, IN p_DauKy DOUBLE, IN p_Nhap DOUBLE, IN p_Xuat DOUBLE, IN p_CuoiKy DOUBLE, IN p_MaNguoiTao INT, IN p_MaNguoiSua INT, OUT p_NgaySua DATETIME)
BEGIN
  SET p_NgaySua = NOW();
  UPDATE LichSuTonKho SET MaMH = p_MaMH, Thang = p_Thang, MaKho = p_MaKho, DauKy = p_DauKy, Nhap = p_Nhap, Xuat = p_Xuat, CuoiKy = p_CuoiKy, MaNguoiTao = p_MaNguoiTao, MaNguoiSua = p_MaNguoiSua, NgaySua = p_NgaySua
  WHERE MaLSTK = p_MaLSTK;
END //

CREATE OR REPLACE PROCEDURE usp_DeleteLichSuTonKho(IN p_MaLSTK BIGINT)
BEGIN
  DELETE FROM LichSuTonKho WHERE MaLSTK = p_MaLSTK;
END //

CREATE OR REPLACE PROCEDURE usp_SelectLichSuTonKho(IN p_MaLSTK BIGINT)
BEGIN
  SELECT MaLSTK, MaMH, Thang, MaKho, DauKy, Nhap, Xuat, CuoiKy, MaNguoiTao, NgayTao, MaNguoiSua, NgaySua FROM LichSuTonKho WHERE MaLSTK = p_MaLSTK;
END //

CREATE OR REPLACE PROCEDURE usp_SelectLichSuTonKhosAll()
BEGIN
  SELECT MaLSTK, MaMH, Thang, MaKho, DauKy, Nhap, Xuat, CuoiKy, MaNguoiTao, NgayTao, MaNguoiSua, NgaySua FROM LichSuTonKho;
END //

CREATE OR REPLACE PROCEDURE usp_SelectLichSuTonKhosDynamic(IN p_WhereCondition VARCHAR(500), IN p_OrderByExpression VARCHAR(250))
BEGIN
  SET @sql = CONCAT('SELECT MaLSTK, MaMH, Thang, MaKho, DauKy, Nhap, Xuat, CuoiKy, MaNguoiTao, NgayTao, MaNguoiSua, NgaySua FROM LichSuTonKho WHERE ',
    p_WhereCondition, IF(IFNULL(p_OrderByExpression, '') = '', '', CONCAT(' ORDER BY ', p_OrderByExpression)));
  PREPARE stmt FROM @sql;
  EXECUTE stmt;
  DEALLOCATE PREPARE stmt;
END //

CREATE OR REPLACE PROCEDURE usp_DeleteLichSuTonKhosDynamic(IN p_WhereCondition VARCHAR(500))
BEGIN
  SET @sql = CONCAT('DELETE FROM LichSuTonKho WHERE ', p_WhereCondition);
  PREPARE stmt FROM @sql;
  EXECUTE stmt;
  DEALLOCATE PREPARE stmt;
END //

CREATE OR REPLACE PROCEDURE usp_InsertDongKho(
  IN p_Thang VARCHAR(6), IN p_TuNgay DATETIME, IN p_DenNgay DATETIME, OUT p_MaDongKho BIGINT)
BEGIN
  INSERT INTO DongKho (Thang, TuNgay, DenNgay)
  VALUES (p_Thang, p_TuNgay, p_DenNgay);
  SET p_MaDongKho = LAST_INSERT_ID();
END //

CREATE OR REPLACE PROCEDURE usp_UpdateDongKho(
  IN p_MaDongKho BIGINT, IN p_Thang VARCHAR(6), IN p_TuNgay DATETIME, IN p_DenNgay DATETIME)
BEGIN
  UPDATE DongKho SET Thang = p_Thang, TuNgay = p_TuNgay, DenNgay = p_DenNgay
  WHERE MaDongKho = p_MaDongKho;
END //

CREATE OR REPLACE PROCEDURE usp_DeleteDongKho(IN p_MaDongKho BIGINT)
BEGIN
  DELETE FROM DongKho WHERE MaDongKho = p_MaDongKho;
END //

CREATE OR REPLACE PROCEDURE usp_SelectDongKho(IN p_MaDongKho BIGINT)
BEGIN
  SELECT MaDongKho, Thang, TuNgay, DenNgay FROM DongKho WHERE MaDongKho = p_MaDongKho;
END //

CREATE OR REPLACE PROCEDURE usp_SelectDongKhosAll()
BEGIN
  SELECT MaDongKho, Thang, TuNgay, DenNgay FROM DongKho;
END //

CREATE OR REPLACE PROCEDURE usp_SelectDongKhosDynamic(IN p_WhereCondition VARCHAR(500), IN p_OrderByExpression VARCHAR(250))
BEGIN
  SET @sql = CONCAT('SELECT MaDongKho, Thang, TuNgay, DenNgay FROM DongKho WHERE ',
    p_WhereCondition, IF(IFNULL(p_OrderByExpression, '') = '', '', CONCAT(' ORDER BY ', p_OrderByExpression)));
  PREPARE stmt FROM @sql;
  EXECUTE stmt;
  DEALLOCATE PREPARE stmt;
END //

CREATE OR REPLACE PROCEDURE usp_DeleteDongKhosDynamic(IN p_WhereCondition VARCHAR(500))
BEGIN
  SET @sql = CONCAT('DELETE FROM DongKho WHERE ', p_WhereCondition);
  PREPARE stmt FROM @sql;
  EXECUTE stmt;
  DEALLOCATE PREPARE stmt;
END //

-- Tồn kho tính từ các bảng: TonKho.SL là số tồn gốc (nhập từ Excel, KhoTang, TangTonKho),
-- cộng phiếu nhập (ChiTietNhapHang theo NhapHang.MaKho, quy về đơn vị gốc), trừ phiếu xuất
-- (Xuat.TuKho) và cộng vào kho đến (Xuat.DenKho <> 0), trừ hàng bán (ChiTietPhieuBanHang,
-- SLBan quy về đơn vị gốc). Ngày tính theo ngày: từ DATE(Tu) đến hết ngày DATE(Den).

-- Hệ số quy về đơn vị gốc; 1 khi không có đơn vị hay không có quy đổi.
CREATE OR REPLACE FUNCTION fun_HeSoQuyDoiKho(p_MaMH BIGINT, p_MaDVT INT) RETURNS DOUBLE
READS SQL DATA
BEGIN
  DECLARE v DOUBLE;
  IF IFNULL(p_MaDVT, 0) = 0 THEN RETURN 1; END IF;
  SET v = fun_GetTyLeQuyDoiMulti(p_MaMH, p_MaDVT);
  RETURN IF(IFNULL(v, 0) <= 0, 1, v);
END //

-- Tồn hiện tại của mặt hàng trong một kho (p_MaKho NULL: mọi kho).
CREATE OR REPLACE FUNCTION fun_GetTonKhoOfKho(p_MaMH BIGINT, p_MaKho INT) RETURNS DOUBLE
READS SQL DATA
BEGIN
  RETURN IFNULL((SELECT SUM(SL) FROM TonKho WHERE MaMH = p_MaMH AND (p_MaKho IS NULL OR MaKho = p_MaKho)), 0)
    + IFNULL((SELECT SUM(CT.SoLuong * fun_HeSoQuyDoiKho(CT.MaMH, CT.MaDVT))
        FROM ChiTietNhapHang CT JOIN NhapHang NH ON NH.MaNH = CT.MaNH
        WHERE CT.MaMH = p_MaMH AND (p_MaKho IS NULL OR NH.MaKho = p_MaKho)), 0)
    - IFNULL((SELECT SUM(CT.SL) FROM ChiTietXuat CT JOIN Xuat X ON X.MaXuat = CT.MaXuat
        WHERE CT.MaMH = p_MaMH AND (p_MaKho IS NULL OR X.TuKho = p_MaKho)), 0)
    + IFNULL((SELECT SUM(CT.SL) FROM ChiTietXuat CT JOIN Xuat X ON X.MaXuat = CT.MaXuat
        WHERE CT.MaMH = p_MaMH AND IFNULL(X.DenKho, 0) <> 0 AND (p_MaKho IS NULL OR X.DenKho = p_MaKho)), 0)
    - IFNULL((SELECT SUM(CT.SLBan * fun_HeSoQuyDoiKho(CT.MaMH, CT.MaDVT))
        FROM ChiTietPhieuBanHang CT JOIN PhieuBanHang P ON P.MaPhieuBH = CT.MaPhieuBH
        WHERE CT.MaMH = p_MaMH AND (p_MaKho IS NULL OR CT.MaKho = p_MaKho)), 0);
END //

-- Tồn hiện tại của mặt hàng, mọi kho.
CREATE OR REPLACE FUNCTION fun_GetTonKho(p_MaMH BIGINT) RETURNS DOUBLE
READS SQL DATA
BEGIN
  RETURN fun_GetTonKhoOfKho(p_MaMH, NULL);
END //

-- Mã phiếu xuất kế tiếp của tháng: PX + yyMM + số thứ tự 4 chữ số.
CREATE OR REPLACE FUNCTION fun_GetCodePhieuXuat(p_Ngay DATETIME) RETURNS VARCHAR(50)
READS SQL DATA
BEGIN
  DECLARE v_Prefix VARCHAR(10) DEFAULT CONCAT('PX', DATE_FORMAT(p_Ngay, '%y%m'));
  DECLARE v_So INT;
  SELECT IFNULL(MAX(CAST(SUBSTRING(Code, 7) AS UNSIGNED)), 0) + 1 INTO v_So
  FROM Xuat WHERE Code LIKE CONCAT(v_Prefix, '%') AND SUBSTRING(Code, 7) REGEXP '^[0-9]+$';
  RETURN CONCAT(v_Prefix, IF(v_So > 9999, v_So, LPAD(v_So, 4, '0')));
END //

-- Các loại ghi sổ đã dùng trên phiếu nhập.
CREATE OR REPLACE PROCEDURE usp_SelectAllLoaiGhiSo()
BEGIN
  SELECT DISTINCT LoaiGhiSo FROM NhapHang WHERE IFNULL(LoaiGhiSo, '') <> '' ORDER BY LoaiGhiSo;
END //

-- Bản ghi tồn gốc của một mặt hàng trong một kho, với tên hàng.
CREATE OR REPLACE PROCEDURE usp_SelectMatHangTonKho(IN p_MaMH BIGINT, IN p_MaKho INT)
BEGIN
  SELECT TK.MaTK, TK.MaMH, MH.TenMH, TK.MaKho, TK.SL, TK.MaNguoiTao, TK.NgayTao, TK.MaNguoiSua, TK.NgaySua
  FROM TonKho TK LEFT JOIN MatHang MH ON MH.MaMH = TK.MaMH
  WHERE TK.MaMH = p_MaMH AND TK.MaKho = p_MaKho ORDER BY TK.MaTK LIMIT 1;
END //

-- Tăng tồn gốc của mặt hàng trong kho thêm p_x (âm là giảm); tạo bản ghi khi chưa có.
CREATE OR REPLACE PROCEDURE usp_extend_TangTonKho(IN p_MaMH BIGINT, IN p_MaKho INT, IN p_x DOUBLE)
BEGIN
  IF EXISTS (SELECT 1 FROM TonKho WHERE MaMH = p_MaMH AND MaKho = p_MaKho) THEN
    UPDATE TonKho SET SL = IFNULL(SL, 0) + p_x, NgaySua = NOW()
    WHERE MaMH = p_MaMH AND MaKho = p_MaKho ORDER BY MaTK LIMIT 1;
  ELSE
    INSERT INTO TonKho (MaMH, MaKho, SL, NgayTao, NgaySua) VALUES (p_MaMH, p_MaKho, p_x, NOW(), NOW());
  END IF;
END //

-- Như trên, mặt hàng theo mã (MatHang.Code); trả về bản ghi tồn sau khi tăng.
CREATE OR REPLACE PROCEDURE usp_extend_KhoTang(IN p_Code VARCHAR(50), IN p_MaKho INT, IN p_Tang DOUBLE)
BEGIN
  DECLARE v_MaMH BIGINT;
  SELECT MaMH INTO v_MaMH FROM MatHang WHERE Code = p_Code ORDER BY MaMH LIMIT 1;
  IF v_MaMH IS NOT NULL THEN
    CALL usp_extend_TangTonKho(v_MaMH, p_MaKho, p_Tang);
  END IF;
  CALL usp_SelectMatHangTonKho(v_MaMH, p_MaKho);
END //

-- Bảng tạm tmp_PhatSinhKho: mọi dòng tăng/giảm kho đến hết ngày p_Den (tồn gốc có Ngay NULL).
-- p_MaMH / p_MaKho NULL: mọi mặt hàng / mọi kho.
CREATE OR REPLACE PROCEDURE usp_extend_PhatSinhKho(IN p_MaMH BIGINT, IN p_MaKho INT, IN p_Den DATETIME)
BEGIN
  DECLARE v_Het DATETIME DEFAULT DATE(p_Den) + INTERVAL 1 DAY;
  DROP TEMPORARY TABLE IF EXISTS tmp_PhatSinhKho;
  CREATE TEMPORARY TABLE tmp_PhatSinhKho (
    MaMH BIGINT, MaKho INT, Ngay DATETIME, Loai INT, MaCT BIGINT,
    SoCT VARCHAR(50), DienGiai VARCHAR(1000), Nhap DOUBLE, Xuat DOUBLE);
  INSERT INTO tmp_PhatSinhKho
  SELECT MaMH, MaKho, NULL, 0, MaTK, '', 'Tồn gốc', SL, 0 FROM TonKho
  WHERE (p_MaMH IS NULL OR MaMH = p_MaMH) AND (p_MaKho IS NULL OR MaKho = p_MaKho)
  UNION ALL
  SELECT CT.MaMH, NH.MaKho, NH.NgayNhap, 1, NH.MaNH, NH.SoCTThu, NH.LyDo,
    CT.SoLuong * fun_HeSoQuyDoiKho(CT.MaMH, CT.MaDVT), 0
  FROM ChiTietNhapHang CT JOIN NhapHang NH ON NH.MaNH = CT.MaNH
  WHERE (p_MaMH IS NULL OR CT.MaMH = p_MaMH) AND (p_MaKho IS NULL OR NH.MaKho = p_MaKho) AND NH.NgayNhap < v_Het
  UNION ALL
  SELECT CT.MaMH, X.TuKho, X.Ngay, 2, X.MaXuat, X.Code, X.DienGiai, 0, CT.SL
  FROM ChiTietXuat CT JOIN Xuat X ON X.MaXuat = CT.MaXuat
  WHERE (p_MaMH IS NULL OR CT.MaMH = p_MaMH) AND (p_MaKho IS NULL OR X.TuKho = p_MaKho) AND X.Ngay < v_Het
  UNION ALL
  SELECT CT.MaMH, X.DenKho, X.Ngay, 3, X.MaXuat, X.Code, X.DienGiai, CT.SL, 0
  FROM ChiTietXuat CT JOIN Xuat X ON X.MaXuat = CT.MaXuat
  WHERE IFNULL(X.DenKho, 0) <> 0 AND (p_MaMH IS NULL OR CT.MaMH = p_MaMH)
    AND (p_MaKho IS NULL OR X.DenKho = p_MaKho) AND X.Ngay < v_Het
  UNION ALL
  SELECT CT.MaMH, CT.MaKho, P.Ngay, 4, P.MaPhieuBH, P.Code, P.MoTa, 0,
    CT.SLBan * fun_HeSoQuyDoiKho(CT.MaMH, CT.MaDVT)
  FROM ChiTietPhieuBanHang CT JOIN PhieuBanHang P ON P.MaPhieuBH = CT.MaPhieuBH
  WHERE (p_MaMH IS NULL OR CT.MaMH = p_MaMH) AND (p_MaKho IS NULL OR CT.MaKho = p_MaKho) AND P.Ngay < v_Het;
END //

-- Nhập - xuất - tồn theo mặt hàng và kho, tính trực tiếp từ chứng từ trong khoảng [Tu, Den].
CREATE OR REPLACE PROCEDURE usp_extend_Report_TonKho(IN p_Tu DATETIME, IN p_Den DATETIME,
  IN p_WhereCondition VARCHAR(4000), IN p_OrderByExpression VARCHAR(4000))
BEGIN
  CALL usp_extend_PhatSinhKho(NULL, NULL, p_Den);
  DROP TEMPORARY TABLE IF EXISTS tmp_NXT;
  CREATE TEMPORARY TABLE tmp_NXT AS
  SELECT MaMH, MaKho,
    CAST(SUM(IF(Ngay IS NULL OR Ngay < DATE(p_Tu), Nhap - Xuat, 0)) AS DOUBLE) DauKy,
    CAST(SUM(IF(Ngay >= DATE(p_Tu), Nhap, 0)) AS DOUBLE) Nhap,
    CAST(SUM(IF(Ngay >= DATE(p_Tu), Xuat, 0)) AS DOUBLE) Xuat,
    CAST(SUM(Nhap - Xuat) AS DOUBLE) CuoiKy
  FROM tmp_PhatSinhKho GROUP BY MaMH, MaKho;
  SET @sql = CONCAT('SELECT T.MaMH, MatHang.Code, MatHang.TenMH, T.MaKho, Kho.TenKho, T.DauKy, T.Nhap, T.Xuat, T.CuoiKy ',
    'FROM tmp_NXT T LEFT JOIN MatHang ON MatHang.MaMH = T.MaMH LEFT JOIN Kho ON Kho.MaKho = T.MaKho WHERE ',
    IF(IFNULL(p_WhereCondition, '') = '', '1=1', p_WhereCondition),
    ' ORDER BY ', IF(IFNULL(p_OrderByExpression, '') = '', 'MatHang.Code, T.MaKho', p_OrderByExpression));
  PREPARE stmt FROM @sql;
  EXECUTE stmt;
  DEALLOCATE PREPARE stmt;
  DROP TEMPORARY TABLE tmp_NXT;
  DROP TEMPORARY TABLE tmp_PhatSinhKho;
END //

-- Thẻ kho: dòng tồn đầu kỳ rồi từng chứng từ trong [Tu, Den] với số tồn lũy kế (Ton).
CREATE OR REPLACE PROCEDURE usp_extend_XemTheKho(IN p_MaMH BIGINT, IN p_MaKho INT, IN p_Tu DATETIME, IN p_Den DATETIME)
BEGIN
  CALL usp_extend_PhatSinhKho(p_MaMH, p_MaKho, p_Den);
  DROP TEMPORARY TABLE IF EXISTS tmp_TheKho;
  CREATE TEMPORARY TABLE tmp_TheKho (STT INT AUTO_INCREMENT PRIMARY KEY, Ngay DATETIME,
    SoCT VARCHAR(50), DienGiai VARCHAR(1000), Nhap DOUBLE, Xuat DOUBLE);
  INSERT INTO tmp_TheKho (Ngay, SoCT, DienGiai, Nhap, Xuat)
  SELECT DATE(p_Tu), '', 'Tồn đầu kỳ', IFNULL(SUM(Nhap - Xuat), 0), 0 FROM tmp_PhatSinhKho
  WHERE Ngay IS NULL OR Ngay < DATE(p_Tu);
  INSERT INTO tmp_TheKho (Ngay, SoCT, DienGiai, Nhap, Xuat)
  SELECT Ngay, MIN(SoCT), MIN(DienGiai), SUM(Nhap), SUM(Xuat) FROM tmp_PhatSinhKho
  WHERE Ngay >= DATE(p_Tu) GROUP BY Ngay, Loai, MaCT ORDER BY Ngay, Loai, MaCT;
  -- dòng đầu: Nhap/Xuat 0, Ton = tồn đầu kỳ
  SELECT Ngay, SoCT, DienGiai, IF(STT = 1, 0, Nhap) Nhap, Xuat,
    SUM(Nhap - Xuat) OVER (ORDER BY STT ROWS UNBOUNDED PRECEDING) Ton
  FROM tmp_TheKho ORDER BY STT;
  DROP TEMPORARY TABLE tmp_TheKho;
  DROP TEMPORARY TABLE tmp_PhatSinhKho;
END //

-- Đóng kho tháng của p_Ngay (Thang = MMyyyy, như CanDoi) cho khoảng [Tu, Den]: ghi lại LichSuTonKho
-- (đầu kỳ, nhập, xuất, cuối kỳ) mọi mặt hàng/kho có phát sinh và dòng DongKho; trả về lịch sử tháng đó.
CREATE OR REPLACE PROCEDURE usp_extend_UpdateLichSuTonKhoTheoThang(IN p_Ngay DATETIME, IN p_Tu DATETIME, IN p_Den DATETIME)
BEGIN
  DECLARE v_Thang VARCHAR(6) DEFAULT DATE_FORMAT(p_Ngay, '%m%Y');
  CALL usp_extend_PhatSinhKho(NULL, NULL, p_Den);
  DELETE FROM LichSuTonKho WHERE Thang = v_Thang;
  DELETE FROM DongKho WHERE Thang = v_Thang;
  INSERT INTO LichSuTonKho (MaMH, Thang, MaKho, DauKy, Nhap, Xuat, CuoiKy, NgayTao, NgaySua)
  SELECT MaMH, v_Thang, MaKho,
    SUM(IF(Ngay IS NULL OR Ngay < DATE(p_Tu), Nhap - Xuat, 0)),
    SUM(IF(Ngay >= DATE(p_Tu), Nhap, 0)), SUM(IF(Ngay >= DATE(p_Tu), Xuat, 0)), SUM(Nhap - Xuat), NOW(), NOW()
  FROM tmp_PhatSinhKho GROUP BY MaMH, MaKho;
  INSERT INTO DongKho (Thang, TuNgay, DenNgay) VALUES (v_Thang, p_Tu, p_Den);
  DROP TEMPORARY TABLE tmp_PhatSinhKho;
  SELECT L.MaLSTK, L.MaMH, MH.Code, MH.TenMH, L.Thang, L.MaKho, K.TenKho, L.DauKy, L.Nhap, L.Xuat, L.CuoiKy
  FROM LichSuTonKho L LEFT JOIN MatHang MH ON MH.MaMH = L.MaMH LEFT JOIN Kho K ON K.MaKho = L.MaKho
  WHERE L.Thang = v_Thang ORDER BY MH.Code, L.MaKho;
END //

-- Lịch sử tồn kho các tháng đã đóng từ tháng của Tu đến tháng của Den.
CREATE OR REPLACE PROCEDURE usp_extend_XemLichSuTonKhoTheoThang(IN p_Tu DATETIME, IN p_Den DATETIME,
  IN p_WhereCondition VARCHAR(4000), IN p_OrderByExpression VARCHAR(4000))
BEGIN
  SET @sql = CONCAT('SELECT LichSuTonKho.MaLSTK, LichSuTonKho.MaMH, MatHang.Code, MatHang.TenMH, LichSuTonKho.Thang, ',
    'LichSuTonKho.MaKho, Kho.TenKho, LichSuTonKho.DauKy, LichSuTonKho.Nhap, LichSuTonKho.Xuat, LichSuTonKho.CuoiKy ',
    'FROM LichSuTonKho LEFT JOIN MatHang ON MatHang.MaMH = LichSuTonKho.MaMH LEFT JOIN Kho ON Kho.MaKho = LichSuTonKho.MaKho ',
    'WHERE CONCAT(RIGHT(LichSuTonKho.Thang, 4), LEFT(LichSuTonKho.Thang, 2)) BETWEEN ', QUOTE(DATE_FORMAT(p_Tu, '%Y%m')), ' AND ', QUOTE(DATE_FORMAT(p_Den, '%Y%m')),
    ' AND (', IF(IFNULL(p_WhereCondition, '') = '', '1=1', p_WhereCondition), ')',
    ' ORDER BY ', IF(IFNULL(p_OrderByExpression, '') = '', 'RIGHT(LichSuTonKho.Thang, 4), LEFT(LichSuTonKho.Thang, 2), MatHang.Code, LichSuTonKho.MaKho', p_OrderByExpression));
  PREPARE stmt FROM @sql;
  EXECUTE stmt;
  DEALLOCATE PREPARE stmt;
END //

-- Báo cáo nhập hàng: từng dòng phiếu nhập với phiếu, kho, hàng, nhà cung cấp, đơn vị và thành tiền.
CREATE OR REPLACE PROCEDURE usp_extend_BaoCaoNhapHang(IN p_WhereCondition VARCHAR(4000), IN p_OrderByExpression VARCHAR(4000))
BEGIN
  SET @sql = CONCAT('SELECT NhapHang.MaNH, NhapHang.NgayNhap, NhapHang.SoCTThu, NhapHang.MaHopDong, NhapHang.MaKho, Kho.TenKho, ',
    'NhapHang.NguoiGiao, NhapHang.LyDo, NhapHang.LoaiGhiSo, ChiTietNhapHang.MaChiTietNH, ChiTietNhapHang.MaMH, MatHang.Code, MatHang.TenMH, ',
    'ChiTietNhapHang.MaNCC, NhaCungCap.TenNCC, ChiTietNhapHang.MaDVT, DonViTinh.TenDVT, ChiTietNhapHang.SoLuong, ChiTietNhapHang.Gia, ',
    'ChiTietNhapHang.SoLuong * ChiTietNhapHang.Gia ThanhTien ',
    'FROM ChiTietNhapHang JOIN NhapHang ON NhapHang.MaNH = ChiTietNhapHang.MaNH ',
    'LEFT JOIN Kho ON Kho.MaKho = NhapHang.MaKho LEFT JOIN MatHang ON MatHang.MaMH = ChiTietNhapHang.MaMH ',
    'LEFT JOIN NhaCungCap ON NhaCungCap.MaNCC = ChiTietNhapHang.MaNCC LEFT JOIN DonViTinh ON DonViTinh.MaDVT = ChiTietNhapHang.MaDVT WHERE ',
    IF(IFNULL(p_WhereCondition, '') = '', '1=1', p_WhereCondition),
    ' ORDER BY ', IF(IFNULL(p_OrderByExpression, '') = '', 'NhapHang.NgayNhap, NhapHang.MaNH, ChiTietNhapHang.MaChiTietNH', p_OrderByExpression));
  PREPARE stmt FROM @sql;
  EXECUTE stmt;
  DEALLOCATE PREPARE stmt;
END //

DELIMITER ;
