-- Khách hàng, tuyến, chỉ tiêu, tiền tệ và tỷ giá: tables with their standard procedures,
-- the lookups GeneralDAL calls (TP/Quận lists, next customer code, rates) and the currencies
-- that Const names.
-- TyGia row: 1 unit of MaTienTe1 = TyLe units of MaTienTe2, in force from Ngay.

CREATE TABLE IF NOT EXISTS KhachHang (
  MaKH BIGINT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  Code VARCHAR(50),
  TenKH VARCHAR(200),
  DiaChi VARCHAR(200),
  Quan VARCHAR(100),
  TP VARCHAR(50),
  Tel VARCHAR(200),
  Fax VARCHAR(50),
  HanMucNo DOUBLE,
  MaSoThue VARCHAR(100),
  MaGia INT,
  MaTuyen BIGINT,
  MaNhomKH INT,
  MaLoaiKH INT,
  DuocChietKhau INT,
  MaNguoiTao INT,
  NgayTao DATETIME,
  MaNguoiSua INT,
  NgaySua DATETIME,
  IsDeleted INT,
  MaKHCha BIGINT,
  CodeMoi VARCHAR(50)
);

DELIMITER //

CREATE OR REPLACE PROCEDURE usp_InsertKhachHang(
  IN p_Code VARCHAR(50), IN p_TenKH VARCHAR(200), IN p_DiaChi VARCHAR(200), IN p_Quan VARCHAR(100), IN p_TP VARCHAR(50), IN p_Tel VARCHAR(200), IN p_Fax VARCHAR(50), IN p_HanMucNo DOUBLE, IN p_MaSoThue VARCHAR(100), IN p_MaGia INT, IN p_MaTuyen BIGINT, IN p_MaNhomKH INT, IN p_MaLoaiKH INT, IN p_DuocChietKhau INT, IN p_MaNguoiTao INT, OUT p_NgayTao DATETIME, IN p_MaNguoiSua INT, OUT p_NgaySua DATETIME, IN p_IsDeleted INT, IN p_MaKHCha BIGINT, IN p_CodeMoi VARCHAR(50), OUT p_MaKH BIGINT)
BEGIN
  SET p_NgayTao = NOW(), p_NgaySua = NOW();
  INSERT INTO KhachHang (Code, TenKH, DiaChi, Quan, TP, Tel, Fax, HanMucNo, MaSoThue, MaGia, MaTuyen, MaNhomKH, MaLoaiKH, DuocChietKhau, MaNguoiTao, NgayTao, MaNguoiSua, NgaySua, IsDeleted, MaKHCha, CodeMoi)
  VALUES (p_Code, p_TenKH, p_DiaChi, p_Quan, p_TP, p_Tel, p_Fax, p_HanMucNo, p_MaSoThue, p_MaGia, p_MaTuyen, p_MaNhomKH, p_MaLoaiKH, p_DuocChietKhau, p_MaNguoiTao, p_NgayTao, p_MaNguoiSua, p_NgaySua, p_IsDeleted, p_MaKHCha, p_CodeMoi);
  SET p_MaKH = LAST_INSERT_ID();
END //

CREATE OR REPLACE PROCEDURE usp_UpdateKhachHang(
  IN p_MaKH BIGINT, IN p_Code VARCHAR(50), IN p_TenKH VARCHAR(200), IN p_DiaChi VARCHAR(200), IN p_Quan VARCHAR(100), IN p_TP VARCHAR(50), IN p_Tel VARCHAR(200), IN p_Fax VARCHAR(50), IN p_HanMucNo DOUBLE, IN p_MaSoThue VARCHAR(100), IN p_MaGia INT, IN p_MaTuyen BIGINT, IN p_MaNhomKH INT, IN p_MaLoaiKH INT, IN p_DuocChietKhau INT, IN p_MaNguoiTao INT, IN p_MaNguoiSua INT, OUT p_NgaySua DATETIME, IN p_IsDeleted INT, IN p_MaKHCha BIGINT, IN p_CodeMoi VARCHAR(50))
BEGIN
  SET p_NgaySua = NOW();
  UPDATE KhachHang SET Code = p_Code, TenKH = p_TenKH, DiaChi = p_DiaChi, Quan = p_Quan, TP = p_TP, Tel = p_Tel, Fax = p_Fax, HanMucNo = p_HanMucNo, MaSoThue = p_MaSoThue, MaGia = p_MaGia, MaTuyen = p_MaTuyen, MaNhomKH = p_MaNhomKH, MaLoaiKH = p_MaLoaiKH, DuocChietKhau = p_DuocChietKhau, MaNguoiTao = p_MaNguoiTao, MaNguoiSua = p_MaNguoiSua, NgaySua = p_NgaySua, IsDeleted = p_IsDeleted, MaKHCha = p_MaKHCha, CodeMoi = p_CodeMoi
  WHERE MaKH = p_MaKH;
END //

CREATE OR REPLACE PROCEDURE usp_DeleteKhachHang(IN p_MaKH BIGINT)
BEGIN
  DELETE FROM KhachHang WHERE MaKH = p_MaKH;
END //

CREATE OR REPLACE PROCEDURE usp_SelectKhachHang(IN p_MaKH BIGINT)
BEGIN
  SELECT MaKH, Code, TenKH, DiaChi, Quan, TP, Tel, Fax, HanMucNo, MaSoThue, MaGia, MaTuyen, MaNhomKH, MaLoaiKH, DuocChietKhau, MaNguoiTao, NgayTao, MaNguoiSua, NgaySua, IsDeleted, MaKHCha, CodeMoi FROM KhachHang WHERE MaKH = p_MaKH;
END //

CREATE OR REPLACE PROCEDURE usp_SelectKhachHangsAll()
BEGIN
  SELECT MaKH, Code, TenKH, DiaChi, Quan, TP, Tel, Fax, HanMucNo, MaSoThue, MaGia, MaTuyen, MaNhomKH, MaLoaiKH, DuocChietKhau, MaNguoiTao, NgayTao, MaNguoiSua, NgaySua, IsDeleted, MaKHCha, CodeMoi FROM KhachHang;
END //

CREATE OR REPLACE PROCEDURE usp_SelectKhachHangsDynamic(IN p_WhereCondition VARCHAR(500), IN p_OrderByExpression VARCHAR(250))
BEGIN
  SET @sql = CONCAT('SELECT K.MaKH, K.Code, K.TenKH, K.DiaChi, K.Quan, K.TP, K.Tel, K.Fax, K.HanMucNo, K.MaSoThue, K.MaGia, K.MaTuyen, K.MaNhomKH, K.MaLoaiKH, K.DuocChietKhau, K.MaNguoiTao, K.NgayTao, K.MaNguoiSua, K.NgaySua, K.IsDeleted, K.MaKHCha, K.CodeMoi FROM KhachHang K WHERE ',
    p_WhereCondition, IF(IFNULL(p_OrderByExpression, '') = '', '', CONCAT(' ORDER BY ', p_OrderByExpression)));
  PREPARE stmt FROM @sql;
  EXECUTE stmt;
  DEALLOCATE PREPARE stmt;
END //

CREATE OR REPLACE PROCEDURE usp_DeleteKhachHangsDynamic(IN p_WhereCondition VARCHAR(500))
BEGIN
  SET @sql = CONCAT('DELETE K FROM KhachHang K WHERE ', p_WhereCondition);
  PREPARE stmt FROM @sql;
  EXECUTE stmt;
  DEALLOCATE PREPARE stmt;
END //

DELIMITER ;

CREATE TABLE IF NOT EXISTS NhomKhachHang (
  MaNhomKH INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  TenNhomKH VARCHAR(50),
  MaNhomKHCha INT,
  MaNguoiTao INT,
  NgayTao DATETIME,
  MaNguoiSua INT,
  NgaySua DATETIME
);

DELIMITER //

CREATE OR REPLACE PROCEDURE usp_InsertNhomKhachHang(
  IN p_TenNhomKH VARCHAR(50), IN p_MaNhomKHCha INT, IN p_MaNguoiTao INT, OUT p_NgayTao DATETIME, IN p_MaNguoiSua INT, OUT p_NgaySua DATETIME, OUT p_MaNhomKH INT)
BEGIN
  SET p_NgayTao = NOW(), p_NgaySua = NOW();
  INSERT INTO NhomKhachHang (TenNhomKH, MaNhomKHCha, MaNguoiTao, NgayTao, MaNguoiSua, NgaySua)
  VALUES (p_TenNhomKH, p_MaNhomKHCha, p_MaNguoiTao, p_NgayTao, p_MaNguoiSua, p_NgaySua);
  SET p_MaNhomKH = LAST_INSERT_ID();
END //

CREATE OR REPLACE PROCEDURE usp_UpdateNhomKhachHang(
  IN p_MaNhomKH INT, IN p_TenNhomKH VARCHAR(50), IN p_MaNhomKHCha INT, IN p_MaNguoiTao INT, IN p_MaNguoiSua INT, OUT p_NgaySua DATETIME)
BEGIN
  SET p_NgaySua = NOW();
  UPDATE NhomKhachHang SET TenNhomKH = p_TenNhomKH, MaNhomKHCha = p_MaNhomKHCha, MaNguoiTao = p_MaNguoiTao, MaNguoiSua = p_MaNguoiSua, NgaySua = p_NgaySua
  WHERE MaNhomKH = p_MaNhomKH;
END //

CREATE OR REPLACE PROCEDURE usp_DeleteNhomKhachHang(IN p_MaNhomKH INT)
BEGIN
  DELETE FROM NhomKhachHang WHERE MaNhomKH = p_MaNhomKH;
END //

CREATE OR REPLACE PROCEDURE usp_SelectNhomKhachHang(IN p_MaNhomKH INT)
BEGIN
  SELECT MaNhomKH, TenNhomKH, MaNhomKHCha, MaNguoiTao, NgayTao, MaNguoiSua, NgaySua FROM NhomKhachHang WHERE MaNhomKH = p_MaNhomKH;
END //

CREATE OR REPLACE PROCEDURE usp_SelectNhomKhachHangsAll()
BEGIN
  SELECT MaNhomKH, TenNhomKH, MaNhomKHCha, MaNguoiTao, NgayTao, MaNguoiSua, NgaySua FROM NhomKhachHang;
END //

CREATE OR REPLACE PROCEDURE usp_SelectNhomKhachHangsDynamic(IN p_WhereCondition VARCHAR(500), IN p_OrderByExpression VARCHAR(250))
BEGIN
  SET @sql = CONCAT('SELECT MaNhomKH, TenNhomKH, MaNhomKHCha, MaNguoiTao, NgayTao, MaNguoiSua, NgaySua FROM NhomKhachHang WHERE ',
    p_WhereCondition, IF(IFNULL(p_OrderByExpression, '') = '', '', CONCAT(' ORDER BY ', p_OrderByExpression)));
  PREPARE stmt FROM @sql;
  EXECUTE stmt;
  DEALLOCATE PREPARE stmt;
END //

CREATE OR REPLACE PROCEDURE usp_DeleteNhomKhachHangsDynamic(IN p_WhereCondition VARCHAR(500))
BEGIN
  SET @sql = CONCAT('DELETE FROM NhomKhachHang WHERE ', p_WhereCondition);
  PREPARE stmt FROM @sql;
  EXECUTE stmt;
  DEALLOCATE PREPARE stmt;
END //

DELIMITER ;

CREATE TABLE IF NOT EXISTS LoaiKhachHang (
  MaLoaiKH INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  TenLoaiKH VARCHAR(50),
  MaNguoiTao INT,
  NgayTao DATETIME,
  MaNguoiSua INT,
  NgaySua DATETIME
);

DELIMITER //

CREATE OR REPLACE PROCEDURE usp_InsertLoaiKhachHang(
  IN p_TenLoaiKH VARCHAR(50), IN p_MaNguoiTao INT, OUT p_NgayTao DATETIME, IN p_MaNguoiSua INT, OUT p_NgaySua DATETIME, OUT p_MaLoaiKH INT)
BEGIN
  SET p_NgayTao = NOW(), p_NgaySua = NOW();
  INSERT INTO LoaiKhachHang (TenLoaiKH, MaNguoiTao, NgayTao, MaNguoiSua, NgaySua)
  VALUES (p_TenLoaiKH, p_MaNguoiTao, p_NgayTao, p_MaNguoiSua, p_NgaySua);
  SET p_MaLoaiKH = LAST_INSERT_ID();
END //

CREATE OR REPLACE PROCEDURE usp_UpdateLoaiKhachHang(
  IN p_MaLoaiKH INT, IN p_TenLoaiKH VARCHAR(50), IN p_MaNguoiTao INT, IN p_MaNguoiSua INT, OUT p_NgaySua DATETIME)
BEGIN
  SET p_NgaySua = NOW();
  UPDATE LoaiKhachHang SET TenLoaiKH = p_TenLoaiKH, MaNguoiTao = p_MaNguoiTao, MaNguoiSua = p_MaNguoiSua, NgaySua = p_NgaySua
  WHERE MaLoaiKH = p_MaLoaiKH;
END //

CREATE OR REPLACE PROCEDURE usp_DeleteLoaiKhachHang(IN p_MaLoaiKH INT)
BEGIN
  DELETE FROM LoaiKhachHang WHERE MaLoaiKH = p_MaLoaiKH;
END //

CREATE OR REPLACE PROCEDURE usp_SelectLoaiKhachHang(IN p_MaLoaiKH INT)
BEGIN
  SELECT MaLoaiKH, TenLoaiKH, MaNguoiTao, NgayTao, MaNguoiSua, NgaySua FROM LoaiKhachHang WHERE MaLoaiKH = p_MaLoaiKH;
END //

CREATE OR REPLACE PROCEDURE usp_SelectLoaiKhachHangsAll()
BEGIN
  SELECT MaLoaiKH, TenLoaiKH, MaNguoiTao, NgayTao, MaNguoiSua, NgaySua FROM LoaiKhachHang;
END //

CREATE OR REPLACE PROCEDURE usp_SelectLoaiKhachHangsDynamic(IN p_WhereCondition VARCHAR(500), IN p_OrderByExpression VARCHAR(250))
BEGIN
  SET @sql = CONCAT('SELECT MaLoaiKH, TenLoaiKH, MaNguoiTao, NgayTao, MaNguoiSua, NgaySua FROM LoaiKhachHang WHERE ',
    p_WhereCondition, IF(IFNULL(p_OrderByExpression, '') = '', '', CONCAT(' ORDER BY ', p_OrderByExpression)));
  PREPARE stmt FROM @sql;
  EXECUTE stmt;
  DEALLOCATE PREPARE stmt;
END //

CREATE OR REPLACE PROCEDURE usp_DeleteLoaiKhachHangsDynamic(IN p_WhereCondition VARCHAR(500))
BEGIN
  SET @sql = CONCAT('DELETE FROM LoaiKhachHang WHERE ', p_WhereCondition);
  PREPARE stmt FROM @sql;
  EXECUTE stmt;
  DEALLOCATE PREPARE stmt;
END //

DELIMITER ;

CREATE TABLE IF NOT EXISTS Tuyen (
  MaTuyen BIGINT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  TenTuyen VARCHAR(50),
  MaNhanVien INT,
  MaNhomTuyen INT,
  MaNguoiTao INT,
  NgayTao DATETIME,
  MaNguoiSua INT,
  NgaySua DATETIME
);

DELIMITER //

CREATE OR REPLACE PROCEDURE usp_InsertTuyen(
  IN p_TenTuyen VARCHAR(50), IN p_MaNhanVien INT, IN p_MaNhomTuyen INT, IN p_MaNguoiTao INT, OUT p_NgayTao DATETIME, IN p_MaNguoiSua INT, OUT p_NgaySua DATETIME, OUT p_MaTuyen BIGINT)
BEGIN
  SET p_NgayTao = NOW(), p_NgaySua = NOW();
  INSERT INTO Tuyen (TenTuyen, MaNhanVien, MaNhomTuyen, MaNguoiTao, NgayTao, MaNguoiSua, NgaySua)
  VALUES (p_TenTuyen, p_MaNhanVien, p_MaNhomTuyen, p_MaNguoiTao, p_NgayTao, p_MaNguoiSua, p_NgaySua);
  SET p_MaTuyen = LAST_INSERT_ID();
END //

CREATE OR REPLACE PROCEDURE usp_UpdateTuyen(
  IN p_MaTuyen BIGINT, IN p_TenTuyen VARCHAR(50), IN p_MaNhanVien INT, IN p_MaNhomTuyen INT, IN p_MaNguoiTao INT, IN p_MaNguoiSua INT, OUT p_NgaySua DATETIME)
BEGIN
  SET p_NgaySua = NOW();
  UPDATE Tuyen SET TenTuyen = p_TenTuyen, MaNhanVien = p_MaNhanVien, MaNhomTuyen = p_MaNhomTuyen, MaNguoiTao = p_MaNguoiTao, MaNguoiSua = p_MaNguoiSua, NgaySua = p_NgaySua
  WHERE MaTuyen = p_MaTuyen;
END //

CREATE OR REPLACE PROCEDURE usp_DeleteTuyen(IN p_MaTuyen BIGINT)
BEGIN
  DELETE FROM Tuyen WHERE MaTuyen = p_MaTuyen;
END //

CREATE OR REPLACE PROCEDURE usp_SelectTuyen(IN p_MaTuyen BIGINT)
BEGIN
  SELECT MaTuyen, TenTuyen, MaNhanVien, MaNhomTuyen, MaNguoiTao, NgayTao, MaNguoiSua, NgaySua FROM Tuyen WHERE MaTuyen = p_MaTuyen;
END //

CREATE OR REPLACE PROCEDURE usp_SelectTuyensAll()
BEGIN
  SELECT MaTuyen, TenTuyen, MaNhanVien, MaNhomTuyen, MaNguoiTao, NgayTao, MaNguoiSua, NgaySua FROM Tuyen;
END //

CREATE OR REPLACE PROCEDURE usp_SelectTuyensDynamic(IN p_WhereCondition VARCHAR(500), IN p_OrderByExpression VARCHAR(250))
BEGIN
  SET @sql = CONCAT('SELECT T.MaTuyen, T.TenTuyen, T.MaNhanVien, T.MaNhomTuyen, T.MaNguoiTao, T.NgayTao, T.MaNguoiSua, T.NgaySua FROM Tuyen T WHERE ',
    p_WhereCondition, IF(IFNULL(p_OrderByExpression, '') = '', '', CONCAT(' ORDER BY ', p_OrderByExpression)));
  PREPARE stmt FROM @sql;
  EXECUTE stmt;
  DEALLOCATE PREPARE stmt;
END //

CREATE OR REPLACE PROCEDURE usp_DeleteTuyensDynamic(IN p_WhereCondition VARCHAR(500))
BEGIN
  SET @sql = CONCAT('DELETE T FROM Tuyen T WHERE ', p_WhereCondition);
  PREPARE stmt FROM @sql;
  EXECUTE stmt;
  DEALLOCATE PREPARE stmt;
END //

DELIMITER ;

CREATE TABLE IF NOT EXISTS NhomTuyen (
  MaNhomTuyen INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  TenNhomTuyen VARCHAR(50),
  MaNhomTuyenCha INT,
  MaNguoiTao INT,
  NgayTao DATETIME,
  MaNguoiSua INT,
  NgaySua DATETIME
);

DELIMITER //

CREATE OR REPLACE PROCEDURE usp_InsertNhomTuyen(
  IN p_TenNhomTuyen VARCHAR(50), IN p_MaNhomTuyenCha INT, IN p_MaNguoiTao INT, OUT p_NgayTao DATETIME, IN p_MaNguoiSua INT, OUT p_NgaySua DATETIME, OUT p_MaNhomTuyen INT)
BEGIN
  SET p_NgayTao = NOW(), p_NgaySua = NOW();
  INSERT INTO NhomTuyen (TenNhomTuyen, MaNhomTuyenCha, MaNguoiTao, NgayTao, MaNguoiSua, NgaySua)
  VALUES (p_TenNhomTuyen, p_MaNhomTuyenCha, p_MaNguoiTao, p_NgayTao, p_MaNguoiSua, p_NgaySua);
  SET p_MaNhomTuyen = LAST_INSERT_ID();
END //

CREATE OR REPLACE PROCEDURE usp_UpdateNhomTuyen(
  IN p_MaNhomTuyen INT, IN p_TenNhomTuyen VARCHAR(50), IN p_MaNhomTuyenCha INT, IN p_MaNguoiTao INT, IN p_MaNguoiSua INT, OUT p_NgaySua DATETIME)
BEGIN
  SET p_NgaySua = NOW();
  UPDATE NhomTuyen SET TenNhomTuyen = p_TenNhomTuyen, MaNhomTuyenCha = p_MaNhomTuyenCha, MaNguoiTao = p_MaNguoiTao, MaNguoiSua = p_MaNguoiSua, NgaySua = p_NgaySua
  WHERE MaNhomTuyen = p_MaNhomTuyen;
END //

CREATE OR REPLACE PROCEDURE usp_DeleteNhomTuyen(IN p_MaNhomTuyen INT)
BEGIN
  DELETE FROM NhomTuyen WHERE MaNhomTuyen = p_MaNhomTuyen;
END //

CREATE OR REPLACE PROCEDURE usp_SelectNhomTuyen(IN p_MaNhomTuyen INT)
BEGIN
  SELECT MaNhomTuyen, TenNhomTuyen, MaNhomTuyenCha, MaNguoiTao, NgayTao, MaNguoiSua, NgaySua FROM NhomTuyen WHERE MaNhomTuyen = p_MaNhomTuyen;
END //

CREATE OR REPLACE PROCEDURE usp_SelectNhomTuyensAll()
BEGIN
  SELECT MaNhomTuyen, TenNhomTuyen, MaNhomTuyenCha, MaNguoiTao, NgayTao, MaNguoiSua, NgaySua FROM NhomTuyen;
END //

CREATE OR REPLACE PROCEDURE usp_SelectNhomTuyensDynamic(IN p_WhereCondition VARCHAR(500), IN p_OrderByExpression VARCHAR(250))
BEGIN
  SET @sql = CONCAT('SELECT MaNhomTuyen, TenNhomTuyen, MaNhomTuyenCha, MaNguoiTao, NgayTao, MaNguoiSua, NgaySua FROM NhomTuyen WHERE ',
    p_WhereCondition, IF(IFNULL(p_OrderByExpression, '') = '', '', CONCAT(' ORDER BY ', p_OrderByExpression)));
  PREPARE stmt FROM @sql;
  EXECUTE stmt;
  DEALLOCATE PREPARE stmt;
END //

CREATE OR REPLACE PROCEDURE usp_DeleteNhomTuyensDynamic(IN p_WhereCondition VARCHAR(500))
BEGIN
  SET @sql = CONCAT('DELETE FROM NhomTuyen WHERE ', p_WhereCondition);
  PREPARE stmt FROM @sql;
  EXECUTE stmt;
  DEALLOCATE PREPARE stmt;
END //

DELIMITER ;

CREATE TABLE IF NOT EXISTS KHTuyen (
  MaKHTuyen BIGINT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  MaKH BIGINT,
  MaTuyen INT,
  TuNgay DATETIME,
  DenNgay DATETIME,
  MaNguoiTao INT,
  NgayTao DATETIME,
  MaNguoiSua INT,
  NgaySua DATETIME
);

DELIMITER //

CREATE OR REPLACE PROCEDURE usp_InsertKHTuyen(
  IN p_MaKH BIGINT, IN p_MaTuyen INT, IN p_TuNgay DATETIME, IN p_DenNgay DATETIME, IN p_MaNguoiTao INT, OUT p_NgayTao DATETIME, IN p_MaNguoiSua INT, OUT p_NgaySua DATETIME, OUT p_MaKHTuyen BIGINT)
BEGIN
  SET p_NgayTao = NOW(), p_NgaySua = NOW();
  INSERT INTO KHTuyen (MaKH, MaTuyen, TuNgay, DenNgay, MaNguoiTao, NgayTao, MaNguoiSua, NgaySua)
  VALUES (p_MaKH, p_MaTuyen, p_TuNgay, p_DenNgay, p_MaNguoiTao, p_NgayTao, p_MaNguoiSua, p_NgaySua);
  SET p_MaKHTuyen = LAST_INSERT_ID();
END //

CREATE OR REPLACE PROCEDURE usp_UpdateKHTuyen(
  IN p_MaKHTuyen BIGINT, IN p_MaKH BIGINT, IN p_MaTuyen INT, IN p_TuNgay DATETIME, IN p_DenNgay DATETIME, IN p_MaNguoiTao INT, IN p_MaNguoiSua INT, OUT p_NgaySua DATETIME)
BEGIN
  SET p_NgaySua = NOW();
  UPDATE KHTuyen SET MaKH = p_MaKH, MaTuyen = p_MaTuyen, TuNgay = p_TuNgay, DenNgay = p_DenNgay, MaNguoiTao = p_MaNguoiTao, MaNguoiSua = p_MaNguoiSua, NgaySua = p_NgaySua
  WHERE MaKHTuyen = p_MaKHTuyen;
END //

CREATE OR REPLACE PROCEDURE usp_DeleteKHTuyen(IN p_MaKHTuyen BIGINT)
BEGIN
  DELETE FROM KHTuyen WHERE MaKHTuyen = p_MaKHTuyen;
END //

CREATE OR REPLACE PROCEDURE usp_SelectKHTuyen(IN p_MaKHTuyen BIGINT)
BEGIN
  SELECT MaKHTuyen, MaKH, MaTuyen, TuNgay, DenNgay, MaNguoiTao, NgayTao, MaNguoiSua, NgaySua FROM KHTuyen WHERE MaKHTuyen = p_MaKHTuyen;
END //

CREATE OR REPLACE PROCEDURE usp_SelectKHTuyensAll()
BEGIN
  SELECT MaKHTuyen, MaKH, MaTuyen, TuNgay, DenNgay, MaNguoiTao, NgayTao, MaNguoiSua, NgaySua FROM KHTuyen;
END //

CREATE OR REPLACE PROCEDURE usp_SelectKHTuyensDynamic(IN p_WhereCondition VARCHAR(500), IN p_OrderByExpression VARCHAR(250))
BEGIN
  SET @sql = CONCAT('SELECT MaKHTuyen, MaKH, MaTuyen, TuNgay, DenNgay, MaNguoiTao, NgayTao, MaNguoiSua, NgaySua FROM KHTuyen WHERE ',
    p_WhereCondition, IF(IFNULL(p_OrderByExpression, '') = '', '', CONCAT(' ORDER BY ', p_OrderByExpression)));
  PREPARE stmt FROM @sql;
  EXECUTE stmt;
  DEALLOCATE PREPARE stmt;
END //

CREATE OR REPLACE PROCEDURE usp_DeleteKHTuyensDynamic(IN p_WhereCondition VARCHAR(500))
BEGIN
  SET @sql = CONCAT('DELETE FROM KHTuyen WHERE ', p_WhereCondition);
  PREPARE stmt FROM @sql;
  EXECUTE stmt;
  DEALLOCATE PREPARE stmt;
END //

DELIMITER ;

CREATE TABLE IF NOT EXISTS TuyenNV (
  MaTuyenNV BIGINT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  MaTuyen INT,
  MaNV INT,
  TuNgay DATETIME,
  DenNgay DATETIME,
  MaNguoiTao INT,
  NgayTao DATETIME,
  MaNguoiSua INT,
  NgaySua DATETIME
);

DELIMITER //

CREATE OR REPLACE PROCEDURE usp_InsertTuyenNV(
  IN p_MaTuyen INT, IN p_MaNV INT, IN p_TuNgay DATETIME, IN p_DenNgay DATETIME, IN p_MaNguoiTao INT, OUT p_NgayTao DATETIME, IN p_MaNguoiSua INT, OUT p_NgaySua DATETIME, OUT p_MaTuyenNV BIGINT)
BEGIN
  SET p_NgayTao = NOW(), p_NgaySua = NOW();
  INSERT INTO TuyenNV (MaTuyen, MaNV, TuNgay, DenNgay, MaNguoiTao, NgayTao, MaNguoiSua, NgaySua)
  VALUES (p_MaTuyen, p_MaNV, p_TuNgay, p_DenNgay, p_MaNguoiTao, p_NgayTao, p_MaNguoiSua, p_NgaySua);
  SET p_MaTuyenNV = LAST_INSERT_ID();
END //

CREATE OR REPLACE PROCEDURE usp_UpdateTuyenNV(
  IN p_MaTuyenNV BIGINT, IN p_MaTuyen INT, IN p_MaNV INT, IN p_TuNgay DATETIME, IN p_DenNgay DATETIME, IN p_MaNguoiTao INT, IN p_MaNguoiSua INT, OUT p_NgaySua DATETIME)
BEGIN
  SET p_NgaySua = NOW();
  UPDATE TuyenNV SET MaTuyen = p_MaTuyen, MaNV = p_MaNV, TuNgay = p_TuNgay, DenNgay = p_DenNgay, MaNguoiTao = p_MaNguoiTao, MaNguoiSua = p_MaNguoiSua, NgaySua = p_NgaySua
  WHERE MaTuyenNV = p_MaTuyenNV;
END //

CREATE OR REPLACE PROCEDURE usp_DeleteTuyenNV(IN p_MaTuyenNV BIGINT)
BEGIN
  DELETE FROM TuyenNV WHERE MaTuyenNV = p_MaTuyenNV;
END //

CREATE OR REPLACE PROCEDURE usp_SelectTuyenNV(IN p_MaTuyenNV BIGINT)
BEGIN
  SELECT MaTuyenNV, MaTuyen, MaNV, TuNgay, DenNgay, MaNguoiTao, NgayTao, MaNguoiSua, NgaySua FROM TuyenNV WHERE MaTuyenNV = p_MaTuyenNV;
END //

CREATE OR REPLACE PROCEDURE usp_SelectTuyenNVsAll()
BEGIN
  SELECT MaTuyenNV, MaTuyen, MaNV, TuNgay, DenNgay, MaNguoiTao, NgayTao, MaNguoiSua, NgaySua FROM TuyenNV;
END //

CREATE OR REPLACE PROCEDURE usp_SelectTuyenNVsDynamic(IN p_WhereCondition VARCHAR(500), IN p_OrderByExpression VARCHAR(250))
BEGIN
  SET @sql = CONCAT('SELECT MaTuyenNV, MaTuyen, MaNV, TuNgay, DenNgay, MaNguoiTao, NgayTao, MaNguoiSua, NgaySua FROM TuyenNV WHERE ',
    p_WhereCondition, IF(IFNULL(p_OrderByExpression, '') = '', '', CONCAT(' ORDER BY ', p_OrderByExpression)));
  PREPARE stmt FROM @sql;
  EXECUTE stmt;
  DEALLOCATE PREPARE stmt;
END //

CREATE OR REPLACE PROCEDURE usp_DeleteTuyenNVsDynamic(IN p_WhereCondition VARCHAR(500))
BEGIN
  SET @sql = CONCAT('DELETE FROM TuyenNV WHERE ', p_WhereCondition);
  PREPARE stmt FROM @sql;
  EXECUTE stmt;
  DEALLOCATE PREPARE stmt;
END //

DELIMITER ;

CREATE TABLE IF NOT EXISTS CongNoTuyen (
  MaCongNoTuyen BIGINT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  MaTuyen BIGINT,
  Thang CHAR(6),
  DUDK DOUBLE,
  PSNO DOUBLE,
  PSCO DOUBLE,
  DUCK DOUBLE
);

DELIMITER //

CREATE OR REPLACE PROCEDURE usp_InsertCongNoTuyen(
  IN p_MaTuyen BIGINT, IN p_Thang CHAR(6), IN p_DUDK DOUBLE, IN p_PSNO DOUBLE, IN p_PSCO DOUBLE, IN p_DUCK DOUBLE, OUT p_MaCongNoTuyen BIGINT)
BEGIN
  INSERT INTO CongNoTuyen (MaTuyen, Thang, DUDK, PSNO, PSCO, DUCK)
  VALUES (p_MaTuyen, p_Thang, p_DUDK, p_PSNO, p_PSCO, p_DUCK);
  SET p_MaCongNoTuyen = LAST_INSERT_ID();
END //

CREATE OR REPLACE PROCEDURE usp_UpdateCongNoTuyen(
  IN p_MaCongNoTuyen BIGINT, IN p_MaTuyen BIGINT, IN p_Thang CHAR(6), IN p_DUDK DOUBLE, IN p_PSNO DOUBLE, IN p_PSCO DOUBLE, IN p_DUCK DOUBLE)
BEGIN
  UPDATE CongNoTuyen SET MaTuyen = p_MaTuyen, Thang = p_Thang, DUDK = p_DUDK, PSNO = p_PSNO, PSCO = p_PSCO, DUCK = p_DUCK
  WHERE MaCongNoTuyen = p_MaCongNoTuyen;
END //

CREATE OR REPLACE PROCEDURE usp_DeleteCongNoTuyen(IN p_MaCongNoTuyen BIGINT)
BEGIN
  DELETE FROM CongNoTuyen WHERE MaCongNoTuyen = p_MaCongNoTuyen;
END //

CREATE OR REPLACE PROCEDURE usp_SelectCongNoTuyen(IN p_MaCongNoTuyen BIGINT)
BEGIN
  SELECT MaCongNoTuyen, MaTuyen, Thang, DUDK, PSNO, PSCO, DUCK FROM CongNoTuyen WHERE MaCongNoTuyen = p_MaCongNoTuyen;
END //

CREATE OR REPLACE PROCEDURE usp_SelectCongNoTuyensAll()
BEGIN
  SELECT MaCongNoTuyen, MaTuyen, Thang, DUDK, PSNO, PSCO, DUCK FROM CongNoTuyen;
END //

CREATE OR REPLACE PROCEDURE usp_SelectCongNoTuyensDynamic(IN p_WhereCondition VARCHAR(500), IN p_OrderByExpression VARCHAR(250))
BEGIN
  SET @sql = CONCAT('SELECT MaCongNoTuyen, MaTuyen, Thang, DUDK, PSNO, PSCO, DUCK FROM CongNoTuyen WHERE ',
    p_WhereCondition, IF(IFNULL(p_OrderByExpression, '') = '', '', CONCAT(' ORDER BY ', p_OrderByExpression)));
  PREPARE stmt FROM @sql;
  EXECUTE stmt;
  DEALLOCATE PREPARE stmt;
END //

CREATE OR REPLACE PROCEDURE usp_DeleteCongNoTuyensDynamic(IN p_WhereCondition VARCHAR(500))
BEGIN
  SET @sql = CONCAT('DELETE FROM CongNoTuyen WHERE ', p_WhereCondition);
  PREPARE stmt FROM @sql;
  EXECUTE stmt;
  DEALLOCATE PREPARE stmt;
END //

DELIMITER ;

CREATE TABLE IF NOT EXISTS TienTe (
  MaTienTe INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  TenTienTe VARCHAR(50),
  MaNguoiTao INT,
  NgayTao DATETIME,
  MaNguoiSua INT,
  NgaySua DATETIME
);

DELIMITER //

CREATE OR REPLACE PROCEDURE usp_InsertTienTe(
  IN p_TenTienTe VARCHAR(50), IN p_MaNguoiTao INT, OUT p_NgayTao DATETIME, IN p_MaNguoiSua INT, OUT p_NgaySua DATETIME, OUT p_MaTienTe INT)
BEGIN
  SET p_NgayTao = NOW(), p_NgaySua = NOW();
  INSERT INTO TienTe (TenTienTe, MaNguoiTao, NgayTao, MaNguoiSua, NgaySua)
  VALUES (p_TenTienTe, p_MaNguoiTao, p_NgayTao, p_MaNguoiSua, p_NgaySua);
  SET p_MaTienTe = LAST_INSERT_ID();
END //

CREATE OR REPLACE PROCEDURE usp_UpdateTienTe(
  IN p_MaTienTe INT, IN p_TenTienTe VARCHAR(50), IN p_MaNguoiTao INT, IN p_MaNguoiSua INT, OUT p_NgaySua DATETIME)
BEGIN
  SET p_NgaySua = NOW();
  UPDATE TienTe SET TenTienTe = p_TenTienTe, MaNguoiTao = p_MaNguoiTao, MaNguoiSua = p_MaNguoiSua, NgaySua = p_NgaySua
  WHERE MaTienTe = p_MaTienTe;
END //

CREATE OR REPLACE PROCEDURE usp_DeleteTienTe(IN p_MaTienTe INT)
BEGIN
  DELETE FROM TienTe WHERE MaTienTe = p_MaTienTe;
END //

CREATE OR REPLACE PROCEDURE usp_SelectTienTe(IN p_MaTienTe INT)
BEGIN
  SELECT MaTienTe, TenTienTe, MaNguoiTao, NgayTao, MaNguoiSua, NgaySua FROM TienTe WHERE MaTienTe = p_MaTienTe;
END //

CREATE OR REPLACE PROCEDURE usp_SelectTienTesAll()
BEGIN
  SELECT MaTienTe, TenTienTe, MaNguoiTao, NgayTao, MaNguoiSua, NgaySua FROM TienTe;
END //

CREATE OR REPLACE PROCEDURE usp_SelectTienTesDynamic(IN p_WhereCondition VARCHAR(500), IN p_OrderByExpression VARCHAR(250))
BEGIN
  SET @sql = CONCAT('SELECT MaTienTe, TenTienTe, MaNguoiTao, NgayTao, MaNguoiSua, NgaySua FROM TienTe WHERE ',
    IF(IFNULL(p_WhereCondition, '') = '', '1=1', p_WhereCondition), IF(IFNULL(p_OrderByExpression, '') = '', '', CONCAT(' ORDER BY ', p_OrderByExpression)));
  PREPARE stmt FROM @sql;
  EXECUTE stmt;
  DEALLOCATE PREPARE stmt;
END //

CREATE OR REPLACE PROCEDURE usp_DeleteTienTesDynamic(IN p_WhereCondition VARCHAR(500))
BEGIN
  SET @sql = CONCAT('DELETE FROM TienTe WHERE ', p_WhereCondition);
  PREPARE stmt FROM @sql;
  EXECUTE stmt;
  DEALLOCATE PREPARE stmt;
END //

DELIMITER ;

CREATE TABLE IF NOT EXISTS TyGia (
  MaTG BIGINT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  MaTienTe1 INT,
  MaTienTe2 INT,
  Ngay DATETIME,
  TyLe DOUBLE,
  MaNguoiTao INT,
  NgayTao DATETIME,
  MaNguoiSua INT,
  NgaySua DATETIME
);

DELIMITER //

CREATE OR REPLACE PROCEDURE usp_InsertTyGia(
  IN p_MaTienTe1 INT, IN p_MaTienTe2 INT, IN p_Ngay DATETIME, IN p_TyLe DOUBLE, IN p_MaNguoiTao INT, OUT p_NgayTao DATETIME, IN p_MaNguoiSua INT, OUT p_NgaySua DATETIME, OUT p_MaTG BIGINT)
BEGIN
  SET p_NgayTao = NOW(), p_NgaySua = NOW();
  INSERT INTO TyGia (MaTienTe1, MaTienTe2, Ngay, TyLe, MaNguoiTao, NgayTao, MaNguoiSua, NgaySua)
  VALUES (p_MaTienTe1, p_MaTienTe2, p_Ngay, p_TyLe, p_MaNguoiTao, p_NgayTao, p_MaNguoiSua, p_NgaySua);
  SET p_MaTG = LAST_INSERT_ID();
END //

CREATE OR REPLACE PROCEDURE usp_UpdateTyGia(
  IN p_MaTG BIGINT, IN p_MaTienTe1 INT, IN p_MaTienTe2 INT, IN p_Ngay DATETIME, IN p_TyLe DOUBLE, IN p_MaNguoiTao INT, IN p_MaNguoiSua INT, OUT p_NgaySua DATETIME)
BEGIN
  SET p_NgaySua = NOW();
  UPDATE TyGia SET MaTienTe1 = p_MaTienTe1, MaTienTe2 = p_MaTienTe2, Ngay = p_Ngay, TyLe = p_TyLe, MaNguoiTao = p_MaNguoiTao, MaNguoiSua = p_MaNguoiSua, NgaySua = p_NgaySua
  WHERE MaTG = p_MaTG;
END //

CREATE OR REPLACE PROCEDURE usp_DeleteTyGia(IN p_MaTG BIGINT)
BEGIN
  DELETE FROM TyGia WHERE MaTG = p_MaTG;
END //

CREATE OR REPLACE PROCEDURE usp_SelectTyGia(IN p_MaTG BIGINT)
BEGIN
  SELECT MaTG, MaTienTe1, MaTienTe2, Ngay, TyLe, MaNguoiTao, NgayTao, MaNguoiSua, NgaySua FROM TyGia WHERE MaTG = p_MaTG;
END //

CREATE OR REPLACE PROCEDURE usp_SelectTyGiasAll()
BEGIN
  SELECT MaTG, MaTienTe1, MaTienTe2, Ngay, TyLe, MaNguoiTao, NgayTao, MaNguoiSua, NgaySua FROM TyGia;
END //

CREATE OR REPLACE PROCEDURE usp_SelectTyGiasDynamic(IN p_WhereCondition VARCHAR(500), IN p_OrderByExpression VARCHAR(250))
BEGIN
  SET @sql = CONCAT('SELECT MaTG, MaTienTe1, MaTienTe2, Ngay, TyLe, MaNguoiTao, NgayTao, MaNguoiSua, NgaySua FROM TyGia WHERE ',
    p_WhereCondition, IF(IFNULL(p_OrderByExpression, '') = '', '', CONCAT(' ORDER BY ', p_OrderByExpression)));
  PREPARE stmt FROM @sql;
  EXECUTE stmt;
  DEALLOCATE PREPARE stmt;
END //

CREATE OR REPLACE PROCEDURE usp_DeleteTyGiasDynamic(IN p_WhereCondition VARCHAR(500))
BEGIN
  SET @sql = CONCAT('DELETE FROM TyGia WHERE ', p_WhereCondition);
  PREPARE stmt FROM @sql;
  EXECUTE stmt;
  DEALLOCATE PREPARE stmt;
END //

DELIMITER ;

CREATE TABLE IF NOT EXISTS ChiTieu (
  MaChiTieu BIGINT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  LoaiChiTieu INT,
  MaDoiTuong BIGINT,
  Thang INT,
  Nam INT,
  ChiTieu DOUBLE
);

DELIMITER //

CREATE OR REPLACE PROCEDURE usp_InsertChiTieu(
  IN p_LoaiChiTieu INT, IN p_MaDoiTuong BIGINT, IN p_Thang INT, IN p_Nam INT, IN p_ChiTieu DOUBLE, OUT p_MaChiTieu BIGINT)
BEGIN
  INSERT INTO ChiTieu (LoaiChiTieu, MaDoiTuong, Thang, Nam, ChiTieu)
  VALUES (p_LoaiChiTieu, p_MaDoiTuong, p_Thang, p_Nam, p_ChiTieu);
  SET p_MaChiTieu = LAST_INSERT_ID();
END //

CREATE OR REPLACE PROCEDURE usp_UpdateChiTieu(
  IN p_MaChiTieu BIGINT, IN p_LoaiChiTieu INT, IN p_MaDoiTuong BIGINT, IN p_Thang INT, IN p_Nam INT, IN p_ChiTieu DOUBLE)
BEGIN
  UPDATE ChiTieu SET LoaiChiTieu = p_LoaiChiTieu, MaDoiTuong = p_MaDoiTuong, Thang = p_Thang, Nam = p_Nam, ChiTieu = p_ChiTieu
  WHERE MaChiTieu = p_MaChiTieu;
END //

CREATE OR REPLACE PROCEDURE usp_DeleteChiTieu(IN p_MaChiTieu BIGINT)
BEGIN
  DELETE FROM ChiTieu WHERE MaChiTieu = p_MaChiTieu;
END //

CREATE OR REPLACE PROCEDURE usp_SelectChiTieu(IN p_MaChiTieu BIGINT)
BEGIN
  SELECT MaChiTieu, LoaiChiTieu, MaDoiTuong, Thang, Nam, ChiTieu FROM ChiTieu WHERE MaChiTieu = p_MaChiTieu;
END //

CREATE OR REPLACE PROCEDURE usp_SelectChiTieusAll()
BEGIN
  SELECT MaChiTieu, LoaiChiTieu, MaDoiTuong, Thang, Nam, ChiTieu FROM ChiTieu;
END //

CREATE OR REPLACE PROCEDURE usp_SelectChiTieusDynamic(IN p_WhereCondition VARCHAR(500), IN p_OrderByExpression VARCHAR(250))
BEGIN
  SET @sql = CONCAT('SELECT MaChiTieu, LoaiChiTieu, MaDoiTuong, Thang, Nam, ChiTieu FROM ChiTieu WHERE ',
    p_WhereCondition, IF(IFNULL(p_OrderByExpression, '') = '', '', CONCAT(' ORDER BY ', p_OrderByExpression)));
  PREPARE stmt FROM @sql;
  EXECUTE stmt;
  DEALLOCATE PREPARE stmt;
END //

CREATE OR REPLACE PROCEDURE usp_DeleteChiTieusDynamic(IN p_WhereCondition VARCHAR(500))
BEGIN
  SET @sql = CONCAT('DELETE FROM ChiTieu WHERE ', p_WhereCondition);
  PREPARE stmt FROM @sql;
  EXECUTE stmt;
  DEALLOCATE PREPARE stmt;
END //

DELIMITER ;

-- Const.MaTienTeVND, Const.MaTienTeUSD
INSERT IGNORE INTO TienTe (MaTienTe, TenTienTe, MaNguoiTao, NgayTao, MaNguoiSua, NgaySua) VALUES
  (1, 'VND', 0, NOW(), 0, NOW()),
  (2, 'USD', 0, NOW(), 0, NOW());

DELIMITER //

-- Các thành phố có khách hàng (GeneralDAL.SelectAllTPKH)
CREATE OR REPLACE PROCEDURE usp_SelectAllTPKH()
BEGIN
  SELECT DISTINCT TP FROM KhachHang WHERE IFNULL(TP, '') <> '' ORDER BY TP;
END //

-- Các quận có khách hàng trong thành phố p_TP (GeneralDAL.SelectAllQuanOfTP)
CREATE OR REPLACE PROCEDURE usp_extend_SelectAllQuanOfTP(IN p_TP VARCHAR(50))
BEGIN
  SELECT DISTINCT Quan FROM KhachHang WHERE TP = p_TP AND IFNULL(Quan, '') <> '' ORDER BY Quan;
END //

-- Tỷ giá từ p_MaTienTe1 sang p_MaTienTe2, mới nhất trước
CREATE OR REPLACE PROCEDURE usp_SelectTyGiaDoi(IN p_MaTienTe1 INT, IN p_MaTienTe2 INT)
BEGIN
  SELECT MaTG, MaTienTe1, MaTienTe2, Ngay, TyLe, MaNguoiTao, NgayTao, MaNguoiSua, NgaySua
  FROM TyGia WHERE MaTienTe1 = p_MaTienTe1 AND MaTienTe2 = p_MaTienTe2
  ORDER BY Ngay DESC, MaTG DESC;
END //

-- Tỷ giá từ p_MaTienTe sang VND (MaTienTe 1), mới nhất trước
CREATE OR REPLACE PROCEDURE usp_SelectTyGiaVND(IN p_MaTienTe INT)
BEGIN
  CALL usp_SelectTyGiaDoi(p_MaTienTe, 1);
END //

-- Tỷ giá USD (2) sang VND (1) áp dụng vào ngày p_Ngay: dòng có Ngay muộn nhất không sau ngày
-- đó; NULL khi chưa có (GeneralDAL.GetTyGia lấy tỷ giá hôm nay, rồi 1)
CREATE OR REPLACE FUNCTION fun_GetTyGia(p_Ngay DATETIME) RETURNS DOUBLE
READS SQL DATA
BEGIN
  RETURN (SELECT TyLe FROM TyGia
          WHERE MaTienTe1 = 2 AND MaTienTe2 = 1 AND Ngay < DATE(p_Ngay) + INTERVAL 1 DAY
          ORDER BY Ngay DESC, MaTG DESC LIMIT 1);
END //

-- Mã khách hàng bắt đầu bằng p_Code có phần số lớn nhất (GeneralDAL.GetNewCodeKH cộng 1 vào
-- các chữ số của nó); chưa có thì p_Code + '0'
CREATE OR REPLACE FUNCTION fun_GetMaxCodeKH(p_Code VARCHAR(50)) RETURNS VARCHAR(50)
READS SQL DATA
BEGIN
  RETURN IFNULL((SELECT Code FROM KhachHang WHERE Code LIKE CONCAT(p_Code, '%')
                 ORDER BY CAST(CONCAT('0', REGEXP_REPLACE(Code, '[^0-9]', '')) AS UNSIGNED) DESC, Code DESC
                 LIMIT 1),
                CONCAT(IFNULL(p_Code, ''), '0'));
END //

DELIMITER ;
