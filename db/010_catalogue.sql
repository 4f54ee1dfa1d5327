-- Danh mục hàng: mặt hàng, nhóm hàng, đơn vị tính và quy đổi, nhà sản xuất, nhà cung cấp,
-- loại giá, giá mặt hàng (và bản lưu theo năm), khuyến mãi; các bảng với bảy thủ tục chuẩn,
-- cây nhóm hàng, tỷ lệ quy đổi và mã mặt hàng mới.

CREATE TABLE IF NOT EXISTS MatHang (
  MaMH BIGINT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  Code VARCHAR(50),
  TenMH VARCHAR(200),
  MaDVT INT,
  MaKho INT,
  MaNhomMH INT,
  TyLeQuyDoi DOUBLE,
  DatTa VARCHAR(4000),
  Size VARCHAR(50),
  CanNang VARCHAR(50),
  MauSac VARCHAR(50),
  KieuMau VARCHAR(50),
  MaNhaSX BIGINT,
  VAT DOUBLE,
  Tax DOUBLE,
  MaMHCha BIGINT,
  MaNguoiTao INT,
  NgayTao DATETIME,
  MaNguoiSua INT,
  NgaySua DATETIME,
  IsDeleted INT,
  IsMetaMatHang INT,
  MaDVT2 INT,
  TyLeQuyDoi2 DOUBLE,
  MaDVT3 INT,
  TyLeQuyDoi3 DOUBLE,
  MaDVT4 INT,
  TyLeQuyDoi4 DOUBLE
);

CREATE TABLE IF NOT EXISTS NhomMatHang (
  MaNhomMH INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  Code VARCHAR(50),
  TenNhomMH VARCHAR(50),
  MaNhomMHCha INT,
  MaNguoiTao INT,
  NgayTao DATETIME,
  MaNguoiSua INT,
  NgaySua DATETIME
);

CREATE TABLE IF NOT EXISTS DonViTinh (
  MaDVT INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  TenDVT VARCHAR(50),
  MaNguoiTao INT,
  NgayTao DATETIME,
  MaNguoiSua INT,
  NgaySua DATETIME
);

CREATE TABLE IF NOT EXISTS QuyDoiDVT (
  MaQuyDoi BIGINT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  MaDVT1 INT,
  MaDVT2 INT,
  TyLeQuyDoi DOUBLE,
  MaNguoiTao INT,
  NgayTao DATETIME,
  MaNguoiSua INT,
  NgaySua DATETIME
);

CREATE TABLE IF NOT EXISTS NhaSanXuat (
  MaNhaSX BIGINT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  TenSX VARCHAR(200),
  QuocTich VARCHAR(50),
  MaNguoiTao INT,
  NgayTao DATETIME,
  MaNguoiSua INT,
  NgaySua DATETIME
);

CREATE TABLE IF NOT EXISTS NhaCungCap (
  MaNCC INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  TenNCC VARCHAR(50),
  MaNguoiTao INT,
  NgayTao DATETIME,
  MaNguoiSua INT,
  NgaySua DATETIME
);

CREATE TABLE IF NOT EXISTS Gia (
  MaGia INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  TenGia VARCHAR(50),
  MaNguoiTao INT,
  NgayTao DATETIME,
  MaNguoiSua INT,
  NgaySua DATETIME
);

CREATE TABLE IF NOT EXISTS MatHang_Gia (
  MaMHGia BIGINT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  MaMH BIGINT,
  MaGia INT,
  MaTienTe INT,
  Gia DOUBLE,
  GiaQuyDoi DOUBLE,
  MaNguoiTao INT,
  NgayTao DATETIME,
  MaNguoiSua INT,
  NgaySua DATETIME,
  GiaQuyDoi2 DOUBLE,
  GiaQuyDoi3 DOUBLE,
  GiaQuyDoi4 DOUBLE
);

CREATE TABLE IF NOT EXISTS MatHang_GiaBK (
  MaMHGiaBK BIGINT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  MaMH BIGINT,
  MaGia INT,
  MaTienTe INT,
  Gia DOUBLE,
  GiaQuyDoi DOUBLE,
  MaNguoiTao INT,
  NgayTao DATETIME,
  MaNguoiSua INT,
  NgaySua DATETIME,
  GiaQuyDoi2 DOUBLE,
  GiaQuyDoi3 DOUBLE,
  GiaQuyDoi4 DOUBLE,
  Nam INT
);

CREATE TABLE IF NOT EXISTS KhuyenMai (
  MaKM BIGINT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  TenKM VARCHAR(200),
  MaMH BIGINT,
  MaMHKM BIGINT,
  SoLuong INT,
  TuNgay DATETIME,
  DenNgay DATETIME,
  ChuThich VARCHAR(4000),
  MaNguoiTao INT,
  NgayTao DATETIME,
  MaNguoiSua INT,
  NgaySua DATETIME
);

-- Loại giá CIF (Const.MaGiaCIF = 7), dùng bởi giá CIF của phiếu bán hàng và báo cáo.
INSERT IGNORE INTO Gia (MaGia, TenGia, MaNguoiTao, NgayTao, MaNguoiSua, NgaySua)
VALUES (7, 'CIF', 0, NOW(), 0, NOW());

DELIMITER //

-- MatHang
CREATE OR REPLACE PROCEDURE usp_InsertMatHang(
  IN p_Code VARCHAR(50), IN p_TenMH VARCHAR(200), IN p_MaDVT INT, IN p_MaKho INT,
  IN p_MaNhomMH INT, IN p_TyLeQuyDoi DOUBLE, IN p_DatTa VARCHAR(4000), IN p_Size VARCHAR(50),
  IN p_CanNang VARCHAR(50), IN p_MauSac VARCHAR(50), IN p_KieuMau VARCHAR(50), IN p_MaNhaSX BIGINT,
  IN p_VAT DOUBLE, IN p_Tax DOUBLE, IN p_MaMHCha BIGINT, IN p_MaNguoiTao INT,
  OUT p_NgayTao DATETIME, IN p_MaNguoiSua INT, OUT p_NgaySua DATETIME, IN p_IsDeleted INT,
  IN p_IsMetaMatHang INT, IN p_MaDVT2 INT, IN p_TyLeQuyDoi2 DOUBLE, IN p_MaDVT3 INT,
  IN p_TyLeQuyDoi3 DOUBLE, IN p_MaDVT4 INT, IN p_TyLeQuyDoi4 DOUBLE, OUT p_MaMH BIGINT)
BEGIN
  SET p_NgayTao = NOW(), p_NgaySua = NOW();
  INSERT INTO MatHang (Code, TenMH, MaDVT, MaKho, MaNhomMH, TyLeQuyDoi, DatTa, Size, CanNang,
    MauSac, KieuMau, MaNhaSX, VAT, Tax, MaMHCha, MaNguoiTao, NgayTao, MaNguoiSua, NgaySua,
    IsDeleted, IsMetaMatHang, MaDVT2, TyLeQuyDoi2, MaDVT3, TyLeQuyDoi3, MaDVT4, TyLeQuyDoi4)
  VALUES (p_Code, p_TenMH, p_MaDVT, p_MaKho, p_MaNhomMH, p_TyLeQuyDoi, p_DatTa, p_Size, p_CanNang,
    p_MauSac, p_KieuMau, p_MaNhaSX, p_VAT, p_Tax, p_MaMHCha, p_MaNguoiTao, p_NgayTao, p_MaNguoiSua,
    p_NgaySua, p_IsDeleted, p_IsMetaMatHang, p_MaDVT2, p_TyLeQuyDoi2, p_MaDVT3, p_TyLeQuyDoi3,
    p_MaDVT4, p_TyLeQuyDoi4);
  SET p_MaMH = LAST_INSERT_ID();
END //

CREATE OR REPLACE PROCEDURE usp_UpdateMatHang(
  IN p_MaMH BIGINT, IN p_Code VARCHAR(50), IN p_TenMH VARCHAR(200), IN p_MaDVT INT, IN p_MaKho INT,
  IN p_MaNhomMH INT, IN p_TyLeQuyDoi DOUBLE, IN p_DatTa VARCHAR(4000), IN p_Size VARCHAR(50),
  IN p_CanNang VARCHAR(50), IN p_MauSac VARCHAR(50), IN p_KieuMau VARCHAR(50), IN p_MaNhaSX BIGINT,
  IN p_VAT DOUBLE, IN p_Tax DOUBLE, IN p_MaMHCha BIGINT, IN p_MaNguoiTao INT, IN p_MaNguoiSua INT,
  OUT p_NgaySua DATETIME, IN p_IsDeleted INT, IN p_IsMetaMatHang INT, IN p_MaDVT2 INT,
  IN p_TyLeQuyDoi2 DOUBLE, IN p_MaDVT3 INT, IN p_TyLeQuyDoi3 DOUBLE, IN p_MaDVT4 INT,
  IN p_TyLeQuyDoi4 DOUBLE)
BEGIN
  SET p_NgaySua = NOW();
  UPDATE MatHang SET Code = p_Code, TenMH = p_TenMH, MaDVT = p_MaDVT, MaKho = p_MaKho,
    MaNhomMH = p_MaNhomMH, TyLeQuyDoi = p_TyLeQuyDoi, DatTa = p_DatTa, Size = p_Size,
    CanNang = p_CanNang, MauSac = p_MauSac, KieuMau = p_KieuMau, MaNhaSX = p_MaNhaSX, VAT = p_VAT,
    Tax = p_Tax, MaMHCha = p_MaMHCha, MaNguoiTao = p_MaNguoiTao, MaNguoiSua = p_MaNguoiSua,
    NgaySua = p_NgaySua, IsDeleted = p_IsDeleted, IsMetaMatHang = p_IsMetaMatHang,
    MaDVT2 = p_MaDVT2, TyLeQuyDoi2 = p_TyLeQuyDoi2, MaDVT3 = p_MaDVT3, TyLeQuyDoi3 = p_TyLeQuyDoi3,
    MaDVT4 = p_MaDVT4, TyLeQuyDoi4 = p_TyLeQuyDoi4
  WHERE MaMH = p_MaMH;
END //

CREATE OR REPLACE PROCEDURE usp_DeleteMatHang(IN p_MaMH BIGINT)
BEGIN
  DELETE FROM MatHang WHERE MaMH = p_MaMH;
END //

CREATE OR REPLACE PROCEDURE usp_SelectMatHang(IN p_MaMH BIGINT)
BEGIN
  SELECT MaMH, Code, TenMH, MaDVT, MaKho, MaNhomMH, TyLeQuyDoi, DatTa, Size, CanNang, MauSac,
    KieuMau, MaNhaSX, VAT, Tax, MaMHCha, MaNguoiTao, NgayTao, MaNguoiSua, NgaySua, IsDeleted,
    IsMetaMatHang, MaDVT2, TyLeQuyDoi2, MaDVT3, TyLeQuyDoi3, MaDVT4, TyLeQuyDoi4
  FROM MatHang WHERE MaMH = p_MaMH;
END //

CREATE OR REPLACE PROCEDURE usp_SelectMatHangsAll()
BEGIN
  SELECT MaMH, Code, TenMH, MaDVT, MaKho, MaNhomMH, TyLeQuyDoi, DatTa, Size, CanNang, MauSac,
    KieuMau, MaNhaSX, VAT, Tax, MaMHCha, MaNguoiTao, NgayTao, MaNguoiSua, NgaySua, IsDeleted,
    IsMetaMatHang, MaDVT2, TyLeQuyDoi2, MaDVT3, TyLeQuyDoi3, MaDVT4, TyLeQuyDoi4
  FROM MatHang;
END //

CREATE OR REPLACE PROCEDURE usp_SelectMatHangsDynamic(IN p_WhereCondition VARCHAR(4000), IN p_OrderByExpression VARCHAR(250))
BEGIN
  SET @sql = CONCAT('SELECT MaMH, Code, TenMH, MaDVT, MaKho, MaNhomMH, TyLeQuyDoi, DatTa, Size, CanNang, ',
    'MauSac, KieuMau, MaNhaSX, VAT, Tax, MaMHCha, MaNguoiTao, NgayTao, MaNguoiSua, NgaySua, ',
    'IsDeleted, IsMetaMatHang, MaDVT2, TyLeQuyDoi2, MaDVT3, TyLeQuyDoi3, MaDVT4, TyLeQuyDoi4 ',
    'FROM MatHang WHERE ',
    p_WhereCondition, IF(IFNULL(p_OrderByExpression, '') = '', '', CONCAT(' ORDER BY ', p_OrderByExpression)));
  PREPARE stmt FROM @sql;
  EXECUTE stmt;
  DEALLOCATE PREPARE stmt;
END //

CREATE OR REPLACE PROCEDURE usp_DeleteMatHangsDynamic(IN p_WhereCondition VARCHAR(500))
BEGIN
  SET @sql = CONCAT('DELETE FROM MatHang WHERE ', p_WhereCondition);
  PREPARE stmt FROM @sql;
  EXECUTE stmt;
  DEALLOCATE PREPARE stmt;
END //

-- NhomMatHang
CREATE OR REPLACE PROCEDURE usp_InsertNhomMatHang(
  IN p_Code VARCHAR(50), IN p_TenNhomMH VARCHAR(50), IN p_MaNhomMHCha INT, IN p_MaNguoiTao INT,
  OUT p_NgayTao DATETIME, IN p_MaNguoiSua INT, OUT p_NgaySua DATETIME, OUT p_MaNhomMH INT)
BEGIN
  SET p_NgayTao = NOW(), p_NgaySua = NOW();
  INSERT INTO NhomMatHang (Code, TenNhomMH, MaNhomMHCha, MaNguoiTao, NgayTao, MaNguoiSua, NgaySua)
  VALUES (p_Code, p_TenNhomMH, p_MaNhomMHCha, p_MaNguoiTao, p_NgayTao, p_MaNguoiSua, p_NgaySua);
  SET p_MaNhomMH = LAST_INSERT_ID();
END //

CREATE OR REPLACE PROCEDURE usp_UpdateNhomMatHang(
  IN p_MaNhomMH INT, IN p_Code VARCHAR(50), IN p_TenNhomMH VARCHAR(50), IN p_MaNhomMHCha INT,
  IN p_MaNguoiTao INT, IN p_MaNguoiSua INT, OUT p_NgaySua DATETIME)
BEGIN
  SET p_NgaySua = NOW();
  UPDATE NhomMatHang SET Code = p_Code, TenNhomMH = p_TenNhomMH, MaNhomMHCha = p_MaNhomMHCha,
    MaNguoiTao = p_MaNguoiTao, MaNguoiSua = p_MaNguoiSua, NgaySua = p_NgaySua
  WHERE MaNhomMH = p_MaNhomMH;
END //

CREATE OR REPLACE PROCEDURE usp_DeleteNhomMatHang(IN p_MaNhomMH INT)
BEGIN
  DELETE FROM NhomMatHang WHERE MaNhomMH = p_MaNhomMH;
END //

CREATE OR REPLACE PROCEDURE usp_SelectNhomMatHang(IN p_MaNhomMH INT)
BEGIN
  SELECT MaNhomMH, Code, TenNhomMH, MaNhomMHCha, MaNguoiTao, NgayTao, MaNguoiSua, NgaySua
  FROM NhomMatHang WHERE MaNhomMH = p_MaNhomMH;
END //

CREATE OR REPLACE PROCEDURE usp_SelectNhomMatHangsAll()
BEGIN
  SELECT MaNhomMH, Code, TenNhomMH, MaNhomMHCha, MaNguoiTao, NgayTao, MaNguoiSua, NgaySua
  FROM NhomMatHang;
END //

CREATE OR REPLACE PROCEDURE usp_SelectNhomMatHangsDynamic(IN p_WhereCondition VARCHAR(500), IN p_OrderByExpression VARCHAR(250))
BEGIN
  SET @sql = CONCAT('SELECT MaNhomMH, Code, TenNhomMH, MaNhomMHCha, MaNguoiTao, NgayTao, MaNguoiSua, NgaySua ',
    'FROM NhomMatHang WHERE ',
    p_WhereCondition, IF(IFNULL(p_OrderByExpression, '') = '', '', CONCAT(' ORDER BY ', p_OrderByExpression)));
  PREPARE stmt FROM @sql;
  EXECUTE stmt;
  DEALLOCATE PREPARE stmt;
END //

CREATE OR REPLACE PROCEDURE usp_DeleteNhomMatHangsDynamic(IN p_WhereCondition VARCHAR(500))
BEGIN
  SET @sql = CONCAT('DELETE FROM NhomMatHang WHERE ', p_WhereCondition);
  PREPARE stmt FROM @sql;
  EXECUTE stmt;
  DEALLOCATE PREPARE stmt;
END //

-- DonViTinh
CREATE OR REPLACE PROCEDURE usp_InsertDonViTinh(
  IN p_TenDVT VARCHAR(50), IN p_MaNguoiTao INT, OUT p_NgayTao DATETIME, IN p_MaNguoiSua INT,
  OUT p_NgaySua DATETIME, OUT p_MaDVT INT)
BEGIN
  SET p_NgayTao = NOW(), p_NgaySua = NOW();
  INSERT INTO DonViTinh (TenDVT, MaNguoiTao, NgayTao, MaNguoiSua, NgaySua)
  VALUES (p_TenDVT, p_MaNguoiTao, p_NgayTao, p_MaNguoiSua, p_NgaySua);
  SET p_MaDVT = LAST_INSERT_ID();
END //

CREATE OR REPLACE PROCEDURE usp_UpdateDonViTinh(
  IN p_MaDVT INT, IN p_TenDVT VARCHAR(50), IN p_MaNguoiTao INT, IN p_MaNguoiSua INT,
  OUT p_NgaySua DATETIME)
BEGIN
  SET p_NgaySua = NOW();
  UPDATE DonViTinh SET TenDVT = p_TenDVT, MaNguoiTao = p_MaNguoiTao, MaNguoiSua = p_MaNguoiSua,
    NgaySua = p_NgaySua
  WHERE MaDVT = p_MaDVT;
END //

CREATE OR REPLACE PROCEDURE usp_DeleteDonViTinh(IN p_MaDVT INT)
BEGIN
  DELETE FROM DonViTinh WHERE MaDVT = p_MaDVT;
END //

CREATE OR REPLACE PROCEDURE usp_SelectDonViTinh(IN p_MaDVT INT)
BEGIN
  SELECT MaDVT, TenDVT, MaNguoiTao, NgayTao, MaNguoiSua, NgaySua
  FROM DonViTinh WHERE MaDVT = p_MaDVT;
END //

CREATE OR REPLACE PROCEDURE usp_SelectDonViTinhsAll()
BEGIN
  SELECT MaDVT, TenDVT, MaNguoiTao, NgayTao, MaNguoiSua, NgaySua
  FROM DonViTinh;
END //

CREATE OR REPLACE PROCEDURE usp_SelectDonViTinhsDynamic(IN p_WhereCondition VARCHAR(500), IN p_OrderByExpression VARCHAR(250))
BEGIN
  SET @sql = CONCAT('SELECT MaDVT, TenDVT, MaNguoiTao, NgayTao, MaNguoiSua, NgaySua FROM DonViTinh WHERE ',
    p_WhereCondition, IF(IFNULL(p_OrderByExpression, '') = '', '', CONCAT(' ORDER BY ', p_OrderByExpression)));
  PREPARE stmt FROM @sql;
  EXECUTE stmt;
  DEALLOCATE PREPARE stmt;
END //

CREATE OR REPLACE PROCEDURE usp_DeleteDonViTinhsDynamic(IN p_WhereCondition VARCHAR(500))
BEGIN
  SET @sql = CONCAT('DELETE FROM DonViTinh WHERE ', p_WhereCondition);
  PREPARE stmt FROM @sql;
  EXECUTE stmt;
  DEALLOCATE PREPARE stmt;
END //

-- QuyDoiDVT
CREATE OR REPLACE PROCEDURE usp_InsertQuyDoiDVT(
  IN p_MaDVT1 INT, IN p_MaDVT2 INT, IN p_TyLeQuyDoi DOUBLE, IN p_MaNguoiTao INT,
  OUT p_NgayTao DATETIME, IN p_MaNguoiSua INT, OUT p_NgaySua DATETIME, OUT p_MaQuyDoi BIGINT)
BEGIN
  SET p_NgayTao = NOW(), p_NgaySua = NOW();
  INSERT INTO QuyDoiDVT (MaDVT1, MaDVT2, TyLeQuyDoi, MaNguoiTao, NgayTao, MaNguoiSua, NgaySua)
  VALUES (p_MaDVT1, p_MaDVT2, p_TyLeQuyDoi, p_MaNguoiTao, p_NgayTao, p_MaNguoiSua, p_NgaySua);
  SET p_MaQuyDoi = LAST_INSERT_ID();
END //

CREATE OR REPLACE PROCEDURE usp_UpdateQuyDoiDVT(
  IN p_MaQuyDoi BIGINT, IN p_MaDVT1 INT, IN p_MaDVT2 INT, IN p_TyLeQuyDoi DOUBLE,
  IN p_MaNguoiTao INT, IN p_MaNguoiSua INT, OUT p_NgaySua DATETIME)
BEGIN
  SET p_NgaySua = NOW();
  UPDATE QuyDoiDVT SET MaDVT1 = p_MaDVT1, MaDVT2 = p_MaDVT2, TyLeQuyDoi = p_TyLeQuyDoi,
    MaNguoiTao = p_MaNguoiTao, MaNguoiSua = p_MaNguoiSua, NgaySua = p_NgaySua
  WHERE MaQuyDoi = p_MaQuyDoi;
END //

CREATE OR REPLACE PROCEDURE usp_DeleteQuyDoiDVT(IN p_MaQuyDoi BIGINT)
BEGIN
  DELETE FROM QuyDoiDVT WHERE MaQuyDoi = p_MaQuyDoi;
END //

CREATE OR REPLACE PROCEDURE usp_SelectQuyDoiDVT(IN p_MaQuyDoi BIGINT)
BEGIN
  SELECT MaQuyDoi, MaDVT1, MaDVT2, TyLeQuyDoi, MaNguoiTao, NgayTao, MaNguoiSua, NgaySua
  FROM QuyDoiDVT WHERE MaQuyDoi = p_MaQuyDoi;
END //

CREATE OR REPLACE PROCEDURE usp_SelectQuyDoiDVTsAll()
BEGIN
  SELECT MaQuyDoi, MaDVT1, MaDVT2, TyLeQuyDoi, MaNguoiTao, NgayTao, MaNguoiSua, NgaySua
  FROM QuyDoiDVT;
END //

CREATE OR REPLACE PROCEDURE usp_SelectQuyDoiDVTsDynamic(IN p_WhereCondition VARCHAR(500), IN p_OrderByExpression VARCHAR(250))
BEGIN
  SET @sql = CONCAT('SELECT MaQuyDoi, MaDVT1, MaDVT2, TyLeQuyDoi, MaNguoiTao, NgayTao, MaNguoiSua, NgaySua ',
    'FROM QuyDoiDVT WHERE ',
    p_WhereCondition, IF(IFNULL(p_OrderByExpression, '') = '', '', CONCAT(' ORDER BY ', p_OrderByExpression)));
  PREPARE stmt FROM @sql;
  EXECUTE stmt;
  DEALLOCATE PREPARE stmt;
END //

CREATE OR REPLACE PROCEDURE usp_DeleteQuyDoiDVTsDynamic(IN p_WhereCondition VARCHAR(500))
BEGIN
  SET @sql = CONCAT('DELETE FROM QuyDoiDVT WHERE ', p_WhereCondition);
  PREPARE stmt FROM @sql;
  EXECUTE stmt;
  DEALLOCATE PREPARE stmt;
END //

-- NhaSanXuat
CREATE OR REPLACE PROCEDURE usp_InsertNhaSanXuat(
  IN p_TenSX VARCHAR(200), IN p_QuocTich VARCHAR(50), IN p_MaNguoiTao INT, OUT p_NgayTao DATETIME,
  IN p_MaNguoiSua INT, OUT p_NgaySua DATETIME, OUT p_MaNhaSX BIGINT)
BEGIN
  SET p_NgayTao = NOW(), p_NgaySua = NOW();
  INSERT INTO NhaSanXuat (TenSX, QuocTich, MaNguoiTao, NgayTao, MaNguoiSua, NgaySua)
  VALUES (p_TenSX, p_QuocTich, p_MaNguoiTao, p_NgayTao, p_MaNguoiSua, p_NgaySua);
  SET p_MaNhaSX = LAST_INSERT_ID();
END //

CREATE OR REPLACE PROCEDURE usp_UpdateNhaSanXuat(
  IN p_MaNhaSX BIGINT, IN p_TenSX VARCHAR(200), IN p_QuocTich VARCHAR(50), IN p_MaNguoiTao INT,
  IN p_MaNguoiSua INT, OUT p_NgaySua DATETIME)
BEGIN
  SET p_NgaySua = NOW();
  UPDATE NhaSanXuat SET TenSX = p_TenSX, QuocTich = p_QuocTich, MaNguoiTao = p_MaNguoiTao,
    MaNguoiSua = p_MaNguoiSua, NgaySua = p_NgaySua
  WHERE MaNhaSX = p_MaNhaSX;
END //

CREATE OR REPLACE PROCEDURE usp_DeleteNhaSanXuat(IN p_MaNhaSX BIGINT)
BEGIN
  DELETE FROM NhaSanXuat WHERE MaNhaSX = p_MaNhaSX;
END //

CREATE OR REPLACE PROCEDURE usp_SelectNhaSanXuat(IN p_MaNhaSX BIGINT)
BEGIN
  SELECT MaNhaSX, TenSX, QuocTich, MaNguoiTao, NgayTao, MaNguoiSua, NgaySua
  FROM NhaSanXuat WHERE MaNhaSX = p_MaNhaSX;
END //

CREATE OR REPLACE PROCEDURE usp_SelectNhaSanXuatsAll()
BEGIN
  SELECT MaNhaSX, TenSX, QuocTich, MaNguoiTao, NgayTao, MaNguoiSua, NgaySua
  FROM NhaSanXuat;
END //

CREATE OR REPLACE PROCEDURE usp_SelectNhaSanXuatsDynamic(IN p_WhereCondition VARCHAR(500), IN p_OrderByExpression VARCHAR(250))
BEGIN
  SET @sql = CONCAT('SELECT MaNhaSX, TenSX, QuocTich, MaNguoiTao, NgayTao, MaNguoiSua, NgaySua ',
    'FROM NhaSanXuat WHERE ',
    p_WhereCondition, IF(IFNULL(p_OrderByExpression, '') = '', '', CONCAT(' ORDER BY ', p_OrderByExpression)));
  PREPARE stmt FROM @sql;
  EXECUTE stmt;
  DEALLOCATE PREPARE stmt;
END //

CREATE OR REPLACE PROCEDURE usp_DeleteNhaSanXuatsDynamic(IN p_WhereCondition VARCHAR(500))
BEGIN
  SET @sql = CONCAT('DELETE FROM NhaSanXuat WHERE ', p_WhereCondition);
  PREPARE stmt FROM @sql;
  EXECUTE stmt;
  DEALLOCATE PREPARE stmt;
END //

-- NhaCungCap
CREATE OR REPLACE PROCEDURE usp_InsertNhaCungCap(
  IN p_TenNCC VARCHAR(50), IN p_MaNguoiTao INT, OUT p_NgayTao DATETIME, IN p_MaNguoiSua INT,
  OUT p_NgaySua DATETIME, OUT p_MaNCC INT)
BEGIN
  SET p_NgayTao = NOW(), p_NgaySua = NOW();
  INSERT INTO NhaCungCap (TenNCC, MaNguoiTao, NgayTao, MaNguoiSua, NgaySua)
  VALUES (p_TenNCC, p_MaNguoiTao, p_NgayTao, p_MaNguoiSua, p_NgaySua);
  SET p_MaNCC = LAST_INSERT_ID();
END //

CREATE OR REPLACE PROCEDURE usp_UpdateNhaCungCap(
  IN p_MaNCC INT, IN p_TenNCC VARCHAR(50), IN p_MaNguoiTao INT, IN p_MaNguoiSua INT,
  OUT p_NgaySua DATETIME)
BEGIN
  SET p_NgaySua = NOW();
  UPDATE NhaCungCap SET TenNCC = p_TenNCC, MaNguoiTao = p_MaNguoiTao, MaNguoiSua = p_MaNguoiSua,
    NgaySua = p_NgaySua
  WHERE MaNCC = p_MaNCC;
END //

CREATE OR REPLACE PROCEDURE usp_DeleteNhaCungCap(IN p_MaNCC INT)
BEGIN
  DELETE FROM NhaCungCap WHERE MaNCC = p_MaNCC;
END //

CREATE OR REPLACE PROCEDURE usp_SelectNhaCungCap(IN p_MaNCC INT)
BEGIN
  SELECT MaNCC, TenNCC, MaNguoiTao, NgayTao, MaNguoiSua, NgaySua
  FROM NhaCungCap WHERE MaNCC = p_MaNCC;
END //

CREATE OR REPLACE PROCEDURE usp_SelectNhaCungCapsAll()
BEGIN
  SELECT MaNCC, TenNCC, MaNguoiTao, NgayTao, MaNguoiSua, NgaySua
  FROM NhaCungCap;
END //

CREATE OR REPLACE PROCEDURE usp_SelectNhaCungCapsDynamic(IN p_WhereCondition VARCHAR(500), IN p_OrderByExpression VARCHAR(250))
BEGIN
  SET @sql = CONCAT('SELECT MaNCC, TenNCC, MaNguoiTao, NgayTao, MaNguoiSua, NgaySua FROM NhaCungCap WHERE ',
    p_WhereCondition, IF(IFNULL(p_OrderByExpression, '') = '', '', CONCAT(' ORDER BY ', p_OrderByExpression)));
  PREPARE stmt FROM @sql;
  EXECUTE stmt;
  DEALLOCATE PREPARE stmt;
END //

CREATE OR REPLACE PROCEDURE usp_DeleteNhaCungCapsDynamic(IN p_WhereCondition VARCHAR(500))
BEGIN
  SET @sql = CONCAT('DELETE FROM NhaCungCap WHERE ', p_WhereCondition);
  PREPARE stmt FROM @sql;
  EXECUTE stmt;
  DEALLOCATE PREPARE stmt;
END //

-- Gia
CREATE OR REPLACE PROCEDURE usp_InsertGia(
  IN p_TenGia VARCHAR(50), IN p_MaNguoiTao INT, OUT p_NgayTao DATETIME, IN p_MaNguoiSua INT,
  OUT p_NgaySua DATETIME, OUT p_MaGia INT)
BEGIN
  SET p_NgayTao = NOW(), p_NgaySua = NOW();
  INSERT INTO Gia (TenGia, MaNguoiTao, NgayTao, MaNguoiSua, NgaySua)
  VALUES (p_TenGia, p_MaNguoiTao, p_NgayTao, p_MaNguoiSua, p_NgaySua);
  SET p_MaGia = LAST_INSERT_ID();
END //

CREATE OR REPLACE PROCEDURE usp_UpdateGia(
  IN p_MaGia INT, IN p_TenGia VARCHAR(50), IN p_MaNguoiTao INT, IN p_MaNguoiSua INT,
  OUT p_NgaySua DATETIME)
BEGIN
  SET p_NgaySua = NOW();
  UPDATE Gia SET TenGia = p_TenGia, MaNguoiTao = p_MaNguoiTao, MaNguoiSua = p_MaNguoiSua,
    NgaySua = p_NgaySua
  WHERE MaGia = p_MaGia;
END //

CREATE OR REPLACE PROCEDURE usp_DeleteGia(IN p_MaGia INT)
BEGIN
  DELETE FROM Gia WHERE MaGia = p_MaGia;
END //

CREATE OR REPLACE PROCEDURE usp_SelectGia(IN p_MaGia INT)
BEGIN
  SELECT MaGia, TenGia, MaNguoiTao, NgayTao, MaNguoiSua, NgaySua
  FROM Gia WHERE MaGia = p_MaGia;
END //

CREATE OR REPLACE PROCEDURE usp_SelectGiasAll()
BEGIN
  SELECT MaGia, TenGia, MaNguoiTao, NgayTao, MaNguoiSua, NgaySua
  FROM Gia;
END //

CREATE OR REPLACE PROCEDURE usp_SelectGiasDynamic(IN p_WhereCondition VARCHAR(500), IN p_OrderByExpression VARCHAR(250))
BEGIN
  SET @sql = CONCAT('SELECT MaGia, TenGia, MaNguoiTao, NgayTao, MaNguoiSua, NgaySua FROM Gia WHERE ',
    IF(IFNULL(p_WhereCondition, '') = '', '1=1', p_WhereCondition), IF(IFNULL(p_OrderByExpression, '') = '', '', CONCAT(' ORDER BY ', p_OrderByExpression)));
  PREPARE stmt FROM @sql;
  EXECUTE stmt;
  DEALLOCATE PREPARE stmt;
END //

CREATE OR REPLACE PROCEDURE usp_DeleteGiasDynamic(IN p_WhereCondition VARCHAR(500))
BEGIN
  SET @sql = CONCAT('DELETE FROM Gia WHERE ', p_WhereCondition);
  PREPARE stmt FROM @sql;
  EXECUTE stmt;
  DEALLOCATE PREPARE stmt;
END //

-- MatHang_Gia
CREATE OR REPLACE PROCEDURE usp_InsertMatHang_Gia(
  IN p_MaMH BIGINT, IN p_MaGia INT, IN p_MaTienTe INT, IN p_Gia DOUBLE, IN p_GiaQuyDoi DOUBLE,
  IN p_MaNguoiTao INT, OUT p_NgayTao DATETIME, IN p_MaNguoiSua INT, OUT p_NgaySua DATETIME,
  IN p_GiaQuyDoi2 DOUBLE, IN p_GiaQuyDoi3 DOUBLE, IN p_GiaQuyDoi4 DOUBLE, OUT p_MaMHGia BIGINT)
BEGIN
  SET p_NgayTao = NOW(), p_NgaySua = NOW();
  INSERT INTO MatHang_Gia (MaMH, MaGia, MaTienTe, Gia, GiaQuyDoi, MaNguoiTao, NgayTao, MaNguoiSua,
    NgaySua, GiaQuyDoi2, GiaQuyDoi3, GiaQuyDoi4)
  VALUES (p_MaMH, p_MaGia, p_MaTienTe, p_Gia, p_GiaQuyDoi, p_MaNguoiTao, p_NgayTao, p_MaNguoiSua,
    p_NgaySua, p_GiaQuyDoi2, p_GiaQuyDoi3, p_GiaQuyDoi4);
  SET p_MaMHGia = LAST_INSERT_ID();
END //

CREATE OR REPLACE PROCEDURE usp_UpdateMatHang_Gia(
  IN p_MaMHGia BIGINT, IN p_MaMH BIGINT, IN p_MaGia INT, IN p_MaTienTe INT, IN p_Gia DOUBLE,
  IN p_GiaQuyDoi DOUBLE, IN p_MaNguoiTao INT, IN p_MaNguoiSua INT, OUT p_NgaySua DATETIME,
  IN p_GiaQuyDoi2 DOUBLE, IN p_GiaQuyDoi3 DOUBLE, IN p_GiaQuyDoi4 DOUBLE)
BEGIN
  SET p_NgaySua = NOW();
  UPDATE MatHang_Gia SET MaMH = p_MaMH, MaGia = p_MaGia, MaTienTe = p_MaTienTe, Gia = p_Gia,
    GiaQuyDoi = p_GiaQuyDoi, MaNguoiTao = p_MaNguoiTao, MaNguoiSua = p_MaNguoiSua,
    NgaySua = p_NgaySua, GiaQuyDoi2 = p_GiaQuyDoi2, GiaQuyDoi3 = p_GiaQuyDoi3,
    GiaQuyDoi4 = p_GiaQuyDoi4
  WHERE MaMHGia = p_MaMHGia;
END //

CREATE OR REPLACE PROCEDURE usp_DeleteMatHang_Gia(IN p_MaMHGia BIGINT)
BEGIN
  DELETE FROM MatHang_Gia WHERE MaMHGia = p_MaMHGia;
END //

CREATE OR REPLACE PROCEDURE usp_SelectMatHang_Gia(IN p_MaMHGia BIGINT)
BEGIN
  SELECT MaMHGia, MaMH, MaGia, MaTienTe, Gia, GiaQuyDoi, MaNguoiTao, NgayTao, MaNguoiSua, NgaySua,
    GiaQuyDoi2, GiaQuyDoi3, GiaQuyDoi4
  FROM MatHang_Gia WHERE MaMHGia = p_MaMHGia;
END //

CREATE OR REPLACE PROCEDURE usp_SelectMatHang_GiasAll()
BEGIN
  SELECT MaMHGia, MaMH, MaGia, MaTienTe, Gia, GiaQuyDoi, MaNguoiTao, NgayTao, MaNguoiSua, NgaySua,
    GiaQuyDoi2, GiaQuyDoi3, GiaQuyDoi4
  FROM MatHang_Gia;
END //

CREATE OR REPLACE PROCEDURE usp_SelectMatHang_GiasDynamic(IN p_WhereCondition VARCHAR(500), IN p_OrderByExpression VARCHAR(250))
BEGIN
  SET @sql = CONCAT('SELECT MaMHGia, MaMH, MaGia, MaTienTe, Gia, GiaQuyDoi, MaNguoiTao, NgayTao, MaNguoiSua, ',
    'NgaySua, GiaQuyDoi2, GiaQuyDoi3, GiaQuyDoi4 FROM MatHang_Gia WHERE ',
    p_WhereCondition, IF(IFNULL(p_OrderByExpression, '') = '', '', CONCAT(' ORDER BY ', p_OrderByExpression)));
  PREPARE stmt FROM @sql;
  EXECUTE stmt;
  DEALLOCATE PREPARE stmt;
END //

CREATE OR REPLACE PROCEDURE usp_DeleteMatHang_GiasDynamic(IN p_WhereCondition VARCHAR(500))
BEGIN
  SET @sql = CONCAT('DELETE FROM MatHang_Gia WHERE ', p_WhereCondition);
  PREPARE stmt FROM @sql;
  EXECUTE stmt;
  DEALLOCATE PREPARE stmt;
END //

-- MatHang_GiaBK
CREATE OR REPLACE PROCEDURE usp_InsertMatHang_GiaBK(
  IN p_MaMH BIGINT, IN p_MaGia INT, IN p_MaTienTe INT, IN p_Gia DOUBLE, IN p_GiaQuyDoi DOUBLE,
  IN p_MaNguoiTao INT, OUT p_NgayTao DATETIME, IN p_MaNguoiSua INT, OUT p_NgaySua DATETIME,
  IN p_GiaQuyDoi2 DOUBLE, IN p_GiaQuyDoi3 DOUBLE, IN p_GiaQuyDoi4 DOUBLE, IN p_Nam INT,
  OUT p_MaMHGiaBK BIGINT)
BEGIN
  SET p_NgayTao = NOW(), p_NgaySua = NOW();
  INSERT INTO MatHang_GiaBK (MaMH, MaGia, MaTienTe, Gia, GiaQuyDoi, MaNguoiTao, NgayTao,
    MaNguoiSua, NgaySua, GiaQuyDoi2, GiaQuyDoi3, GiaQuyDoi4, Nam)
  VALUES (p_MaMH, p_MaGia, p_MaTienTe, p_Gia, p_GiaQuyDoi, p_MaNguoiTao, p_NgayTao, p_MaNguoiSua,
    p_NgaySua, p_GiaQuyDoi2, p_GiaQuyDoi3, p_GiaQuyDoi4, p_Nam);
  SET p_MaMHGiaBK = LAST_INSERT_ID();
END //

CREATE OR REPLACE PROCEDURE usp_UpdateMatHang_GiaBK(
  IN p_MaMHGiaBK BIGINT, IN p_MaMH BIGINT, IN p_MaGia INT, IN p_MaTienTe INT, IN p_Gia DOUBLE,
  IN p_GiaQuyDoi DOUBLE, IN p_MaNguoiTao INT, IN p_MaNguoiSua INT, OUT p_NgaySua DATETIME,
  IN p_GiaQuyDoi2 DOUBLE, IN p_GiaQuyDoi3 DOUBLE, IN p_GiaQuyDoi4 DOUBLE, IN p_Nam INT)
BEGIN
  SET p_NgaySua = NOW();
  UPDATE MatHang_GiaBK SET MaMH = p_MaMH, MaGia = p_MaGia, MaTienTe = p_MaTienTe, Gia = p_Gia,
    GiaQuyDoi = p_GiaQuyDoi, MaNguoiTao = p_MaNguoiTao, MaNguoiSua = p_MaNguoiSua,
    NgaySua = p_NgaySua, GiaQuyDoi2 = p_GiaQuyDoi2, GiaQuyDoi3 = p_GiaQuyDoi3,
    GiaQuyDoi4 = p_GiaQuyDoi4, Nam = p_Nam
  WHERE MaMHGiaBK = p_MaMHGiaBK;
END //

CREATE OR REPLACE PROCEDURE usp_DeleteMatHang_GiaBK(IN p_MaMHGiaBK BIGINT)
BEGIN
  DELETE FROM MatHang_GiaBK WHERE MaMHGiaBK = p_MaMHGiaBK;
END //

CREATE OR REPLACE PROCEDURE usp_SelectMatHang_GiaBK(IN p_MaMHGiaBK BIGINT)
BEGIN
  SELECT MaMHGiaBK, MaMH, MaGia, MaTienTe, Gia, GiaQuyDoi, MaNguoiTao, NgayTao, MaNguoiSua,
    NgaySua, GiaQuyDoi2, GiaQuyDoi3, GiaQuyDoi4, Nam
  FROM MatHang_GiaBK WHERE MaMHGiaBK = p_MaMHGiaBK;
END //

CREATE OR REPLACE PROCEDURE usp_SelectMatHang_GiaBKsAll()
BEGIN
  SELECT MaMHGiaBK, MaMH, MaGia, MaTienTe, Gia, GiaQuyDoi, MaNguoiTao, NgayTao, MaNguoiSua,
    NgaySua, GiaQuyDoi2, GiaQuyDoi3, GiaQuyDoi4, Nam
  FROM MatHang_GiaBK;
END //

CREATE OR REPLACE PROCEDURE usp_SelectMatHang_GiaBKsDynamic(IN p_WhereCondition VARCHAR(500), IN p_OrderByExpression VARCHAR(250))
BEGIN
  SET @sql = CONCAT('SELECT MaMHGiaBK, MaMH, MaGia, MaTienTe, Gia, GiaQuyDoi, MaNguoiTao, NgayTao, MaNguoiSua, ',
    'NgaySua, GiaQuyDoi2, GiaQuyDoi3, GiaQuyDoi4, Nam FROM MatHang_GiaBK WHERE ',
    p_WhereCondition, IF(IFNULL(p_OrderByExpression, '') = '', '', CONCAT(' ORDER BY ', p_OrderByExpression)));
  PREPARE stmt FROM @sql;
  EXECUTE stmt;
  DEALLOCATE PREPARE stmt;
END //

CREATE OR REPLACE PROCEDURE usp_DeleteMatHang_GiaBKsDynamic(IN p_WhereCondition VARCHAR(500))
BEGIN
  SET @sql = CONCAT('DELETE FROM MatHang_GiaBK WHERE ', p_WhereCondition);
  PREPARE stmt FROM @sql;
  EXECUTE stmt;
  DEALLOCATE PREPARE stmt;
END //

-- KhuyenMai
CREATE OR REPLACE PROCEDURE usp_InsertKhuyenMai(
  IN p_TenKM VARCHAR(200), IN p_MaMH BIGINT, IN p_MaMHKM BIGINT, IN p_SoLuong INT,
  IN p_TuNgay DATETIME, IN p_DenNgay DATETIME, IN p_ChuThich VARCHAR(4000), IN p_MaNguoiTao INT,
  OUT p_NgayTao DATETIME, IN p_MaNguoiSua INT, OUT p_NgaySua DATETIME, OUT p_MaKM BIGINT)
BEGIN
  SET p_NgayTao = NOW(), p_NgaySua = NOW();
  INSERT INTO KhuyenMai (TenKM, MaMH, MaMHKM, SoLuong, TuNgay, DenNgay, ChuThich, MaNguoiTao,
    NgayTao, MaNguoiSua, NgaySua)
  VALUES (p_TenKM, p_MaMH, p_MaMHKM, p_SoLuong, p_TuNgay, p_DenNgay, p_ChuThich, p_MaNguoiTao,
    p_NgayTao, p_MaNguoiSua, p_NgaySua);
  SET p_MaKM = LAST_INSERT_ID();
END //

CREATE OR REPLACE PROCEDURE usp_UpdateKhuyenMai(
  IN p_MaKM BIGINT, IN p_TenKM VARCHAR(200), IN p_MaMH BIGINT, IN p_MaMHKM BIGINT,
  IN p_SoLuong INT, IN p_TuNgay DATETIME, IN p_DenNgay DATETIME, IN p_ChuThich VARCHAR(4000),
  IN p_MaNguoiTao INT, IN p_MaNguoiSua INT, OUT p_NgaySua DATETIME)
BEGIN
  SET p_NgaySua = NOW();
  UPDATE KhuyenMai SET TenKM = p_TenKM, MaMH = p_MaMH, MaMHKM = p_MaMHKM, SoLuong = p_SoLuong,
    TuNgay = p_TuNgay, DenNgay = p_DenNgay, ChuThich = p_ChuThich, MaNguoiTao = p_MaNguoiTao,
    MaNguoiSua = p_MaNguoiSua, NgaySua = p_NgaySua
  WHERE MaKM = p_MaKM;
END //

CREATE OR REPLACE PROCEDURE usp_DeleteKhuyenMai(IN p_MaKM BIGINT)
BEGIN
  DELETE FROM KhuyenMai WHERE MaKM = p_MaKM;
END //

CREATE OR REPLACE PROCEDURE usp_SelectKhuyenMai(IN p_MaKM BIGINT)
BEGIN
  SELECT MaKM, TenKM, MaMH, MaMHKM, SoLuong, TuNgay, DenNgay, ChuThich, MaNguoiTao, NgayTao,
    MaNguoiSua, NgaySua
  FROM KhuyenMai WHERE MaKM = p_MaKM;
END //

CREATE OR REPLACE PROCEDURE usp_SelectKhuyenMaisAll()
BEGIN
  SELECT MaKM, TenKM, MaMH, MaMHKM, SoLuong, TuNgay, DenNgay, ChuThich, MaNguoiTao, NgayTao,
    MaNguoiSua, NgaySua
  FROM KhuyenMai;
END //

CREATE OR REPLACE PROCEDURE usp_SelectKhuyenMaisDynamic(IN p_WhereCondition VARCHAR(500), IN p_OrderByExpression VARCHAR(250))
BEGIN
  SET @sql = CONCAT('SELECT MaKM, TenKM, MaMH, MaMHKM, SoLuong, TuNgay, DenNgay, ChuThich, MaNguoiTao, ',
    'NgayTao, MaNguoiSua, NgaySua FROM KhuyenMai WHERE ',
    p_WhereCondition, IF(IFNULL(p_OrderByExpression, '') = '', '', CONCAT(' ORDER BY ', p_OrderByExpression)));
  PREPARE stmt FROM @sql;
  EXECUTE stmt;
  DEALLOCATE PREPARE stmt;
END //

CREATE OR REPLACE PROCEDURE usp_DeleteKhuyenMaisDynamic(IN p_WhereCondition VARCHAR(500))
BEGIN
  SET @sql = CONCAT('DELETE FROM KhuyenMai WHERE ', p_WhereCondition);
  PREPARE stmt FROM @sql;
  EXECUTE stmt;
  DEALLOCATE PREPARE stmt;
END //

-- Giá của một mặt hàng, kèm tên loại giá và tên tiền tệ (các cột của MatHang_GiaView).
CREATE OR REPLACE PROCEDURE usp_SelectMatHang_GiasByMaMH(IN p_MaMH BIGINT)
BEGIN
  SELECT MG.MaMHGia, MG.MaMH, MG.MaGia, G.TenGia, MG.MaTienTe, TT.TenTienTe, MG.Gia
  FROM MatHang_Gia MG
    LEFT JOIN Gia G ON G.MaGia = MG.MaGia
    LEFT JOIN TienTe TT ON TT.MaTienTe = MG.MaTienTe
  WHERE MG.MaMH = p_MaMH
  ORDER BY MG.MaGia, MG.MaMHGia;
END //

-- Nhóm p_MaNhomMH và mọi nhóm con cháu của nó (0: mọi nhóm), các cột của NhomMatHang.
CREATE OR REPLACE PROCEDURE usp_extend_SelectAllNhomMHCon(IN p_MaNhomMH INT)
BEGIN
  WITH RECURSIVE C AS (
    SELECT MaNhomMH FROM NhomMatHang
    WHERE MaNhomMH = p_MaNhomMH OR (IFNULL(p_MaNhomMH, 0) = 0 AND IFNULL(MaNhomMHCha, 0) = 0)
    UNION
    SELECT N.MaNhomMH FROM NhomMatHang N JOIN C ON N.MaNhomMHCha = C.MaNhomMH)
  SELECT N.MaNhomMH, N.Code, N.TenNhomMH, N.MaNhomMHCha, N.MaNguoiTao, N.NgayTao, N.MaNguoiSua,
    N.NgaySua
  FROM NhomMatHang N JOIN C ON C.MaNhomMH = N.MaNhomMH
  ORDER BY N.Code;
END //

-- Hai bảng: cây nhóm hàng từ p_MaNhomMH (như usp_extend_SelectAllNhomMHCon) với các cột
-- Cap1..Cap3 trống để GeneralDAL.SelectNhomMHMHs điền, và các mặt hàng chưa xóa của các nhóm đó.
CREATE OR REPLACE PROCEDURE usp_extend_SelectNhomMHMHs(IN p_MaNhomMH INT)
BEGIN
  DROP TEMPORARY TABLE IF EXISTS tmp_NhomMH;
  CREATE TEMPORARY TABLE tmp_NhomMH (MaNhomMH INT PRIMARY KEY);
  INSERT INTO tmp_NhomMH
  WITH RECURSIVE C AS (
    SELECT MaNhomMH FROM NhomMatHang
    WHERE MaNhomMH = p_MaNhomMH OR (IFNULL(p_MaNhomMH, 0) = 0 AND IFNULL(MaNhomMHCha, 0) = 0)
    UNION
    SELECT N.MaNhomMH FROM NhomMatHang N JOIN C ON N.MaNhomMHCha = C.MaNhomMH)
  SELECT MaNhomMH FROM C;

  SELECT N.MaNhomMH, N.Code, N.TenNhomMH, N.MaNhomMHCha, CAST(NULL AS CHAR(200)) AS Cap1,
    CAST(NULL AS CHAR(200)) AS Cap2, CAST(NULL AS CHAR(200)) AS Cap3
  FROM NhomMatHang N JOIN tmp_NhomMH T ON T.MaNhomMH = N.MaNhomMH
  ORDER BY N.Code;

  SELECT M.MaMH, M.Code, M.TenMH, M.MaNhomMH, M.MaDVT, D.TenDVT, CAST(NULL AS CHAR(200)) AS Cap1,
    CAST(NULL AS CHAR(200)) AS Cap2, CAST(NULL AS CHAR(200)) AS Cap3
  FROM MatHang M JOIN tmp_NhomMH T ON T.MaNhomMH = M.MaNhomMH
    LEFT JOIN DonViTinh D ON D.MaDVT = M.MaDVT
  WHERE IFNULL(M.IsDeleted, 0) = 0
  ORDER BY M.Code;

  DROP TEMPORARY TABLE tmp_NhomMH;
END //

-- Tỷ lệ quy đổi từ đơn vị p_MaDVT1 sang p_MaDVT2 (bản ghi QuyDoiDVT mới nhất); luôn một dòng,
-- TyLeQuyDoi NULL khi không có quy đổi (GeneralDAL.SelectTyLeQuyDoi trả -1).
CREATE OR REPLACE PROCEDURE usp_Ex_GetTyLeQuyDoi(IN p_MaDVT1 INT, IN p_MaDVT2 INT)
BEGIN
  SELECT (SELECT TyLeQuyDoi FROM QuyDoiDVT WHERE MaDVT1 = p_MaDVT1 AND MaDVT2 = p_MaDVT2
          ORDER BY MaQuyDoi DESC LIMIT 1) AS TyLeQuyDoi;
END //

-- Tỷ lệ quy đổi của đơn vị p_MaDVT của mặt hàng (MaDVT..MaDVT4 với TyLeQuyDoi..TyLeQuyDoi4);
-- NULL khi đơn vị không thuộc mặt hàng.
CREATE OR REPLACE FUNCTION fun_GetTyLeQuyDoiMulti(p_MaMH BIGINT, p_MaDVT INT) RETURNS DOUBLE
READS SQL DATA
BEGIN
  RETURN (SELECT CASE p_MaDVT WHEN MaDVT THEN TyLeQuyDoi WHEN MaDVT2 THEN TyLeQuyDoi2
                   WHEN MaDVT3 THEN TyLeQuyDoi3 WHEN MaDVT4 THEN TyLeQuyDoi4 END
          FROM MatHang WHERE MaMH = p_MaMH);
END //

-- Mã mặt hàng mới với tiền tố p_Code: số lớn nhất sau tiền tố + 1, giữ độ dài phần số
-- (mặc định 3 chữ số), ví dụ SP009 -> SP010, chưa có -> SP001.
CREATE OR REPLACE FUNCTION fun_GetCodeMH(p_Code VARCHAR(50)) RETURNS VARCHAR(50)
READS SQL DATA
BEGIN
  DECLARE v_So BIGINT;
  DECLARE v_Len INT;
  SELECT IFNULL(MAX(CAST(SUBSTRING(Code, CHAR_LENGTH(p_Code) + 1) AS UNSIGNED)), 0) + 1,
         IFNULL(MAX(CHAR_LENGTH(Code)) - CHAR_LENGTH(p_Code), 3)
    INTO v_So, v_Len
  FROM MatHang
  WHERE Code LIKE CONCAT(p_Code, '%') AND SUBSTRING(Code, CHAR_LENGTH(p_Code) + 1) REGEXP '^[0-9]+$';
  RETURN CONCAT(p_Code, LPAD(v_So, GREATEST(v_Len, CHAR_LENGTH(v_So)), '0'));
END //

DELIMITER ;
