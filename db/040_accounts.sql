-- Tài khoản, tài khoản chi tiết, loại phiếu, phiếu kế toán (dòng: bút toán Nợ/Có) and cân đối
-- tài khoản by month, with their standard procedures; voucher code and copy; balances and the
-- cash flow. Conventions:
--  * ChiTietPhieu.TKNO / TKCO hold a detail code (TaiKhoanChiTiet.MaCT, e.g. 1311), which starts
--    with its account number, so account TK covers every code LIKE 'TK%'.
--  * VND value of a line: GiaTri * (1 when Phieu.MaTienTe = 1 (VND), else the line's TyGia);
--    the *NT figures are GiaTri of the non-VND vouchers.
--  * CanDoi.Thang is MMyyyy ('012024'); balances are debit minus credit.
--  * Opening of a code for a month = DUDK of its earliest CanDoi row up to that month (the
--    entered opening) + its vouchers from that row's month on; without such a row, all its
--    vouchers before the month. Closing = opening + PSNO - PSCO.

CREATE TABLE IF NOT EXISTS TaiKhoan (
  MaTK VARCHAR(3) NOT NULL PRIMARY KEY,
  TenTK VARCHAR(200),
  MaNguoiTao INT,
  NgayTao DATETIME,
  MaNguoiSua INT,
  NgaySua DATETIME
);

CREATE TABLE IF NOT EXISTS TaiKhoanChiTiet (
  MaTKCT BIGINT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  MaTK VARCHAR(3),
  MaCT VARCHAR(20),
  TenTKCT VARCHAR(200),
  MaNguoiTao INT,
  NgayTao DATETIME,
  MaNguoiSua INT,
  NgaySua DATETIME,
  KEY (MaCT)
);

CREATE TABLE IF NOT EXISTS LoaiPhieu (
  MaLoaiPhieu INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  TenLoaiPhieu VARCHAR(200),
  TKCO VARCHAR(4000),
  TKNO VARCHAR(4000),
  Code VARCHAR(5),
  MaNguoiTao INT,
  NgayTao DATETIME,
  MaNguoiSua INT,
  NgaySua DATETIME,
  PhieuThu INT
);

CREATE TABLE IF NOT EXISTS Phieu (
  MaPhieu BIGINT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  Code VARCHAR(20),
  Ngay DATETIME,
  MaKH BIGINT,
  TenNguoiNopNhan VARCHAR(200),
  DienGiai VARCHAR(4000),
  MaLoaiPhieu INT,
  MaTienTe INT,
  MaCTLienQuan BIGINT,
  TyGia DOUBLE,
  MaNguoiTao INT,
  NgayTao DATETIME,
  MaNguoiSua INT,
  NgaySua DATETIME,
  KEY (Code), KEY (Ngay), KEY (MaCTLienQuan)
);

CREATE TABLE IF NOT EXISTS ChiTietPhieu (
  MaCTPhieu BIGINT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  MaPhieu BIGINT,
  DienGiai VARCHAR(4000),
  GiaTri DOUBLE,
  TyGia DOUBLE,
  TKCO VARCHAR(20),
  TKNO VARCHAR(20),
  MaNguoiTao INT,
  NgayTao DATETIME,
  MaNguoiSua INT,
  NgaySua DATETIME,
  KEY (MaPhieu), KEY (TKNO), KEY (TKCO)
);

CREATE TABLE IF NOT EXISTS CanDoi (
  MaCanDoi BIGINT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  MaTK VARCHAR(3),
  MaCT VARCHAR(20),
  Thang CHAR(6),
  DUDK DOUBLE,
  PSNO DOUBLE,
  PSCO DOUBLE,
  DUCK DOUBLE,
  DUDKNT DOUBLE,
  PSNONT DOUBLE,
  PSCONT DOUBLE,
  DUCKNT DOUBLE,
  KEY (MaCT, Thang), KEY (Thang)
);

-- Phát sinh: one row per side of each voucher line (code, month as the number yyyymm, VND and
-- NT amounts). Months are compared as numbers, Thang (MMyyyy) too.
CREATE OR REPLACE VIEW vPhatSinh AS
  SELECT C.TKNO AS TK, YEAR(P.Ngay) * 100 + MONTH(P.Ngay) AS Ky, P.MaPhieu, P.MaLoaiPhieu,
    C.GiaTri * IF(P.MaTienTe = 1, 1, C.TyGia) AS PSNO, CAST(0 AS DOUBLE) AS PSCO,
    IF(P.MaTienTe = 1, 0, C.GiaTri) AS PSNONT, CAST(0 AS DOUBLE) AS PSCONT
  FROM ChiTietPhieu C JOIN Phieu P ON P.MaPhieu = C.MaPhieu WHERE IFNULL(C.TKNO, '') <> ''
  UNION ALL
  SELECT C.TKCO, YEAR(P.Ngay) * 100 + MONTH(P.Ngay), P.MaPhieu, P.MaLoaiPhieu,
    0, C.GiaTri * IF(P.MaTienTe = 1, 1, C.TyGia), 0, IF(P.MaTienTe = 1, 0, C.GiaTri)
  FROM ChiTietPhieu C JOIN Phieu P ON P.MaPhieu = C.MaPhieu WHERE IFNULL(C.TKCO, '') <> '';

DELIMITER //

-- ---------- TaiKhoan (the key MaTK is given by the caller) ----------

CREATE OR REPLACE PROCEDURE usp_InsertTaiKhoan(
  IN p_TenTK VARCHAR(200), IN p_MaNguoiTao INT, OUT p_NgayTao DATETIME,
  IN p_MaNguoiSua INT, OUT p_NgaySua DATETIME, IN p_MaTK VARCHAR(3))
BEGIN
  SET p_NgayTao = NOW(), p_NgaySua = NOW();
  INSERT INTO TaiKhoan (MaTK, TenTK, MaNguoiTao, NgayTao, MaNguoiSua, NgaySua)
  VALUES (p_MaTK, p_TenTK, p_MaNguoiTao, p_NgayTao, p_MaNguoiSua, p_NgaySua);
END //

CREATE OR REPLACE PROCEDURE usp_UpdateTaiKhoan(
  IN p_MaTK VARCHAR(3), IN p_TenTK VARCHAR(200), IN p_MaNguoiTao INT, IN p_MaNguoiSua INT,
  OUT p_NgaySua DATETIME)
BEGIN
  SET p_NgaySua = NOW();
  UPDATE TaiKhoan SET TenTK = p_TenTK, MaNguoiTao = p_MaNguoiTao, MaNguoiSua = p_MaNguoiSua,
    NgaySua = p_NgaySua
  WHERE MaTK = p_MaTK;
END //

CREATE OR REPLACE PROCEDURE usp_DeleteTaiKhoan(IN p_MaTK VARCHAR(20))
BEGIN
  DELETE FROM TaiKhoan WHERE MaTK = p_MaTK;
END //

CREATE OR REPLACE PROCEDURE usp_SelectTaiKhoan(IN p_MaTK VARCHAR(20))
BEGIN
  SELECT MaTK, TenTK, MaNguoiTao, NgayTao, MaNguoiSua, NgaySua FROM TaiKhoan WHERE MaTK = p_MaTK;
END //

CREATE OR REPLACE PROCEDURE usp_SelectTaiKhoansAll()
BEGIN
  SELECT MaTK, TenTK, MaNguoiTao, NgayTao, MaNguoiSua, NgaySua FROM TaiKhoan;
END //

CREATE OR REPLACE PROCEDURE usp_SelectTaiKhoansDynamic(IN p_WhereCondition VARCHAR(500), IN p_OrderByExpression VARCHAR(250))
BEGIN
  SET @sql = CONCAT('SELECT MaTK, TenTK, MaNguoiTao, NgayTao, MaNguoiSua, NgaySua FROM TaiKhoan WHERE ',
    p_WhereCondition, IF(IFNULL(p_OrderByExpression, '') = '', '', CONCAT(' ORDER BY ', p_OrderByExpression)));
  PREPARE stmt FROM @sql;
  EXECUTE stmt;
  DEALLOCATE PREPARE stmt;
END //

CREATE OR REPLACE PROCEDURE usp_DeleteTaiKhoansDynamic(IN p_WhereCondition VARCHAR(500))
BEGIN
  SET @sql = CONCAT('DELETE FROM TaiKhoan WHERE ', p_WhereCondition);
  PREPARE stmt FROM @sql;
  EXECUTE stmt;
  DEALLOCATE PREPARE stmt;
END //

-- ---------- TaiKhoanChiTiet ----------

CREATE OR REPLACE PROCEDURE usp_InsertTaiKhoanChiTiet(
  IN p_MaTK VARCHAR(3), IN p_MaCT VARCHAR(20), IN p_TenTKCT VARCHAR(200), IN p_MaNguoiTao INT,
  OUT p_NgayTao DATETIME, IN p_MaNguoiSua INT, OUT p_NgaySua DATETIME, OUT p_MaTKCT BIGINT)
BEGIN
  SET p_NgayTao = NOW(), p_NgaySua = NOW();
  INSERT INTO TaiKhoanChiTiet (MaTK, MaCT, TenTKCT, MaNguoiTao, NgayTao, MaNguoiSua, NgaySua)
  VALUES (p_MaTK, p_MaCT, p_TenTKCT, p_MaNguoiTao, p_NgayTao, p_MaNguoiSua, p_NgaySua);
  SET p_MaTKCT = LAST_INSERT_ID();
END //

CREATE OR REPLACE PROCEDURE usp_UpdateTaiKhoanChiTiet(
  IN p_MaTKCT BIGINT, IN p_MaTK VARCHAR(3), IN p_MaCT VARCHAR(20), IN p_TenTKCT VARCHAR(200),
  IN p_MaNguoiTao INT, IN p_MaNguoiSua INT, OUT p_NgaySua DATETIME)
BEGIN
  SET p_NgaySua = NOW();
  UPDATE TaiKhoanChiTiet SET MaTK = p_MaTK, MaCT = p_MaCT, TenTKCT = p_TenTKCT,
    MaNguoiTao = p_MaNguoiTao, MaNguoiSua = p_MaNguoiSua, NgaySua = p_NgaySua
  WHERE MaTKCT = p_MaTKCT;
END //

CREATE OR REPLACE PROCEDURE usp_DeleteTaiKhoanChiTiet(IN p_MaTKCT BIGINT)
BEGIN
  DELETE FROM TaiKhoanChiTiet WHERE MaTKCT = p_MaTKCT;
END //

CREATE OR REPLACE PROCEDURE usp_SelectTaiKhoanChiTiet(IN p_MaTKCT BIGINT)
BEGIN
  SELECT MaTKCT, MaTK, MaCT, TenTKCT, MaNguoiTao, NgayTao, MaNguoiSua, NgaySua
  FROM TaiKhoanChiTiet WHERE MaTKCT = p_MaTKCT;
END //

CREATE OR REPLACE PROCEDURE usp_SelectTaiKhoanChiTietsAll()
BEGIN
  SELECT MaTKCT, MaTK, MaCT, TenTKCT, MaNguoiTao, NgayTao, MaNguoiSua, NgaySua FROM TaiKhoanChiTiet;
END //

CREATE OR REPLACE PROCEDURE usp_SelectTaiKhoanChiTietsDynamic(IN p_WhereCondition VARCHAR(500), IN p_OrderByExpression VARCHAR(250))
BEGIN
  SET @sql = CONCAT('SELECT MaTKCT, MaTK, MaCT, TenTKCT, MaNguoiTao, NgayTao, MaNguoiSua, NgaySua ',
    'FROM TaiKhoanChiTiet WHERE ', p_WhereCondition,
    IF(IFNULL(p_OrderByExpression, '') = '', '', CONCAT(' ORDER BY ', p_OrderByExpression)));
  PREPARE stmt FROM @sql;
  EXECUTE stmt;
  DEALLOCATE PREPARE stmt;
END //

CREATE OR REPLACE PROCEDURE usp_DeleteTaiKhoanChiTietsDynamic(IN p_WhereCondition VARCHAR(500))
BEGIN
  SET @sql = CONCAT('DELETE FROM TaiKhoanChiTiet WHERE ', p_WhereCondition);
  PREPARE stmt FROM @sql;
  EXECUTE stmt;
  DEALLOCATE PREPARE stmt;
END //

-- ---------- LoaiPhieu ----------

CREATE OR REPLACE PROCEDURE usp_InsertLoaiPhieu(
  IN p_TenLoaiPhieu VARCHAR(200), IN p_TKCO VARCHAR(4000), IN p_TKNO VARCHAR(4000),
  IN p_Code VARCHAR(5), IN p_MaNguoiTao INT, OUT p_NgayTao DATETIME, IN p_MaNguoiSua INT,
  OUT p_NgaySua DATETIME, OUT p_MaLoaiPhieu INT, IN p_PhieuThu INT)
BEGIN
  SET p_NgayTao = NOW(), p_NgaySua = NOW();
  INSERT INTO LoaiPhieu (TenLoaiPhieu, TKCO, TKNO, Code, MaNguoiTao, NgayTao, MaNguoiSua, NgaySua, PhieuThu)
  VALUES (p_TenLoaiPhieu, p_TKCO, p_TKNO, p_Code, p_MaNguoiTao, p_NgayTao, p_MaNguoiSua, p_NgaySua, p_PhieuThu);
  SET p_MaLoaiPhieu = LAST_INSERT_ID();
END //

CREATE OR REPLACE PROCEDURE usp_UpdateLoaiPhieu(
  IN p_MaLoaiPhieu INT, IN p_TenLoaiPhieu VARCHAR(200), IN p_TKCO VARCHAR(4000),
  IN p_TKNO VARCHAR(4000), IN p_Code VARCHAR(5), IN p_MaNguoiTao INT, IN p_MaNguoiSua INT,
  OUT p_NgaySua DATETIME, IN p_PhieuThu INT)
BEGIN
  SET p_NgaySua = NOW();
  UPDATE LoaiPhieu SET TenLoaiPhieu = p_TenLoaiPhieu, TKCO = p_TKCO, TKNO = p_TKNO, Code = p_Code,
    MaNguoiTao = p_MaNguoiTao, MaNguoiSua = p_MaNguoiSua, NgaySua = p_NgaySua, PhieuThu = p_PhieuThu
  WHERE MaLoaiPhieu = p_MaLoaiPhieu;
END //

CREATE OR REPLACE PROCEDURE usp_DeleteLoaiPhieu(IN p_MaLoaiPhieu INT)
BEGIN
  DELETE FROM LoaiPhieu WHERE MaLoaiPhieu = p_MaLoaiPhieu;
END //

CREATE OR REPLACE PROCEDURE usp_SelectLoaiPhieu(IN p_MaLoaiPhieu INT)
BEGIN
  SELECT MaLoaiPhieu, TenLoaiPhieu, TKCO, TKNO, Code, MaNguoiTao, NgayTao, MaNguoiSua, NgaySua, PhieuThu
  FROM LoaiPhieu WHERE MaLoaiPhieu = p_MaLoaiPhieu;
END //

CREATE OR REPLACE PROCEDURE usp_SelectLoaiPhieusAll()
BEGIN
  SELECT MaLoaiPhieu, TenLoaiPhieu, TKCO, TKNO, Code, MaNguoiTao, NgayTao, MaNguoiSua, NgaySua, PhieuThu
  FROM LoaiPhieu;
END //

CREATE OR REPLACE PROCEDURE usp_SelectLoaiPhieusDynamic(IN p_WhereCondition VARCHAR(500), IN p_OrderByExpression VARCHAR(250))
BEGIN
  SET @sql = CONCAT('SELECT MaLoaiPhieu, TenLoaiPhieu, TKCO, TKNO, Code, MaNguoiTao, NgayTao, ',
    'MaNguoiSua, NgaySua, PhieuThu FROM LoaiPhieu WHERE ', p_WhereCondition,
    IF(IFNULL(p_OrderByExpression, '') = '', '', CONCAT(' ORDER BY ', p_OrderByExpression)));
  PREPARE stmt FROM @sql;
  EXECUTE stmt;
  DEALLOCATE PREPARE stmt;
END //

CREATE OR REPLACE PROCEDURE usp_DeleteLoaiPhieusDynamic(IN p_WhereCondition VARCHAR(500))
BEGIN
  SET @sql = CONCAT('DELETE FROM LoaiPhieu WHERE ', p_WhereCondition);
  PREPARE stmt FROM @sql;
  EXECUTE stmt;
  DEALLOCATE PREPARE stmt;
END //

-- ---------- Phieu ----------

CREATE OR REPLACE PROCEDURE usp_InsertPhieu(
  IN p_Code VARCHAR(20), IN p_Ngay DATETIME, IN p_MaKH BIGINT, IN p_TenNguoiNopNhan VARCHAR(200),
  IN p_DienGiai VARCHAR(4000), IN p_MaLoaiPhieu INT, IN p_MaTienTe INT, IN p_MaCTLienQuan BIGINT,
  IN p_TyGia DOUBLE, IN p_MaNguoiTao INT, OUT p_NgayTao DATETIME, IN p_MaNguoiSua INT,
  OUT p_NgaySua DATETIME, OUT p_MaPhieu BIGINT)
BEGIN
  SET p_NgayTao = NOW(), p_NgaySua = NOW();
  INSERT INTO Phieu (Code, Ngay, MaKH, TenNguoiNopNhan, DienGiai, MaLoaiPhieu, MaTienTe,
    MaCTLienQuan, TyGia, MaNguoiTao, NgayTao, MaNguoiSua, NgaySua)
  VALUES (p_Code, p_Ngay, p_MaKH, p_TenNguoiNopNhan, p_DienGiai, p_MaLoaiPhieu, p_MaTienTe,
    p_MaCTLienQuan, p_TyGia, p_MaNguoiTao, p_NgayTao, p_MaNguoiSua, p_NgaySua);
  SET p_MaPhieu = LAST_INSERT_ID();
END //

CREATE OR REPLACE PROCEDURE usp_UpdatePhieu(
  IN p_MaPhieu BIGINT, IN p_Code VARCHAR(20), IN p_Ngay DATETIME, IN p_MaKH BIGINT,
  IN p_TenNguoiNopNhan VARCHAR(200), IN p_DienGiai VARCHAR(4000), IN p_MaLoaiPhieu INT,
  IN p_MaTienTe INT, IN p_MaCTLienQuan BIGINT, IN p_TyGia DOUBLE, IN p_MaNguoiTao INT,
  IN p_MaNguoiSua INT, OUT p_NgaySua DATETIME)
BEGIN
  SET p_NgaySua = NOW();
  UPDATE Phieu SET Code = p_Code, Ngay = p_Ngay, MaKH = p_MaKH, TenNguoiNopNhan = p_TenNguoiNopNhan,
    DienGiai = p_DienGiai, MaLoaiPhieu = p_MaLoaiPhieu, MaTienTe = p_MaTienTe,
    MaCTLienQuan = p_MaCTLienQuan, TyGia = p_TyGia, MaNguoiTao = p_MaNguoiTao,
    MaNguoiSua = p_MaNguoiSua, NgaySua = p_NgaySua
  WHERE MaPhieu = p_MaPhieu;
END //

CREATE OR REPLACE PROCEDURE usp_DeletePhieu(IN p_MaPhieu BIGINT)
BEGIN
  DELETE FROM Phieu WHERE MaPhieu = p_MaPhieu;
END //

CREATE OR REPLACE PROCEDURE usp_SelectPhieu(IN p_MaPhieu BIGINT)
BEGIN
  SELECT MaPhieu, Code, Ngay, MaKH, TenNguoiNopNhan, DienGiai, MaLoaiPhieu, MaTienTe, MaCTLienQuan,
    TyGia, MaNguoiTao, NgayTao, MaNguoiSua, NgaySua
  FROM Phieu WHERE MaPhieu = p_MaPhieu;
END //

CREATE OR REPLACE PROCEDURE usp_SelectPhieusAll()
BEGIN
  SELECT MaPhieu, Code, Ngay, MaKH, TenNguoiNopNhan, DienGiai, MaLoaiPhieu, MaTienTe, MaCTLienQuan,
    TyGia, MaNguoiTao, NgayTao, MaNguoiSua, NgaySua
  FROM Phieu;
END //

CREATE OR REPLACE PROCEDURE usp_SelectPhieusDynamic(IN p_WhereCondition VARCHAR(500), IN p_OrderByExpression VARCHAR(250))
BEGIN
  SET @sql = CONCAT('SELECT MaPhieu, Code, Ngay, MaKH, TenNguoiNopNhan, DienGiai, MaLoaiPhieu, ',
    'MaTienTe, MaCTLienQuan, TyGia, MaNguoiTao, NgayTao, MaNguoiSua, NgaySua FROM Phieu WHERE ',
    p_WhereCondition, IF(IFNULL(p_OrderByExpression, '') = '', '', CONCAT(' ORDER BY ', p_OrderByExpression)));
  PREPARE stmt FROM @sql;
  EXECUTE stmt;
  DEALLOCATE PREPARE stmt;
END //

-- Danh sách phiếu kèm tên loại phiếu và tổng giá trị các dòng (TongTien theo tiền của phiếu,
-- TongTienVND quy đổi); the where text sees these names on the derived table Phieu.
CREATE OR REPLACE PROCEDURE usp_SelectPhieusDynamic2(IN p_WhereCondition VARCHAR(500), IN p_OrderByExpression VARCHAR(250))
BEGIN
  SET @sql = CONCAT('SELECT * FROM (SELECT P.MaPhieu, P.Code, P.Ngay, P.MaKH, P.TenNguoiNopNhan, ',
    'P.DienGiai, P.MaLoaiPhieu, P.MaTienTe, P.MaCTLienQuan, P.TyGia, P.MaNguoiTao, P.NgayTao, ',
    'P.MaNguoiSua, P.NgaySua, L.TenLoaiPhieu, L.PhieuThu, ',
    'CAST(IFNULL((SELECT SUM(C.GiaTri) FROM ChiTietPhieu C WHERE C.MaPhieu = P.MaPhieu), 0) AS DOUBLE) AS TongTien, ',
    'CAST(IFNULL((SELECT SUM(C.GiaTri * IF(P.MaTienTe = 1, 1, C.TyGia)) FROM ChiTietPhieu C ',
    'WHERE C.MaPhieu = P.MaPhieu), 0) AS DOUBLE) AS TongTienVND ',
    'FROM Phieu P LEFT JOIN LoaiPhieu L ON L.MaLoaiPhieu = P.MaLoaiPhieu) Phieu WHERE ',
    p_WhereCondition, IF(IFNULL(p_OrderByExpression, '') = '', '', CONCAT(' ORDER BY ', p_OrderByExpression)));
  PREPARE stmt FROM @sql;
  EXECUTE stmt;
  DEALLOCATE PREPARE stmt;
END //

CREATE OR REPLACE PROCEDURE usp_DeletePhieusDynamic(IN p_WhereCondition VARCHAR(500))
BEGIN
  SET @sql = CONCAT('DELETE FROM Phieu WHERE ', p_WhereCondition);
  PREPARE stmt FROM @sql;
  EXECUTE stmt;
  DEALLOCATE PREPARE stmt;
END //

-- ---------- ChiTietPhieu ----------

CREATE OR REPLACE PROCEDURE usp_InsertChiTietPhieu(
  IN p_MaPhieu BIGINT, IN p_DienGiai VARCHAR(4000), IN p_GiaTri DOUBLE, IN p_TyGia DOUBLE,
  IN p_TKCO VARCHAR(20), IN p_TKNO VARCHAR(20), IN p_MaNguoiTao INT, OUT p_NgayTao DATETIME,
  IN p_MaNguoiSua INT, OUT p_NgaySua DATETIME, OUT p_MaCTPhieu BIGINT)
BEGIN
  SET p_NgayTao = NOW(), p_NgaySua = NOW();
  INSERT INTO ChiTietPhieu (MaPhieu, DienGiai, GiaTri, TyGia, TKCO, TKNO, MaNguoiTao, NgayTao,
    MaNguoiSua, NgaySua)
  VALUES (p_MaPhieu, p_DienGiai, p_GiaTri, p_TyGia, p_TKCO, p_TKNO, p_MaNguoiTao, p_NgayTao,
    p_MaNguoiSua, p_NgaySua);
  SET p_MaCTPhieu = LAST_INSERT_ID();
END //

CREATE OR REPLACE PROCEDURE usp_UpdateChiTietPhieu(
  IN p_MaCTPhieu BIGINT, IN p_MaPhieu BIGINT, IN p_DienGiai VARCHAR(4000), IN p_GiaTri DOUBLE,
  IN p_TyGia DOUBLE, IN p_TKCO VARCHAR(20), IN p_TKNO VARCHAR(20), IN p_MaNguoiTao INT,
  IN p_MaNguoiSua INT, OUT p_NgaySua DATETIME)
BEGIN
  SET p_NgaySua = NOW();
  UPDATE ChiTietPhieu SET MaPhieu = p_MaPhieu, DienGiai = p_DienGiai, GiaTri = p_GiaTri,
    TyGia = p_TyGia, TKCO = p_TKCO, TKNO = p_TKNO, MaNguoiTao = p_MaNguoiTao,
    MaNguoiSua = p_MaNguoiSua, NgaySua = p_NgaySua
  WHERE MaCTPhieu = p_MaCTPhieu;
END //

CREATE OR REPLACE PROCEDURE usp_DeleteChiTietPhieu(IN p_MaCTPhieu BIGINT)
BEGIN
  DELETE FROM ChiTietPhieu WHERE MaCTPhieu = p_MaCTPhieu;
END //

CREATE OR REPLACE PROCEDURE usp_SelectChiTietPhieu(IN p_MaCTPhieu BIGINT)
BEGIN
  SELECT MaCTPhieu, MaPhieu, DienGiai, GiaTri, TyGia, TKCO, TKNO, MaNguoiTao, NgayTao, MaNguoiSua, NgaySua
  FROM ChiTietPhieu WHERE MaCTPhieu = p_MaCTPhieu;
END //

CREATE OR REPLACE PROCEDURE usp_SelectChiTietPhieusAll()
BEGIN
  SELECT MaCTPhieu, MaPhieu, DienGiai, GiaTri, TyGia, TKCO, TKNO, MaNguoiTao, NgayTao, MaNguoiSua, NgaySua
  FROM ChiTietPhieu;
END //

CREATE OR REPLACE PROCEDURE usp_SelectChiTietPhieusDynamic(IN p_WhereCondition VARCHAR(500), IN p_OrderByExpression VARCHAR(250))
BEGIN
  SET @sql = CONCAT('SELECT MaCTPhieu, MaPhieu, DienGiai, GiaTri, TyGia, TKCO, TKNO, MaNguoiTao, ',
    'NgayTao, MaNguoiSua, NgaySua FROM ChiTietPhieu WHERE ', p_WhereCondition,
    IF(IFNULL(p_OrderByExpression, '') = '', '', CONCAT(' ORDER BY ', p_OrderByExpression)));
  PREPARE stmt FROM @sql;
  EXECUTE stmt;
  DEALLOCATE PREPARE stmt;
END //

CREATE OR REPLACE PROCEDURE usp_DeleteChiTietPhieusDynamic(IN p_WhereCondition VARCHAR(500))
BEGIN
  SET @sql = CONCAT('DELETE FROM ChiTietPhieu WHERE ', p_WhereCondition);
  PREPARE stmt FROM @sql;
  EXECUTE stmt;
  DEALLOCATE PREPARE stmt;
END //

-- ---------- CanDoi (no NgayTao/NgaySua; the insert returns only the key) ----------

CREATE OR REPLACE PROCEDURE usp_InsertCanDoi(
  IN p_MaTK VARCHAR(3), IN p_MaCT VARCHAR(20), IN p_Thang CHAR(6), IN p_DUDK DOUBLE,
  IN p_PSNO DOUBLE, IN p_PSCO DOUBLE, IN p_DUCK DOUBLE, IN p_DUDKNT DOUBLE, IN p_PSNONT DOUBLE,
  IN p_PSCONT DOUBLE, IN p_DUCKNT DOUBLE, OUT p_MaCanDoi BIGINT)
BEGIN
  INSERT INTO CanDoi (MaTK, MaCT, Thang, DUDK, PSNO, PSCO, DUCK, DUDKNT, PSNONT, PSCONT, DUCKNT)
  VALUES (p_MaTK, p_MaCT, p_Thang, p_DUDK, p_PSNO, p_PSCO, p_DUCK, p_DUDKNT, p_PSNONT, p_PSCONT, p_DUCKNT);
  SET p_MaCanDoi = LAST_INSERT_ID();
END //

CREATE OR REPLACE PROCEDURE usp_UpdateCanDoi(
  IN p_MaCanDoi BIGINT, IN p_MaTK VARCHAR(3), IN p_MaCT VARCHAR(20), IN p_Thang CHAR(6),
  IN p_DUDK DOUBLE, IN p_PSNO DOUBLE, IN p_PSCO DOUBLE, IN p_DUCK DOUBLE, IN p_DUDKNT DOUBLE,
  IN p_PSNONT DOUBLE, IN p_PSCONT DOUBLE, IN p_DUCKNT DOUBLE)
BEGIN
  UPDATE CanDoi SET MaTK = p_MaTK, MaCT = p_MaCT, Thang = p_Thang, DUDK = p_DUDK, PSNO = p_PSNO,
    PSCO = p_PSCO, DUCK = p_DUCK, DUDKNT = p_DUDKNT, PSNONT = p_PSNONT, PSCONT = p_PSCONT,
    DUCKNT = p_DUCKNT
  WHERE MaCanDoi = p_MaCanDoi;
END //

CREATE OR REPLACE PROCEDURE usp_DeleteCanDoi(IN p_MaCanDoi BIGINT)
BEGIN
  DELETE FROM CanDoi WHERE MaCanDoi = p_MaCanDoi;
END //

CREATE OR REPLACE PROCEDURE usp_SelectCanDoi(IN p_MaCanDoi BIGINT)
BEGIN
  SELECT MaCanDoi, MaTK, MaCT, Thang, DUDK, PSNO, PSCO, DUCK, DUDKNT, PSNONT, PSCONT, DUCKNT
  FROM CanDoi WHERE MaCanDoi = p_MaCanDoi;
END //

CREATE OR REPLACE PROCEDURE usp_SelectCanDoisAll()
BEGIN
  SELECT MaCanDoi, MaTK, MaCT, Thang, DUDK, PSNO, PSCO, DUCK, DUDKNT, PSNONT, PSCONT, DUCKNT FROM CanDoi;
END //

CREATE OR REPLACE PROCEDURE usp_SelectCanDoisDynamic(IN p_WhereCondition VARCHAR(500), IN p_OrderByExpression VARCHAR(250))
BEGIN
  SET @sql = CONCAT('SELECT MaCanDoi, MaTK, MaCT, Thang, DUDK, PSNO, PSCO, DUCK, DUDKNT, PSNONT, ',
    'PSCONT, DUCKNT FROM CanDoi WHERE ', p_WhereCondition,
    IF(IFNULL(p_OrderByExpression, '') = '', '', CONCAT(' ORDER BY ', p_OrderByExpression)));
  PREPARE stmt FROM @sql;
  EXECUTE stmt;
  DEALLOCATE PREPARE stmt;
END //

CREATE OR REPLACE PROCEDURE usp_DeleteCanDoisDynamic(IN p_WhereCondition VARCHAR(500))
BEGIN
  SET @sql = CONCAT('DELETE FROM CanDoi WHERE ', p_WhereCondition);
  PREPARE stmt FROM @sql;
  EXECUTE stmt;
  DEALLOCATE PREPARE stmt;
END //

-- ---------- Mã phiếu, chi tiết phiếu, sao chép phiếu ----------

-- Mã phiếu kế tiếp của một loại trong ngày: LoaiPhieu.Code + yymmdd + số thứ tự 3 chữ số;
-- NULL when the voucher type does not exist.
CREATE OR REPLACE FUNCTION fun_GetCodePhieu(p_MaLoaiPhieu INT, p_Ngay DATETIME) RETURNS VARCHAR(20)
READS SQL DATA
BEGIN
  DECLARE v_Prefix VARCHAR(20);
  DECLARE v_So BIGINT;
  SET v_Prefix = CONCAT((SELECT IFNULL(Code, '') FROM LoaiPhieu WHERE MaLoaiPhieu = p_MaLoaiPhieu),
    DATE_FORMAT(p_Ngay, '%y%m%d'));
  IF v_Prefix IS NULL THEN RETURN NULL; END IF;
  SELECT IFNULL(MAX(CAST(SUBSTRING(Code, CHAR_LENGTH(v_Prefix) + 1) AS UNSIGNED)), 0) + 1 INTO v_So
  FROM Phieu WHERE Code LIKE CONCAT(v_Prefix, '%')
    AND SUBSTRING(Code, CHAR_LENGTH(v_Prefix) + 1) REGEXP '^[0-9]+$';
  RETURN CONCAT(v_Prefix, IF(v_So < 1000, LPAD(v_So, 3, '0'), v_So));
END //

-- Các dòng của phiếu có mã Code, kèm ngày phiếu và tên tài khoản Nợ/Có.
CREATE OR REPLACE PROCEDURE usp_extend_ChiTietPhieu(IN p_Code VARCHAR(20))
BEGIN
  SELECT C.MaCTPhieu, C.MaPhieu, C.DienGiai, C.GiaTri, C.TyGia, C.TKCO, C.TKNO, C.MaNguoiTao,
    C.NgayTao, C.MaNguoiSua, C.NgaySua, P.Code, P.Ngay, P.MaLoaiPhieu, P.MaTienTe,
    (SELECT T.TenTKCT FROM TaiKhoanChiTiet T WHERE T.MaCT = C.TKNO ORDER BY T.MaTKCT LIMIT 1) AS TenTKNO,
    (SELECT T.TenTKCT FROM TaiKhoanChiTiet T WHERE T.MaCT = C.TKCO ORDER BY T.MaTKCT LIMIT 1) AS TenTKCO
  FROM ChiTietPhieu C JOIN Phieu P ON P.MaPhieu = C.MaPhieu
  WHERE P.Code = p_Code
  ORDER BY C.MaCTPhieu;
END //

-- Sao chép phiếu và các dòng sang ngày p_Ngay, với mã kế tiếp của loại phiếu trong ngày đó.
CREATE OR REPLACE PROCEDURE usp_extend_CopyPhieu(IN p_MaPhieu BIGINT, IN p_Ngay DATETIME)
BEGIN
  DECLARE v_Code VARCHAR(20);
  DECLARE v_MaPhieu BIGINT;
  IF EXISTS (SELECT 1 FROM Phieu WHERE MaPhieu = p_MaPhieu) THEN
    SET v_Code = fun_GetCodePhieu((SELECT MaLoaiPhieu FROM Phieu WHERE MaPhieu = p_MaPhieu), p_Ngay);
    INSERT INTO Phieu (Code, Ngay, MaKH, TenNguoiNopNhan, DienGiai, MaLoaiPhieu, MaTienTe,
      MaCTLienQuan, TyGia, MaNguoiTao, NgayTao, MaNguoiSua, NgaySua)
    SELECT v_Code, p_Ngay, MaKH, TenNguoiNopNhan, DienGiai, MaLoaiPhieu, MaTienTe,
      MaCTLienQuan, TyGia, MaNguoiTao, NOW(), MaNguoiSua, NOW()
    FROM Phieu WHERE MaPhieu = p_MaPhieu;
    SET v_MaPhieu = LAST_INSERT_ID();
    INSERT INTO ChiTietPhieu (MaPhieu, DienGiai, GiaTri, TyGia, TKCO, TKNO, MaNguoiTao, NgayTao,
      MaNguoiSua, NgaySua)
    SELECT v_MaPhieu, DienGiai, GiaTri, TyGia, TKCO, TKNO, MaNguoiTao, NOW(), MaNguoiSua, NOW()
    FROM ChiTietPhieu WHERE MaPhieu = p_MaPhieu ORDER BY MaCTPhieu;
  END IF;
END //

-- ---------- Số dư và cân đối ----------

-- Tháng MMyyyy as the number yyyymm.
CREATE OR REPLACE FUNCTION fun_KyThang(p_Thang CHAR(6)) RETURNS INT DETERMINISTIC
RETURN CAST(RIGHT(p_Thang, 4) AS UNSIGNED) * 100 + CAST(LEFT(p_Thang, 2) AS UNSIGNED) //

-- Dư đầu kỳ of one code for month p_Ky (yyyymm); p_NT = 1 gives the foreign-currency figure.
CREATE OR REPLACE FUNCTION fun_DuDauKyMaCT(p_MaCT VARCHAR(20), p_Ky INT, p_NT INT) RETURNS DOUBLE
READS SQL DATA
BEGIN
  DECLARE v_Ky0 INT;
  DECLARE v_Goc DOUBLE DEFAULT 0;
  SET v_Ky0 = (SELECT MIN(fun_KyThang(Thang)) FROM CanDoi
    WHERE MaCT = p_MaCT AND fun_KyThang(Thang) <= p_Ky);
  IF v_Ky0 IS NOT NULL THEN
    SET v_Goc = IFNULL((SELECT IF(p_NT = 1, DUDKNT, DUDK) FROM CanDoi WHERE MaCT = p_MaCT
      AND fun_KyThang(Thang) = v_Ky0 ORDER BY MaCanDoi LIMIT 1), 0);
  END IF;
  RETURN v_Goc + IFNULL((SELECT SUM(IF(p_NT = 1, PSNONT - PSCONT, PSNO - PSCO)) FROM vPhatSinh
    WHERE TK = p_MaCT AND Ky < p_Ky AND Ky >= IFNULL(v_Ky0, 0)), 0);
END //

-- Dư đầu kỳ (VND) of account p_TK (all codes starting with it) for month p_Thang (MMyyyy).
CREATE OR REPLACE FUNCTION fun_GetDUDK(p_TK VARCHAR(20), p_Thang CHAR(6)) RETURNS DOUBLE
READS SQL DATA
BEGIN
  DECLARE v_Ky INT DEFAULT fun_KyThang(p_Thang);
  RETURN IFNULL((SELECT SUM(fun_DuDauKyMaCT(K.TK, v_Ky, 0)) FROM
    (SELECT TK FROM vPhatSinh WHERE TK LIKE CONCAT(p_TK, '%')
     UNION SELECT MaCT FROM CanDoi WHERE MaCT LIKE CONCAT(p_TK, '%')) K), 0);
END //

-- Dư cuối kỳ (VND) = dư đầu kỳ + phát sinh Nợ - phát sinh Có trong tháng.
CREATE OR REPLACE FUNCTION fun_GetDUCK(p_TK VARCHAR(20), p_Thang CHAR(6)) RETURNS DOUBLE
READS SQL DATA
BEGIN
  DECLARE v_Ky INT DEFAULT fun_KyThang(p_Thang);
  RETURN fun_GetDUDK(p_TK, p_Thang) + IFNULL((SELECT SUM(PSNO - PSCO) FROM vPhatSinh
    WHERE TK LIKE CONCAT(p_TK, '%') AND Ky = v_Ky), 0);
END //

-- Tính lại cân đối tháng của p_Ngay cho mọi mã tài khoản có số dư hoặc phát sinh: cập nhật
-- dòng CanDoi đã có của tháng, thêm dòng mới cho mã chưa có; trả về cân đối của tháng.
CREATE OR REPLACE PROCEDURE usp_extend_UpdateCanDoiKD(IN p_Ngay DATETIME)
BEGIN
  DECLARE v_Ky INT DEFAULT YEAR(p_Ngay) * 100 + MONTH(p_Ngay);
  DECLARE v_Thang CHAR(6) DEFAULT DATE_FORMAT(p_Ngay, '%m%Y');
  DROP TEMPORARY TABLE IF EXISTS tmpCanDoi;
  CREATE TEMPORARY TABLE tmpCanDoi AS
    SELECT K.MaCT, fun_DuDauKyMaCT(K.MaCT, v_Ky, 0) AS DUDK, fun_DuDauKyMaCT(K.MaCT, v_Ky, 1) AS DUDKNT,
      CAST(IFNULL(SUM(S.PSNO), 0) AS DOUBLE) AS PSNO, CAST(IFNULL(SUM(S.PSCO), 0) AS DOUBLE) AS PSCO,
      CAST(IFNULL(SUM(S.PSNONT), 0) AS DOUBLE) AS PSNONT, CAST(IFNULL(SUM(S.PSCONT), 0) AS DOUBLE) AS PSCONT
    FROM (SELECT TK AS MaCT FROM vPhatSinh WHERE Ky <= v_Ky
          UNION SELECT MaCT FROM CanDoi WHERE fun_KyThang(Thang) <= v_Ky
            AND IFNULL(MaCT, '') <> '') K
    LEFT JOIN vPhatSinh S ON S.TK = K.MaCT AND S.Ky = v_Ky
    GROUP BY K.MaCT;
  UPDATE CanDoi D JOIN tmpCanDoi T ON T.MaCT = D.MaCT
  SET D.DUDK = T.DUDK, D.PSNO = T.PSNO, D.PSCO = T.PSCO, D.DUCK = T.DUDK + T.PSNO - T.PSCO,
    D.DUDKNT = T.DUDKNT, D.PSNONT = T.PSNONT, D.PSCONT = T.PSCONT,
    D.DUCKNT = T.DUDKNT + T.PSNONT - T.PSCONT
  WHERE D.Thang = v_Thang;
  INSERT INTO CanDoi (MaTK, MaCT, Thang, DUDK, PSNO, PSCO, DUCK, DUDKNT, PSNONT, PSCONT, DUCKNT)
  SELECT IFNULL((SELECT C.MaTK FROM TaiKhoanChiTiet C WHERE C.MaCT = T.MaCT ORDER BY C.MaTKCT LIMIT 1),
      LEFT(T.MaCT, 3)), T.MaCT, v_Thang, T.DUDK, T.PSNO, T.PSCO, T.DUDK + T.PSNO - T.PSCO,
    T.DUDKNT, T.PSNONT, T.PSCONT, T.DUDKNT + T.PSNONT - T.PSCONT
  FROM tmpCanDoi T
  WHERE (T.DUDK <> 0 OR T.PSNO <> 0 OR T.PSCO <> 0 OR T.DUDKNT <> 0 OR T.PSNONT <> 0 OR T.PSCONT <> 0)
    AND NOT EXISTS (SELECT 1 FROM CanDoi D WHERE D.MaCT = T.MaCT AND D.Thang = v_Thang);
  DROP TEMPORARY TABLE tmpCanDoi;
  SELECT MaCanDoi, MaTK, MaCT, Thang, DUDK, PSNO, PSCO, DUCK, DUDKNT, PSNONT, PSCONT, DUCKNT
  FROM CanDoi WHERE Thang = v_Thang ORDER BY MaTK, MaCT;
END //

-- Cân đối tài khoản của tháng (MMyyyy): tổng các dòng CanDoi theo tài khoản.
CREATE OR REPLACE PROCEDURE usp_Ex_CanDoi_Select(IN p_Thang CHAR(6))
BEGIN
  SELECT D.MaTK, MAX(T.TenTK) AS TenTK, SUM(D.DUDK) AS DUDK, SUM(D.PSNO) AS PSNO,
    SUM(D.PSCO) AS PSCO, SUM(D.DUCK) AS DUCK, SUM(D.DUDKNT) AS DUDKNT, SUM(D.PSNONT) AS PSNONT,
    SUM(D.PSCONT) AS PSCONT, SUM(D.DUCKNT) AS DUCKNT
  FROM CanDoi D LEFT JOIN TaiKhoan T ON T.MaTK = D.MaTK
  WHERE D.Thang = p_Thang
  GROUP BY D.MaTK
  ORDER BY D.MaTK;
END //

-- Cân đối chi tiết của một tài khoản trong tháng, lọc theo tên tài khoản chi tiết (rỗng: tất cả).
CREATE OR REPLACE PROCEDURE usp_Ex_CanDoi_SelectChiTiet(IN p_Thang CHAR(6), IN p_MaTK VARCHAR(20), IN p_TenTKCT VARCHAR(200))
BEGIN
  SELECT * FROM (
    SELECT D.MaCanDoi, D.MaTK, D.MaCT,
      (SELECT C.TenTKCT FROM TaiKhoanChiTiet C WHERE C.MaCT = D.MaCT ORDER BY C.MaTKCT LIMIT 1) AS TenTKCT,
      D.Thang, D.DUDK, D.PSNO, D.PSCO, D.DUCK, D.DUDKNT, D.PSNONT, D.PSCONT, D.DUCKNT
    FROM CanDoi D
    WHERE D.Thang = p_Thang AND (IFNULL(p_MaTK, '') = '' OR D.MaTK = p_MaTK)) X
  WHERE IFNULL(p_TenTKCT, '') = '' OR X.TenTKCT LIKE CONCAT('%', p_TenTKCT, '%')
  ORDER BY X.MaTK, X.MaCT;
END //

-- Lưu chuyển tiền của tháng (MMyyyy) trên tiền mặt (111) và tiền gửi ngân hàng (112):
-- Tables[0] thu (Nợ 111/112) và chi (Có 111/112) theo loại phiếu, không tính chuyển giữa hai
-- tài khoản tiền; Tables[1] dư đầu, tổng thu, tổng chi, dư cuối (DUCK = DUDK + Thu - Chi).
CREATE OR REPLACE PROCEDURE usp_extend_cashflow(IN p_Thang CHAR(6))
BEGIN
  DECLARE v_Ky INT DEFAULT fun_KyThang(p_Thang);
  DROP TEMPORARY TABLE IF EXISTS tmpCashFlow;
  CREATE TEMPORARY TABLE tmpCashFlow AS
    SELECT P.MaLoaiPhieu,
      CAST(SUM(IF(LEFT(C.TKNO, 3) IN ('111', '112') AND LEFT(IFNULL(C.TKCO, ''), 3) NOT IN ('111', '112'),
        C.GiaTri * IF(P.MaTienTe = 1, 1, C.TyGia), 0)) AS DOUBLE) AS Thu,
      CAST(SUM(IF(LEFT(C.TKCO, 3) IN ('111', '112') AND LEFT(IFNULL(C.TKNO, ''), 3) NOT IN ('111', '112'),
        C.GiaTri * IF(P.MaTienTe = 1, 1, C.TyGia), 0)) AS DOUBLE) AS Chi
    FROM ChiTietPhieu C JOIN Phieu P ON P.MaPhieu = C.MaPhieu
    WHERE YEAR(P.Ngay) * 100 + MONTH(P.Ngay) = v_Ky
      AND (LEFT(C.TKNO, 3) IN ('111', '112') OR LEFT(C.TKCO, 3) IN ('111', '112'))
    GROUP BY P.MaLoaiPhieu;
  SELECT F.MaLoaiPhieu, L.TenLoaiPhieu, F.Thu, F.Chi
  FROM tmpCashFlow F LEFT JOIN LoaiPhieu L ON L.MaLoaiPhieu = F.MaLoaiPhieu
  WHERE F.Thu <> 0 OR F.Chi <> 0
  ORDER BY F.MaLoaiPhieu;
  SELECT fun_GetDUDK('111', p_Thang) + fun_GetDUDK('112', p_Thang) AS DUDK,
    CAST(IFNULL(SUM(Thu), 0) AS DOUBLE) AS Thu, CAST(IFNULL(SUM(Chi), 0) AS DOUBLE) AS Chi,
    fun_GetDUCK('111', p_Thang) + fun_GetDUCK('112', p_Thang) AS DUCK
  FROM tmpCashFlow;
  DROP TEMPORARY TABLE tmpCashFlow;
END //

DELIMITER ;

-- Reference rows the code relies on: account codes posted by the sales vouchers (5111, 1311,
-- 3331), the cash accounts the cash flow reads (111, 112), the voucher type 0 of the sales
-- vouchers and Const.MaLoaiPhieu_Thu/Chi/DieuChinhCongNo (5, 7, 9).
INSERT IGNORE INTO TaiKhoan (MaTK, TenTK, MaNguoiTao, NgayTao, MaNguoiSua, NgaySua) VALUES
  ('111', 'Tiền mặt', 0, NOW(), 0, NOW()),
  ('112', 'Tiền gửi ngân hàng', 0, NOW(), 0, NOW()),
  ('131', 'Phải thu của khách hàng', 0, NOW(), 0, NOW()),
  ('333', 'Thuế và các khoản phải nộp Nhà nước', 0, NOW(), 0, NOW()),
  ('511', 'Doanh thu bán hàng và cung cấp dịch vụ', 0, NOW(), 0, NOW());

INSERT INTO TaiKhoanChiTiet (MaTK, MaCT, TenTKCT, MaNguoiTao, NgayTao, MaNguoiSua, NgaySua)
SELECT S.MaTK, S.MaCT, S.TenTKCT, 0, NOW(), 0, NOW() FROM (
  SELECT '111' AS MaTK, '1111' AS MaCT, 'Tiền Việt Nam' AS TenTKCT
  UNION ALL SELECT '112', '1121', 'Tiền gửi ngân hàng bằng tiền Việt Nam'
  UNION ALL SELECT '131', '1311', 'Phải thu của khách hàng'
  UNION ALL SELECT '333', '3331', 'Thuế GTGT phải nộp'
  UNION ALL SELECT '511', '5111', 'Doanh thu bán hàng hóa') S
WHERE NOT EXISTS (SELECT 1 FROM TaiKhoanChiTiet C WHERE C.MaCT = S.MaCT);

SET @old_mode = @@sql_mode;
SET SESSION sql_mode = CONCAT(@@sql_mode, ',NO_AUTO_VALUE_ON_ZERO');
INSERT IGNORE INTO LoaiPhieu (MaLoaiPhieu, TenLoaiPhieu, TKCO, TKNO, Code, MaNguoiTao, NgayTao,
  MaNguoiSua, NgaySua, PhieuThu) VALUES
  (0, 'Doanh thu bán hàng', '5111', '1311', 'X', 0, NOW(), 0, NOW(), 0),
  (5, 'Phiếu thu', '1311', '1111', 'PT', 0, NOW(), 0, NOW(), 1),
  (7, 'Phiếu chi', '1111', '', 'PC', 0, NOW(), 0, NOW(), 0),
  (9, 'Điều chỉnh công nợ', '', '', 'DC', 0, NOW(), 0, NOW(), 0);
SET SESSION sql_mode = @old_mode;
