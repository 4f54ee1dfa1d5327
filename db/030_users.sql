-- Người dùng, quyền, module, khóa sổ (Lock), nhật ký (Log) và cấu hình phiếu bán hàng,
-- each with its standard procedures, plus the extend procedures GeneralDAL calls.

CREATE TABLE IF NOT EXISTS NguoiDung (
  MaND INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  TenDangNhap VARCHAR(50),
  MatMa VARCHAR(50),
  Ten VARCHAR(200),
  ChucVu VARCHAR(50),
  DienThoai VARCHAR(50),
  DiaChi VARCHAR(200),
  TP VARCHAR(50),
  NgayBatDauLam DATETIME,
  TaiKhoanNganHang VARCHAR(20),
  NganHang VARCHAR(50),
  MaNguoiTao INT,
  NgayTao DATETIME,
  MaNguoiSua INT,
  NgaySua DATETIME
);

CREATE TABLE IF NOT EXISTS Quyen (
  MaQuyen INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  TenQuyen VARCHAR(50),
  TenForm VARCHAR(50),
  TenButton VARCHAR(50),
  MaModule INT,
  MaNguoiTao INT,
  NgayTao DATETIME,
  MaNguoiSua INT,
  NgaySua DATETIME
);

-- MaND is BIGINT here: ND_QuyenDAO reads and sends it as long.
CREATE TABLE IF NOT EXISTS ND_Quyen (
  MaNDQ BIGINT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  MaND BIGINT,
  MaQuyen INT,
  MaNguoiTao INT,
  NgayTao DATETIME,
  MaNguoiSua INT,
  NgaySua DATETIME
);

CREATE TABLE IF NOT EXISTS Module (
  MaModule INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  TenModule VARCHAR(50),
  MaNguoiTao INT,
  NgayTao DATETIME,
  MaNguoiSua INT,
  NgaySua DATETIME
);

CREATE TABLE IF NOT EXISTS ModuleLock (
  MaModuleLock INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  TenModuleLock VARCHAR(200),
  MaNguoiTao INT,
  NgayTao DATETIME,
  MaNguoiSua INT,
  NgaySua DATETIME
);

CREATE TABLE IF NOT EXISTS ModuleLockQuyen (
  MaModuleLockQuyen BIGINT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  MaModuleLock INT,
  MaQuyen INT,
  MaNguoiTao INT,
  NgayTao DATETIME,
  MaNguoiSua INT,
  NgaySua DATETIME
);

-- LOCK is a reserved word in MariaDB, hence the backticks.
CREATE TABLE IF NOT EXISTS `Lock` (
  MaLock BIGINT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  TenLock VARCHAR(200),
  MaModuleLock INT,
  TuNgay DATETIME,
  DenNgay DATETIME,
  Active INT,
  MaNguoiTao INT,
  NgayTao DATETIME,
  MaNguoiSua INT,
  NgaySua DATETIME
);

CREATE TABLE IF NOT EXISTS Log (
  MaLogs BIGINT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  Ngay DATETIME,
  NguoiDung INT,
  IP VARCHAR(15),
  Action VARCHAR(200),
  DienGiai VARCHAR(4000)
);

-- MaTienTe is read only by GeneralDAL.GetNguoiDungFromKho; no save call sends it, so a new
-- row takes VND (Const.MaTienTeVND = 1).
CREATE TABLE IF NOT EXISTS ConfigPhieuBanHang (
  MaConfig BIGINT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  MaKho INT,
  MaND INT,
  Prefix VARCHAR(1),
  MaTienTe INT DEFAULT 1
);

DELIMITER //

-- ---------------------------------------------------------------- NguoiDung
CREATE OR REPLACE PROCEDURE usp_InsertNguoiDung(
  IN p_TenDangNhap VARCHAR(50), IN p_MatMa VARCHAR(50), IN p_Ten VARCHAR(200),
  IN p_ChucVu VARCHAR(50), IN p_DienThoai VARCHAR(50), IN p_DiaChi VARCHAR(200),
  IN p_TP VARCHAR(50), IN p_NgayBatDauLam DATETIME, IN p_TaiKhoanNganHang VARCHAR(20),
  IN p_NganHang VARCHAR(50), IN p_MaNguoiTao INT, OUT p_NgayTao DATETIME,
  IN p_MaNguoiSua INT, OUT p_NgaySua DATETIME, OUT p_MaND INT)
BEGIN
  SET p_NgayTao = NOW(), p_NgaySua = NOW();
  INSERT INTO NguoiDung (TenDangNhap, MatMa, Ten, ChucVu, DienThoai, DiaChi, TP, NgayBatDauLam,
    TaiKhoanNganHang, NganHang, MaNguoiTao, NgayTao, MaNguoiSua, NgaySua)
  VALUES (p_TenDangNhap, p_MatMa, p_Ten, p_ChucVu, p_DienThoai, p_DiaChi, p_TP, p_NgayBatDauLam,
    p_TaiKhoanNganHang, p_NganHang, p_MaNguoiTao, p_NgayTao, p_MaNguoiSua, p_NgaySua);
  SET p_MaND = LAST_INSERT_ID();
END //

CREATE OR REPLACE PROCEDURE usp_UpdateNguoiDung(
  IN p_MaND INT, IN p_TenDangNhap VARCHAR(50), IN p_MatMa VARCHAR(50), IN p_Ten VARCHAR(200),
  IN p_ChucVu VARCHAR(50), IN p_DienThoai VARCHAR(50), IN p_DiaChi VARCHAR(200),
  IN p_TP VARCHAR(50), IN p_NgayBatDauLam DATETIME, IN p_TaiKhoanNganHang VARCHAR(20),
  IN p_NganHang VARCHAR(50), IN p_MaNguoiTao INT, IN p_MaNguoiSua INT, OUT p_NgaySua DATETIME)
BEGIN
  SET p_NgaySua = NOW();
  UPDATE NguoiDung SET TenDangNhap = p_TenDangNhap, MatMa = p_MatMa, Ten = p_Ten,
    ChucVu = p_ChucVu, DienThoai = p_DienThoai, DiaChi = p_DiaChi, TP = p_TP,
    NgayBatDauLam = p_NgayBatDauLam, TaiKhoanNganHang = p_TaiKhoanNganHang,
    NganHang = p_NganHang, MaNguoiTao = p_MaNguoiTao, MaNguoiSua = p_MaNguoiSua,
    NgaySua = p_NgaySua
  WHERE MaND = p_MaND;
END //

CREATE OR REPLACE PROCEDURE usp_DeleteNguoiDung(IN p_MaND INT)
BEGIN
  DELETE FROM NguoiDung WHERE MaND = p_MaND;
END //

CREATE OR REPLACE PROCEDURE usp_SelectNguoiDung(IN p_MaND INT)
BEGIN
  SELECT MaND, TenDangNhap, MatMa, Ten, ChucVu, DienThoai, DiaChi, TP, NgayBatDauLam,
    TaiKhoanNganHang, NganHang, MaNguoiTao, NgayTao, MaNguoiSua, NgaySua
  FROM NguoiDung WHERE MaND = p_MaND;
END //

CREATE OR REPLACE PROCEDURE usp_SelectNguoiDungsAll()
BEGIN
  SELECT MaND, TenDangNhap, MatMa, Ten, ChucVu, DienThoai, DiaChi, TP, NgayBatDauLam,
    TaiKhoanNganHang, NganHang, MaNguoiTao, NgayTao, MaNguoiSua, NgaySua
  FROM NguoiDung;
END //

CREATE OR REPLACE PROCEDURE usp_SelectNguoiDungsDynamic(IN p_WhereCondition VARCHAR(500), IN p_OrderByExpression VARCHAR(250))
BEGIN
  SET @sql = CONCAT('SELECT MaND, TenDangNhap, MatMa, Ten, ChucVu, DienThoai, DiaChi, TP, NgayBatDauLam, ',
    'TaiKhoanNganHang, NganHang, MaNguoiTao, NgayTao, MaNguoiSua, NgaySua FROM NguoiDung WHERE ',
    p_WhereCondition, IF(IFNULL(p_OrderByExpression, '') = '', '', CONCAT(' ORDER BY ', p_OrderByExpression)));
  PREPARE stmt FROM @sql;
  EXECUTE stmt;
  DEALLOCATE PREPARE stmt;
END //

CREATE OR REPLACE PROCEDURE usp_DeleteNguoiDungsDynamic(IN p_WhereCondition VARCHAR(500))
BEGIN
  SET @sql = CONCAT('DELETE FROM NguoiDung WHERE ', p_WhereCondition);
  PREPARE stmt FROM @sql;
  EXECUTE stmt;
  DEALLOCATE PREPARE stmt;
END //

-- Các tỉnh/thành của người dùng, mỗi tỉnh một dòng (GeneralDAL.SelectAllTPNguoiDung).
CREATE OR REPLACE PROCEDURE usp_SelectAllTPNguoiDung()
BEGIN
  SELECT DISTINCT TP FROM NguoiDung WHERE IFNULL(TP, '') <> '' ORDER BY TP;
END //

-- ---------------------------------------------------------------- Quyen
CREATE OR REPLACE PROCEDURE usp_InsertQuyen(
  IN p_TenQuyen VARCHAR(50), IN p_TenForm VARCHAR(50), IN p_TenButton VARCHAR(50),
  IN p_MaModule INT, IN p_MaNguoiTao INT, OUT p_NgayTao DATETIME, IN p_MaNguoiSua INT,
  OUT p_NgaySua DATETIME, OUT p_MaQuyen INT)
BEGIN
  SET p_NgayTao = NOW(), p_NgaySua = NOW();
  INSERT INTO Quyen (TenQuyen, TenForm, TenButton, MaModule, MaNguoiTao, NgayTao, MaNguoiSua, NgaySua)
  VALUES (p_TenQuyen, p_TenForm, p_TenButton, p_MaModule, p_MaNguoiTao, p_NgayTao, p_MaNguoiSua, p_NgaySua);
  SET p_MaQuyen = LAST_INSERT_ID();
END //

CREATE OR REPLACE PROCEDURE usp_UpdateQuyen(
  IN p_MaQuyen INT, IN p_TenQuyen VARCHAR(50), IN p_TenForm VARCHAR(50), IN p_TenButton VARCHAR(50),
  IN p_MaModule INT, IN p_MaNguoiTao INT, IN p_MaNguoiSua INT, OUT p_NgaySua DATETIME)
BEGIN
  SET p_NgaySua = NOW();
  UPDATE Quyen SET TenQuyen = p_TenQuyen, TenForm = p_TenForm, TenButton = p_TenButton,
    MaModule = p_MaModule, MaNguoiTao = p_MaNguoiTao, MaNguoiSua = p_MaNguoiSua, NgaySua = p_NgaySua
  WHERE MaQuyen = p_MaQuyen;
END //

CREATE OR REPLACE PROCEDURE usp_DeleteQuyen(IN p_MaQuyen INT)
BEGIN
  DELETE FROM Quyen WHERE MaQuyen = p_MaQuyen;
END //

CREATE OR REPLACE PROCEDURE usp_SelectQuyen(IN p_MaQuyen INT)
BEGIN
  SELECT MaQuyen, TenQuyen, TenForm, TenButton, MaModule, MaNguoiTao, NgayTao, MaNguoiSua, NgaySua
  FROM Quyen WHERE MaQuyen = p_MaQuyen;
END //

CREATE OR REPLACE PROCEDURE usp_SelectQuyensAll()
BEGIN
  SELECT MaQuyen, TenQuyen, TenForm, TenButton, MaModule, MaNguoiTao, NgayTao, MaNguoiSua, NgaySua
  FROM Quyen;
END //

CREATE OR REPLACE PROCEDURE usp_SelectQuyensDynamic(IN p_WhereCondition VARCHAR(500), IN p_OrderByExpression VARCHAR(250))
BEGIN
  SET @sql = CONCAT('SELECT MaQuyen, TenQuyen, TenForm, TenButton, MaModule, MaNguoiTao, NgayTao, ',
    'MaNguoiSua, NgaySua FROM Quyen WHERE ',
    p_WhereCondition, IF(IFNULL(p_OrderByExpression, '') = '', '', CONCAT(' ORDER BY ', p_OrderByExpression)));
  PREPARE stmt FROM @sql;
  EXECUTE stmt;
  DEALLOCATE PREPARE stmt;
END //

CREATE OR REPLACE PROCEDURE usp_DeleteQuyensDynamic(IN p_WhereCondition VARCHAR(500))
BEGIN
  SET @sql = CONCAT('DELETE FROM Quyen WHERE ', p_WhereCondition);
  PREPARE stmt FROM @sql;
  EXECUTE stmt;
  DEALLOCATE PREPARE stmt;
END //

-- ---------------------------------------------------------------- ND_Quyen
CREATE OR REPLACE PROCEDURE usp_InsertND_Quyen(
  IN p_MaND BIGINT, IN p_MaQuyen INT, IN p_MaNguoiTao INT, OUT p_NgayTao DATETIME,
  IN p_MaNguoiSua INT, OUT p_NgaySua DATETIME, OUT p_MaNDQ BIGINT)
BEGIN
  SET p_NgayTao = NOW(), p_NgaySua = NOW();
  INSERT INTO ND_Quyen (MaND, MaQuyen, MaNguoiTao, NgayTao, MaNguoiSua, NgaySua)
  VALUES (p_MaND, p_MaQuyen, p_MaNguoiTao, p_NgayTao, p_MaNguoiSua, p_NgaySua);
  SET p_MaNDQ = LAST_INSERT_ID();
END //

CREATE OR REPLACE PROCEDURE usp_UpdateND_Quyen(
  IN p_MaNDQ BIGINT, IN p_MaND BIGINT, IN p_MaQuyen INT, IN p_MaNguoiTao INT,
  IN p_MaNguoiSua INT, OUT p_NgaySua DATETIME)
BEGIN
  SET p_NgaySua = NOW();
  UPDATE ND_Quyen SET MaND = p_MaND, MaQuyen = p_MaQuyen, MaNguoiTao = p_MaNguoiTao,
    MaNguoiSua = p_MaNguoiSua, NgaySua = p_NgaySua
  WHERE MaNDQ = p_MaNDQ;
END //

CREATE OR REPLACE PROCEDURE usp_DeleteND_Quyen(IN p_MaNDQ BIGINT)
BEGIN
  DELETE FROM ND_Quyen WHERE MaNDQ = p_MaNDQ;
END //

CREATE OR REPLACE PROCEDURE usp_SelectND_Quyen(IN p_MaNDQ BIGINT)
BEGIN
  SELECT MaNDQ, MaND, MaQuyen, MaNguoiTao, NgayTao, MaNguoiSua, NgaySua
  FROM ND_Quyen WHERE MaNDQ = p_MaNDQ;
END //

CREATE OR REPLACE PROCEDURE usp_SelectND_QuyensAll()
BEGIN
  SELECT MaNDQ, MaND, MaQuyen, MaNguoiTao, NgayTao, MaNguoiSua, NgaySua FROM ND_Quyen;
END //

CREATE OR REPLACE PROCEDURE usp_SelectND_QuyensDynamic(IN p_WhereCondition VARCHAR(500), IN p_OrderByExpression VARCHAR(250))
BEGIN
  SET @sql = CONCAT('SELECT MaNDQ, MaND, MaQuyen, MaNguoiTao, NgayTao, MaNguoiSua, NgaySua FROM ND_Quyen WHERE ',
    IF(IFNULL(p_WhereCondition, '') = '', '1=1', p_WhereCondition), IF(IFNULL(p_OrderByExpression, '') = '', '', CONCAT(' ORDER BY ', p_OrderByExpression)));
  PREPARE stmt FROM @sql;
  EXECUTE stmt;
  DEALLOCATE PREPARE stmt;
END //

CREATE OR REPLACE PROCEDURE usp_DeleteND_QuyensDynamic(IN p_WhereCondition VARCHAR(500))
BEGIN
  SET @sql = CONCAT('DELETE FROM ND_Quyen WHERE ', p_WhereCondition);
  PREPARE stmt FROM @sql;
  EXECUTE stmt;
  DEALLOCATE PREPARE stmt;
END //

-- ---------------------------------------------------------------- Module
CREATE OR REPLACE PROCEDURE usp_InsertModule(
  IN p_TenModule VARCHAR(50), IN p_MaNguoiTao INT, OUT p_NgayTao DATETIME,
  IN p_MaNguoiSua INT, OUT p_NgaySua DATETIME, OUT p_MaModule INT)
BEGIN
  SET p_NgayTao = NOW(), p_NgaySua = NOW();
  INSERT INTO Module (TenModule, MaNguoiTao, NgayTao, MaNguoiSua, NgaySua)
  VALUES (p_TenModule, p_MaNguoiTao, p_NgayTao, p_MaNguoiSua, p_NgaySua);
  SET p_MaModule = LAST_INSERT_ID();
END //

CREATE OR REPLACE PROCEDURE usp_UpdateModule(
  IN p_MaModule INT, IN p_TenModule VARCHAR(50), IN p_MaNguoiTao INT, IN p_MaNguoiSua INT,
  OUT p_NgaySua DATETIME)
BEGIN
  SET p_NgaySua = NOW();
  UPDATE Module SET TenModule = p_TenModule, MaNguoiTao = p_MaNguoiTao, MaNguoiSua = p_MaNguoiSua,
    NgaySua = p_NgaySua
  WHERE MaModule = p_MaModule;
END //

CREATE OR REPLACE PROCEDURE usp_DeleteModule(IN p_MaModule INT)
BEGIN
  DELETE FROM Module WHERE MaModule = p_MaModule;
END //

CREATE OR REPLACE PROCEDURE usp_SelectModule(IN p_MaModule INT)
BEGIN
  SELECT MaModule, TenModule, MaNguoiTao, NgayTao, MaNguoiSua, NgaySua FROM Module WHERE MaModule = p_MaModule;
END //

CREATE OR REPLACE PROCEDURE usp_SelectModulesAll()
BEGIN
  SELECT MaModule, TenModule, MaNguoiTao, NgayTao, MaNguoiSua, NgaySua FROM Module;
END //

CREATE OR REPLACE PROCEDURE usp_SelectModulesDynamic(IN p_WhereCondition VARCHAR(500), IN p_OrderByExpression VARCHAR(250))
BEGIN
  SET @sql = CONCAT('SELECT MaModule, TenModule, MaNguoiTao, NgayTao, MaNguoiSua, NgaySua FROM Module WHERE ',
    p_WhereCondition, IF(IFNULL(p_OrderByExpression, '') = '', '', CONCAT(' ORDER BY ', p_OrderByExpression)));
  PREPARE stmt FROM @sql;
  EXECUTE stmt;
  DEALLOCATE PREPARE stmt;
END //

CREATE OR REPLACE PROCEDURE usp_DeleteModulesDynamic(IN p_WhereCondition VARCHAR(500))
BEGIN
  SET @sql = CONCAT('DELETE FROM Module WHERE ', p_WhereCondition);
  PREPARE stmt FROM @sql;
  EXECUTE stmt;
  DEALLOCATE PREPARE stmt;
END //

-- ---------------------------------------------------------------- ModuleLock
CREATE OR REPLACE PROCEDURE usp_InsertModuleLock(
  IN p_TenModuleLock VARCHAR(200), IN p_MaNguoiTao INT, OUT p_NgayTao DATETIME,
  IN p_MaNguoiSua INT, OUT p_NgaySua DATETIME, OUT p_MaModuleLock INT)
BEGIN
  SET p_NgayTao = NOW(), p_NgaySua = NOW();
  INSERT INTO ModuleLock (TenModuleLock, MaNguoiTao, NgayTao, MaNguoiSua, NgaySua)
  VALUES (p_TenModuleLock, p_MaNguoiTao, p_NgayTao, p_MaNguoiSua, p_NgaySua);
  SET p_MaModuleLock = LAST_INSERT_ID();
END //

CREATE OR REPLACE PROCEDURE usp_UpdateModuleLock(
  IN p_MaModuleLock INT, IN p_TenModuleLock VARCHAR(200), IN p_MaNguoiTao INT, IN p_MaNguoiSua INT,
  OUT p_NgaySua DATETIME)
BEGIN
  SET p_NgaySua = NOW();
  UPDATE ModuleLock SET TenModuleLock = p_TenModuleLock, MaNguoiTao = p_MaNguoiTao,
    MaNguoiSua = p_MaNguoiSua, NgaySua = p_NgaySua
  WHERE MaModuleLock = p_MaModuleLock;
END //

CREATE OR REPLACE PROCEDURE usp_DeleteModuleLock(IN p_MaModuleLock INT)
BEGIN
  DELETE FROM ModuleLock WHERE MaModuleLock = p_MaModuleLock;
END //

CREATE OR REPLACE PROCEDURE usp_SelectModuleLock(IN p_MaModuleLock INT)
BEGIN
  SELECT MaModuleLock, TenModuleLock, MaNguoiTao, NgayTao, MaNguoiSua, NgaySua
  FROM ModuleLock WHERE MaModuleLock = p_MaModuleLock;
END //

CREATE OR REPLACE PROCEDURE usp_SelectModuleLocksAll()
BEGIN
  SELECT MaModuleLock, TenModuleLock, MaNguoiTao, NgayTao, MaNguoiSua, NgaySua FROM ModuleLock;
END //

CREATE OR REPLACE PROCEDURE usp_SelectModuleLocksDynamic(IN p_WhereCondition VARCHAR(500), IN p_OrderByExpression VARCHAR(250))
BEGIN
  SET @sql = CONCAT('SELECT MaModuleLock, TenModuleLock, MaNguoiTao, NgayTao, MaNguoiSua, NgaySua FROM ModuleLock WHERE ',
    p_WhereCondition, IF(IFNULL(p_OrderByExpression, '') = '', '', CONCAT(' ORDER BY ', p_OrderByExpression)));
  PREPARE stmt FROM @sql;
  EXECUTE stmt;
  DEALLOCATE PREPARE stmt;
END //

CREATE OR REPLACE PROCEDURE usp_DeleteModuleLocksDynamic(IN p_WhereCondition VARCHAR(500))
BEGIN
  SET @sql = CONCAT('DELETE FROM ModuleLock WHERE ', p_WhereCondition);
  PREPARE stmt FROM @sql;
  EXECUTE stmt;
  DEALLOCATE PREPARE stmt;
END //

-- ---------------------------------------------------------------- ModuleLockQuyen
CREATE OR REPLACE PROCEDURE usp_InsertModuleLockQuyen(
  IN p_MaModuleLock INT, IN p_MaQuyen INT, IN p_MaNguoiTao INT, OUT p_NgayTao DATETIME,
  IN p_MaNguoiSua INT, OUT p_NgaySua DATETIME, OUT p_MaModuleLockQuyen BIGINT)
BEGIN
  SET p_NgayTao = NOW(), p_NgaySua = NOW();
  INSERT INTO ModuleLockQuyen (MaModuleLock, MaQuyen, MaNguoiTao, NgayTao, MaNguoiSua, NgaySua)
  VALUES (p_MaModuleLock, p_MaQuyen, p_MaNguoiTao, p_NgayTao, p_MaNguoiSua, p_NgaySua);
  SET p_MaModuleLockQuyen = LAST_INSERT_ID();
END //

CREATE OR REPLACE PROCEDURE usp_UpdateModuleLockQuyen(
  IN p_MaModuleLockQuyen BIGINT, IN p_MaModuleLock INT, IN p_MaQuyen INT, IN p_MaNguoiTao INT,
  IN p_MaNguoiSua INT, OUT p_NgaySua DATETIME)
BEGIN
  SET p_NgaySua = NOW();
  UPDATE ModuleLockQuyen SET MaModuleLock = p_MaModuleLock, MaQuyen = p_MaQuyen,
    MaNguoiTao = p_MaNguoiTao, MaNguoiSua = p_MaNguoiSua, NgaySua = p_NgaySua
  WHERE MaModuleLockQuyen = p_MaModuleLockQuyen;
END //

CREATE OR REPLACE PROCEDURE usp_DeleteModuleLockQuyen(IN p_MaModuleLockQuyen BIGINT)
BEGIN
  DELETE FROM ModuleLockQuyen WHERE MaModuleLockQuyen = p_MaModuleLockQuyen;
END //

CREATE OR REPLACE PROCEDURE usp_SelectModuleLockQuyen(IN p_MaModuleLockQuyen BIGINT)
BEGIN
  SELECT MaModuleLockQuyen, MaModuleLock, MaQuyen, MaNguoiTao, NgayTao, MaNguoiSua, NgaySua
  FROM ModuleLockQuyen WHERE MaModuleLockQuyen = p_MaModuleLockQuyen;
END //

CREATE OR REPLACE PROCEDURE usp_SelectModuleLockQuyensAll()
BEGIN
  SELECT MaModuleLockQuyen, MaModuleLock, MaQuyen, MaNguoiTao, NgayTao, MaNguoiSua, NgaySua
  FROM ModuleLockQuyen;
END //

CREATE OR REPLACE PROCEDURE usp_SelectModuleLockQuyensDynamic(IN p_WhereCondition VARCHAR(500), IN p_OrderByExpression VARCHAR(250))
BEGIN
  SET @sql = CONCAT('SELECT MaModuleLockQuyen, MaModuleLock, MaQuyen, MaNguoiTao, NgayTao, MaNguoiSua, NgaySua ',
    'FROM ModuleLockQuyen WHERE ',
    p_WhereCondition, IF(IFNULL(p_OrderByExpression, '') = '', '', CONCAT(' ORDER BY ', p_OrderByExpression)));
  PREPARE stmt FROM @sql;
  EXECUTE stmt;
  DEALLOCATE PREPARE stmt;
END //

CREATE OR REPLACE PROCEDURE usp_DeleteModuleLockQuyensDynamic(IN p_WhereCondition VARCHAR(500))
BEGIN
  SET @sql = CONCAT('DELETE FROM ModuleLockQuyen WHERE ', p_WhereCondition);
  PREPARE stmt FROM @sql;
  EXECUTE stmt;
  DEALLOCATE PREPARE stmt;
END //

-- ---------------------------------------------------------------- Lock
CREATE OR REPLACE PROCEDURE usp_InsertLock(
  IN p_TenLock VARCHAR(200), IN p_MaModuleLock INT, IN p_TuNgay DATETIME, IN p_DenNgay DATETIME,
  IN p_Active INT, IN p_MaNguoiTao INT, OUT p_NgayTao DATETIME, IN p_MaNguoiSua INT,
  OUT p_NgaySua DATETIME, OUT p_MaLock BIGINT)
BEGIN
  SET p_NgayTao = NOW(), p_NgaySua = NOW();
  INSERT INTO `Lock` (TenLock, MaModuleLock, TuNgay, DenNgay, Active, MaNguoiTao, NgayTao, MaNguoiSua, NgaySua)
  VALUES (p_TenLock, p_MaModuleLock, p_TuNgay, p_DenNgay, p_Active, p_MaNguoiTao, p_NgayTao, p_MaNguoiSua, p_NgaySua);
  SET p_MaLock = LAST_INSERT_ID();
END //

CREATE OR REPLACE PROCEDURE usp_UpdateLock(
  IN p_MaLock BIGINT, IN p_TenLock VARCHAR(200), IN p_MaModuleLock INT, IN p_TuNgay DATETIME,
  IN p_DenNgay DATETIME, IN p_Active INT, IN p_MaNguoiTao INT, IN p_MaNguoiSua INT,
  OUT p_NgaySua DATETIME)
BEGIN
  SET p_NgaySua = NOW();
  UPDATE `Lock` SET TenLock = p_TenLock, MaModuleLock = p_MaModuleLock, TuNgay = p_TuNgay,
    DenNgay = p_DenNgay, Active = p_Active, MaNguoiTao = p_MaNguoiTao, MaNguoiSua = p_MaNguoiSua,
    NgaySua = p_NgaySua
  WHERE MaLock = p_MaLock;
END //

CREATE OR REPLACE PROCEDURE usp_DeleteLock(IN p_MaLock BIGINT)
BEGIN
  DELETE FROM `Lock` WHERE MaLock = p_MaLock;
END //

CREATE OR REPLACE PROCEDURE usp_SelectLock(IN p_MaLock BIGINT)
BEGIN
  SELECT MaLock, TenLock, MaModuleLock, TuNgay, DenNgay, Active, MaNguoiTao, NgayTao, MaNguoiSua, NgaySua
  FROM `Lock` WHERE MaLock = p_MaLock;
END //

CREATE OR REPLACE PROCEDURE usp_SelectLocksAll()
BEGIN
  SELECT MaLock, TenLock, MaModuleLock, TuNgay, DenNgay, Active, MaNguoiTao, NgayTao, MaNguoiSua, NgaySua
  FROM `Lock`;
END //

CREATE OR REPLACE PROCEDURE usp_SelectLocksDynamic(IN p_WhereCondition VARCHAR(500), IN p_OrderByExpression VARCHAR(250))
BEGIN
  SET @sql = CONCAT('SELECT MaLock, TenLock, MaModuleLock, TuNgay, DenNgay, Active, MaNguoiTao, NgayTao, ',
    'MaNguoiSua, NgaySua FROM `Lock` WHERE ',
    p_WhereCondition, IF(IFNULL(p_OrderByExpression, '') = '', '', CONCAT(' ORDER BY ', p_OrderByExpression)));
  PREPARE stmt FROM @sql;
  EXECUTE stmt;
  DEALLOCATE PREPARE stmt;
END //

CREATE OR REPLACE PROCEDURE usp_DeleteLocksDynamic(IN p_WhereCondition VARCHAR(500))
BEGIN
  SET @sql = CONCAT('DELETE FROM `Lock` WHERE ', p_WhereCondition);
  PREPARE stmt FROM @sql;
  EXECUTE stmt;
  DEALLOCATE PREPARE stmt;
END //

-- Bảo vệ dữ liệu: mọi khóa sổ lấy khoảng thời gian [Tu, Den] (GeneralDAL.BaoVeData).
-- Active stays as each lock has it.
CREATE OR REPLACE PROCEDURE usp_extend_BaoVeData(IN p_Tu DATETIME, IN p_Den DATETIME)
BEGIN
  UPDATE `Lock` SET TuNgay = p_Tu, DenNgay = p_Den, NgaySua = NOW();
END //

-- ---------------------------------------------------------------- Log
CREATE OR REPLACE PROCEDURE usp_InsertLog(
  IN p_Ngay DATETIME, IN p_NguoiDung INT, IN p_IP VARCHAR(15), IN p_Action VARCHAR(200),
  IN p_DienGiai VARCHAR(4000), OUT p_MaLogs BIGINT)
BEGIN
  INSERT INTO Log (Ngay, NguoiDung, IP, Action, DienGiai)
  VALUES (p_Ngay, p_NguoiDung, p_IP, p_Action, p_DienGiai);
  SET p_MaLogs = LAST_INSERT_ID();
END //

CREATE OR REPLACE PROCEDURE usp_UpdateLog(
  IN p_MaLogs BIGINT, IN p_Ngay DATETIME, IN p_NguoiDung INT, IN p_IP VARCHAR(15),
  IN p_Action VARCHAR(200), IN p_DienGiai VARCHAR(4000))
BEGIN
  UPDATE Log SET Ngay = p_Ngay, NguoiDung = p_NguoiDung, IP = p_IP, Action = p_Action,
    DienGiai = p_DienGiai
  WHERE MaLogs = p_MaLogs;
END //

CREATE OR REPLACE PROCEDURE usp_DeleteLog(IN p_MaLogs BIGINT)
BEGIN
  DELETE FROM Log WHERE MaLogs = p_MaLogs;
END //

CREATE OR REPLACE PROCEDURE usp_SelectLog(IN p_MaLogs BIGINT)
BEGIN
  SELECT MaLogs, Ngay, NguoiDung, IP, Action, DienGiai FROM Log WHERE MaLogs = p_MaLogs;
END //

CREATE OR REPLACE PROCEDURE usp_SelectLogsAll()
BEGIN
  SELECT MaLogs, Ngay, NguoiDung, IP, Action, DienGiai FROM Log;
END //

CREATE OR REPLACE PROCEDURE usp_SelectLogsDynamic(IN p_WhereCondition VARCHAR(500), IN p_OrderByExpression VARCHAR(250))
BEGIN
  SET @sql = CONCAT('SELECT MaLogs, Ngay, NguoiDung, IP, Action, DienGiai FROM Log WHERE ',
    IF(IFNULL(p_WhereCondition, '') = '', '1=1', p_WhereCondition), IF(IFNULL(p_OrderByExpression, '') = '', '', CONCAT(' ORDER BY ', p_OrderByExpression)));
  PREPARE stmt FROM @sql;
  EXECUTE stmt;
  DEALLOCATE PREPARE stmt;
END //

CREATE OR REPLACE PROCEDURE usp_DeleteLogsDynamic(IN p_WhereCondition VARCHAR(500))
BEGIN
  SET @sql = CONCAT('DELETE FROM Log WHERE ', p_WhereCondition);
  PREPARE stmt FROM @sql;
  EXECUTE stmt;
  DEALLOCATE PREPARE stmt;
END //

-- ---------------------------------------------------------------- ConfigPhieuBanHang
CREATE OR REPLACE PROCEDURE usp_InsertConfigPhieuBanHang(
  IN p_MaKho INT, IN p_MaND INT, IN p_Prefix VARCHAR(1), OUT p_MaConfig BIGINT)
BEGIN
  INSERT INTO ConfigPhieuBanHang (MaKho, MaND, Prefix) VALUES (p_MaKho, p_MaND, p_Prefix);
  SET p_MaConfig = LAST_INSERT_ID();
END //

CREATE OR REPLACE PROCEDURE usp_UpdateConfigPhieuBanHang(
  IN p_MaConfig BIGINT, IN p_MaKho INT, IN p_MaND INT, IN p_Prefix VARCHAR(1))
BEGIN
  UPDATE ConfigPhieuBanHang SET MaKho = p_MaKho, MaND = p_MaND, Prefix = p_Prefix
  WHERE MaConfig = p_MaConfig;
END //

CREATE OR REPLACE PROCEDURE usp_DeleteConfigPhieuBanHang(IN p_MaConfig BIGINT)
BEGIN
  DELETE FROM ConfigPhieuBanHang WHERE MaConfig = p_MaConfig;
END //

CREATE OR REPLACE PROCEDURE usp_SelectConfigPhieuBanHang(IN p_MaConfig BIGINT)
BEGIN
  SELECT MaConfig, MaKho, MaND, Prefix FROM ConfigPhieuBanHang WHERE MaConfig = p_MaConfig;
END //

CREATE OR REPLACE PROCEDURE usp_SelectConfigPhieuBanHangsAll()
BEGIN
  SELECT MaConfig, MaKho, MaND, Prefix FROM ConfigPhieuBanHang;
END //

CREATE OR REPLACE PROCEDURE usp_SelectConfigPhieuBanHangsDynamic(IN p_WhereCondition VARCHAR(500), IN p_OrderByExpression VARCHAR(250))
BEGIN
  SET @sql = CONCAT('SELECT MaConfig, MaKho, MaND, Prefix FROM ConfigPhieuBanHang WHERE ',
    p_WhereCondition, IF(IFNULL(p_OrderByExpression, '') = '', '', CONCAT(' ORDER BY ', p_OrderByExpression)));
  PREPARE stmt FROM @sql;
  EXECUTE stmt;
  DEALLOCATE PREPARE stmt;
END //

CREATE OR REPLACE PROCEDURE usp_DeleteConfigPhieuBanHangsDynamic(IN p_WhereCondition VARCHAR(500))
BEGIN
  SET @sql = CONCAT('DELETE FROM ConfigPhieuBanHang WHERE ', p_WhereCondition);
  PREPARE stmt FROM @sql;
  EXECUTE stmt;
  DEALLOCATE PREPARE stmt;
END //

-- Kho bán hàng của một người dùng (GeneralDAL.SaveConfigurationPhieuBH): sửa dòng cấu hình
-- của người dùng, hoặc thêm mới nếu chưa có.
CREATE OR REPLACE PROCEDURE usp_extend_UpdateConfigPhieuBanHang(IN p_MaND INT, IN p_MaKho INT)
BEGIN
  IF EXISTS (SELECT 1 FROM ConfigPhieuBanHang WHERE MaND = p_MaND) THEN
    UPDATE ConfigPhieuBanHang SET MaKho = p_MaKho WHERE MaND = p_MaND;
  ELSE
    INSERT INTO ConfigPhieuBanHang (MaKho, MaND) VALUES (p_MaKho, p_MaND);
  END IF;
END //

DELIMITER ;
