-- Phiếu bán hàng (sales invoices) and their lines with the standard procedures, and the
-- invoice helpers GeneralDAL calls: next code, invoice value, what is still owed, the
-- customer's debt in USD, the opening balance of the day's sales, the CIF price of a line.
-- Giá trị một dòng (tiền tệ của phiếu) = SLBan*Gia*(1+Tax) - chiết khấu (LoaiCK 0: tỷ lệ,
-- khác: số tiền); VAT nằm trong giá trị đó, như bút toán X<code> (5111 + 3331 / 1311).
-- Tiền đã trả = Có 1311 - Nợ 1311 của các phiếu kế toán khác phiếu X. TyGia = VND / 1 USD.

CREATE TABLE IF NOT EXISTS PhieuBanHang (
  MaPhieuBH BIGINT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  Code VARCHAR(20),
  Ngay DATETIME,
  MaNguoiLap INT,
  MaKH BIGINT,
  MoTa VARCHAR(1000),
  MaTienTe INT,
  TyGia DOUBLE,
  MaNguoiTao INT,
  NgayTao DATETIME,
  MaNguoiSua INT,
  NgaySua DATETIME,
  Mua DOUBLE,
  `No` DOUBLE,
  KEY (MaKH), KEY (Code)
);

CREATE TABLE IF NOT EXISTS ChiTietPhieuBanHang (
  MaCTPhieuBH BIGINT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  MaPhieuBH BIGINT,
  MaMH BIGINT,
  MaKho INT,
  MaGia INT,
  Gia DOUBLE,
  MaDVT INT,
  SLDat DOUBLE,
  SLBan DOUBLE,
  VAT DOUBLE,
  Tax DOUBLE,
  LoaiCK INT,
  ChietKhau DOUBLE,
  MaCTKM BIGINT,
  MaNguoiTao INT,
  NgayTao DATETIME,
  MaNguoiSua INT,
  NgaySua DATETIME,
  KEY (MaPhieuBH), KEY (MaMH)
);

DELIMITER //

-- PhieuBanHang

CREATE OR REPLACE PROCEDURE usp_InsertPhieuBanHang(
  IN p_Code VARCHAR(20), IN p_Ngay DATETIME, IN p_MaNguoiLap INT, IN p_MaKH BIGINT,
  IN p_MoTa VARCHAR(1000), IN p_MaTienTe INT, IN p_TyGia DOUBLE, IN p_MaNguoiTao INT,
  OUT p_NgayTao DATETIME, IN p_MaNguoiSua INT, OUT p_NgaySua DATETIME, IN p_Mua DOUBLE,
  IN p_No DOUBLE, OUT p_MaPhieuBH BIGINT)
BEGIN
  SET p_NgayTao = NOW(), p_NgaySua = NOW();
  INSERT INTO PhieuBanHang (Code, Ngay, MaNguoiLap, MaKH, MoTa, MaTienTe, TyGia, MaNguoiTao,
    NgayTao, MaNguoiSua, NgaySua, Mua, `No`)
  VALUES (p_Code, p_Ngay, p_MaNguoiLap, p_MaKH, p_MoTa, p_MaTienTe, p_TyGia, p_MaNguoiTao,
    p_NgayTao, p_MaNguoiSua, p_NgaySua, p_Mua, p_No);
  SET p_MaPhieuBH = LAST_INSERT_ID();
END //

CREATE OR REPLACE PROCEDURE usp_UpdatePhieuBanHang(
  IN p_MaPhieuBH BIGINT, IN p_Code VARCHAR(20), IN p_Ngay DATETIME, IN p_MaNguoiLap INT,
  IN p_MaKH BIGINT, IN p_MoTa VARCHAR(1000), IN p_MaTienTe INT, IN p_TyGia DOUBLE,
  IN p_MaNguoiTao INT, IN p_MaNguoiSua INT, OUT p_NgaySua DATETIME, IN p_Mua DOUBLE,
  IN p_No DOUBLE)
BEGIN
  SET p_NgaySua = NOW();
  UPDATE PhieuBanHang SET Code = p_Code, Ngay = p_Ngay, MaNguoiLap = p_MaNguoiLap,
    MaKH = p_MaKH, MoTa = p_MoTa, MaTienTe = p_MaTienTe, TyGia = p_TyGia,
    MaNguoiTao = p_MaNguoiTao, MaNguoiSua = p_MaNguoiSua, NgaySua = p_NgaySua, Mua = p_Mua,
    `No` = p_No
  WHERE MaPhieuBH = p_MaPhieuBH;
END //

CREATE OR REPLACE PROCEDURE usp_DeletePhieuBanHang(IN p_MaPhieuBH BIGINT)
BEGIN
  DELETE FROM PhieuBanHang WHERE MaPhieuBH = p_MaPhieuBH;
END //

CREATE OR REPLACE PROCEDURE usp_SelectPhieuBanHang(IN p_MaPhieuBH BIGINT)
BEGIN
  SELECT MaPhieuBH, Code, Ngay, MaNguoiLap, MaKH, MoTa, MaTienTe, TyGia, MaNguoiTao, NgayTao,
    MaNguoiSua, NgaySua, Mua, `No`
  FROM PhieuBanHang WHERE MaPhieuBH = p_MaPhieuBH;
END //

CREATE OR REPLACE PROCEDURE usp_SelectPhieuBanHangsAll()
BEGIN
  SELECT MaPhieuBH, Code, Ngay, MaNguoiLap, MaKH, MoTa, MaTienTe, TyGia, MaNguoiTao, NgayTao,
    MaNguoiSua, NgaySua, Mua, `No`
  FROM PhieuBanHang;
END //

CREATE OR REPLACE PROCEDURE usp_SelectPhieuBanHangsDynamic(IN p_WhereCondition VARCHAR(500), IN p_OrderByExpression VARCHAR(250))
BEGIN
  SET @sql = CONCAT('SELECT MaPhieuBH, Code, Ngay, MaNguoiLap, MaKH, MoTa, MaTienTe, TyGia, ',
    'MaNguoiTao, NgayTao, MaNguoiSua, NgaySua, Mua, `No` FROM PhieuBanHang WHERE ',
    p_WhereCondition, IF(IFNULL(p_OrderByExpression, '') = '', '', CONCAT(' ORDER BY ', p_OrderByExpression)));
  PREPARE stmt FROM @sql;
  EXECUTE stmt;
  DEALLOCATE PREPARE stmt;
END //

CREATE OR REPLACE PROCEDURE usp_DeletePhieuBanHangsDynamic(IN p_WhereCondition VARCHAR(500))
BEGIN
  SET @sql = CONCAT('DELETE FROM PhieuBanHang WHERE ', p_WhereCondition);
  PREPARE stmt FROM @sql;
  EXECUTE stmt;
  DEALLOCATE PREPARE stmt;
END //

-- ChiTietPhieuBanHang

CREATE OR REPLACE PROCEDURE usp_InsertChiTietPhieuBanHang(
  IN p_MaPhieuBH BIGINT, IN p_MaMH BIGINT, IN p_MaKho INT, IN p_MaGia INT, IN p_Gia DOUBLE,
  IN p_MaDVT INT, IN p_SLDat DOUBLE, IN p_SLBan DOUBLE, IN p_VAT DOUBLE, IN p_Tax DOUBLE,
  IN p_LoaiCK INT, IN p_ChietKhau DOUBLE, IN p_MaCTKM BIGINT, IN p_MaNguoiTao INT,
  OUT p_NgayTao DATETIME, IN p_MaNguoiSua INT, OUT p_NgaySua DATETIME, OUT p_MaCTPhieuBH BIGINT)
BEGIN
  SET p_NgayTao = NOW(), p_NgaySua = NOW();
  INSERT INTO ChiTietPhieuBanHang (MaPhieuBH, MaMH, MaKho, MaGia, Gia, MaDVT, SLDat, SLBan, VAT,
    Tax, LoaiCK, ChietKhau, MaCTKM, MaNguoiTao, NgayTao, MaNguoiSua, NgaySua)
  VALUES (p_MaPhieuBH, p_MaMH, p_MaKho, p_MaGia, p_Gia, p_MaDVT, p_SLDat, p_SLBan, p_VAT,
    p_Tax, p_LoaiCK, p_ChietKhau, p_MaCTKM, p_MaNguoiTao, p_NgayTao, p_MaNguoiSua, p_NgaySua);
  SET p_MaCTPhieuBH = LAST_INSERT_ID();
END //

CREATE OR REPLACE PROCEDURE usp_UpdateChiTietPhieuBanHang(
  IN p_MaCTPhieuBH BIGINT, IN p_MaPhieuBH BIGINT, IN p_MaMH BIGINT, IN p_MaKho INT,
  IN p_MaGia INT, IN p_Gia DOUBLE, IN p_MaDVT INT, IN p_SLDat DOUBLE, IN p_SLBan DOUBLE,
  IN p_VAT DOUBLE, IN p_Tax DOUBLE, IN p_LoaiCK INT, IN p_ChietKhau DOUBLE, IN p_MaCTKM BIGINT,
  IN p_MaNguoiTao INT, IN p_MaNguoiSua INT, OUT p_NgaySua DATETIME)
BEGIN
  SET p_NgaySua = NOW();
  UPDATE ChiTietPhieuBanHang SET MaPhieuBH = p_MaPhieuBH, MaMH = p_MaMH, MaKho = p_MaKho,
    MaGia = p_MaGia, Gia = p_Gia, MaDVT = p_MaDVT, SLDat = p_SLDat, SLBan = p_SLBan,
    VAT = p_VAT, Tax = p_Tax, LoaiCK = p_LoaiCK, ChietKhau = p_ChietKhau, MaCTKM = p_MaCTKM,
    MaNguoiTao = p_MaNguoiTao, MaNguoiSua = p_MaNguoiSua, NgaySua = p_NgaySua
  WHERE MaCTPhieuBH = p_MaCTPhieuBH;
END //

CREATE OR REPLACE PROCEDURE usp_DeleteChiTietPhieuBanHang(IN p_MaCTPhieuBH BIGINT)
BEGIN
  DELETE FROM ChiTietPhieuBanHang WHERE MaCTPhieuBH = p_MaCTPhieuBH;
END //

CREATE OR REPLACE PROCEDURE usp_SelectChiTietPhieuBanHang(IN p_MaCTPhieuBH BIGINT)
BEGIN
  SELECT MaCTPhieuBH, MaPhieuBH, MaMH, MaKho, MaGia, Gia, MaDVT, SLDat, SLBan, VAT, Tax, LoaiCK,
    ChietKhau, MaCTKM, MaNguoiTao, NgayTao, MaNguoiSua, NgaySua
  FROM ChiTietPhieuBanHang WHERE MaCTPhieuBH = p_MaCTPhieuBH;
END //

CREATE OR REPLACE PROCEDURE usp_SelectChiTietPhieuBanHangsAll()
BEGIN
  SELECT MaCTPhieuBH, MaPhieuBH, MaMH, MaKho, MaGia, Gia, MaDVT, SLDat, SLBan, VAT, Tax, LoaiCK,
    ChietKhau, MaCTKM, MaNguoiTao, NgayTao, MaNguoiSua, NgaySua
  FROM ChiTietPhieuBanHang;
END //

CREATE OR REPLACE PROCEDURE usp_SelectChiTietPhieuBanHangsDynamic(IN p_WhereCondition VARCHAR(500), IN p_OrderByExpression VARCHAR(250))
BEGIN
  SET @sql = CONCAT('SELECT MaCTPhieuBH, MaPhieuBH, MaMH, MaKho, MaGia, Gia, MaDVT, SLDat, SLBan, ',
    'VAT, Tax, LoaiCK, ChietKhau, MaCTKM, MaNguoiTao, NgayTao, MaNguoiSua, NgaySua ',
    'FROM ChiTietPhieuBanHang WHERE ',
    p_WhereCondition, IF(IFNULL(p_OrderByExpression, '') = '', '', CONCAT(' ORDER BY ', p_OrderByExpression)));
  PREPARE stmt FROM @sql;
  EXECUTE stmt;
  DEALLOCATE PREPARE stmt;
END //

CREATE OR REPLACE PROCEDURE usp_DeleteChiTietPhieuBanHangsDynamic(IN p_WhereCondition VARCHAR(500))
BEGIN
  SET @sql = CONCAT('DELETE FROM ChiTietPhieuBanHang WHERE ', p_WhereCondition);
  PREPARE stmt FROM @sql;
  EXECUTE stmt;
  DEALLOCATE PREPARE stmt;
END //

-- Các dòng của một phiếu với tên mặt hàng, đơn vị, kho và thành tiền.
CREATE OR REPLACE PROCEDURE usp_SelectChiTietPhieuBanHangsByMaPH(IN p_MaPhieuBH BIGINT)
BEGIN
  SELECT CT.MaCTPhieuBH, CT.MaPhieuBH, CT.MaMH, CT.MaKho, CT.MaGia, CT.Gia, CT.MaDVT, CT.SLDat,
    CT.SLBan, CT.VAT, CT.Tax, CT.LoaiCK, CT.ChietKhau, CT.MaCTKM, CT.MaNguoiTao, CT.NgayTao,
    CT.MaNguoiSua, CT.NgaySua, MH.Code AS CodeMH, MH.TenMH, D.TenDVT, K.TenKho,
    fun_GiaTriDongBH(CT.SLBan, CT.Gia, CT.Tax, CT.LoaiCK, CT.ChietKhau) AS TongTien
  FROM ChiTietPhieuBanHang CT
    LEFT JOIN MatHang MH ON MH.MaMH = CT.MaMH
    LEFT JOIN DonViTinh D ON D.MaDVT = CT.MaDVT
    LEFT JOIN Kho K ON K.MaKho = CT.MaKho
  WHERE CT.MaPhieuBH = p_MaPhieuBH
  ORDER BY CT.MaCTPhieuBH;
END //

-- Các dòng của một phiếu gộp theo nhóm mặt hàng: số lượng và thành tiền mỗi nhóm.
CREATE OR REPLACE PROCEDURE usp_SelectChiTietPhieuBanHangsTheoNhomByMaPH(IN p_MaPhieuBH BIGINT)
BEGIN
  SELECT MH.MaNhomMH, N.TenNhomMH, SUM(CT.SLBan) AS SLBan,
    SUM(fun_GiaTriDongBH(CT.SLBan, CT.Gia, CT.Tax, CT.LoaiCK, CT.ChietKhau)) AS TongTien
  FROM ChiTietPhieuBanHang CT
    LEFT JOIN MatHang MH ON MH.MaMH = CT.MaMH
    LEFT JOIN NhomMatHang N ON N.MaNhomMH = MH.MaNhomMH
  WHERE CT.MaPhieuBH = p_MaPhieuBH
  GROUP BY MH.MaNhomMH, N.TenNhomMH
  ORDER BY N.TenNhomMH;
END //

-- Helpers

-- Mã phiếu bán hàng kế tiếp của một kho trong ngày: tiền tố của kho (ConfigPhieuBanHang.Prefix,
-- không có thì K<MaKho>-) + yymmdd + số thứ tự 3 chữ số.
CREATE OR REPLACE FUNCTION fun_GetCodePhieuBH(p_Ngay DATETIME, p_MaKho INT) RETURNS VARCHAR(20)
READS SQL DATA
BEGIN
  DECLARE v_Prefix VARCHAR(20);
  DECLARE v_So INT;
  SET v_Prefix = CONCAT(IFNULL((SELECT Prefix FROM ConfigPhieuBanHang
      WHERE MaKho = p_MaKho AND IFNULL(Prefix, '') <> '' ORDER BY MaConfig LIMIT 1),
    CONCAT('K', p_MaKho, '-')), DATE_FORMAT(p_Ngay, '%y%m%d'));
  SELECT IFNULL(MAX(CAST(SUBSTRING(Code, CHAR_LENGTH(v_Prefix) + 1) AS UNSIGNED)), 0) + 1 INTO v_So
  FROM PhieuBanHang WHERE Code LIKE CONCAT(v_Prefix, '%')
    AND SUBSTRING(Code, CHAR_LENGTH(v_Prefix) + 1) REGEXP '^[0-9]+$';
  RETURN CONCAT(v_Prefix, IF(v_So < 1000, LPAD(v_So, 3, '0'), v_So));
END //

-- Giá trị một dòng theo tiền tệ của phiếu (công thức ở đầu tệp).
CREATE OR REPLACE FUNCTION fun_GiaTriDongBH(p_SLBan DOUBLE, p_Gia DOUBLE, p_Tax DOUBLE, p_LoaiCK INT,
  p_ChietKhau DOUBLE) RETURNS DOUBLE
DETERMINISTIC
BEGIN
  RETURN p_SLBan * p_Gia * (1 + IFNULL(p_Tax, 0))
    - IF(p_LoaiCK = 0, p_SLBan * p_Gia * IFNULL(p_ChietKhau, 0), IFNULL(p_ChietKhau, 0));
END //

-- Giá trị phiếu bán hàng theo tiền tệ của phiếu, tính từ các dòng.
CREATE OR REPLACE FUNCTION fun_GiaTriPhieuBH(p_MaPhieuBH BIGINT) RETURNS DOUBLE
READS SQL DATA
BEGIN
  RETURN (SELECT IFNULL(SUM(fun_GiaTriDongBH(SLBan, Gia, Tax, LoaiCK, ChietKhau)), 0)
    FROM ChiTietPhieuBanHang WHERE MaPhieuBH = p_MaPhieuBH);
END //

-- Giá trị bút toán X<code> của phiếu, quy ra VND (so với Mua trong CheckXPhieuBH).
CREATE OR REPLACE FUNCTION fun_getgiatrix(p_MaPhieuBH BIGINT) RETURNS DOUBLE
READS SQL DATA
BEGIN
  RETURN (SELECT IFNULL(SUM(C.GiaTri * IF(P.MaTienTe = 1, 1, P.TyGia)), 0)
    FROM Phieu P JOIN ChiTietPhieu C ON C.MaPhieu = P.MaPhieu
    WHERE P.MaCTLienQuan = p_MaPhieuBH AND P.MaLoaiPhieu = 0 AND LEFT(P.Code, 1) = 'X');
END //

-- Phiếu bán hàng còn nợ: giá trị trừ tiền đã trả trên các phiếu gắn với nó (MaCTLienQuan,
-- cùng khách hàng), quy theo tỷ giá của phiếu trả về tiền tệ của phiếu bán hàng.
CREATE OR REPLACE FUNCTION fun_BHConNo(p_MaPhieuBH BIGINT) RETURNS DOUBLE
READS SQL DATA
BEGIN
  DECLARE v_MaKH BIGINT;
  DECLARE v_MaTienTe INT;
  DECLARE v_Tra DOUBLE;
  SELECT MaKH, MaTienTe INTO v_MaKH, v_MaTienTe FROM PhieuBanHang WHERE MaPhieuBH = p_MaPhieuBH;
  SELECT IFNULL(SUM((IF(C.TKCO = '1311', C.GiaTri, 0) - IF(C.TKNO = '1311', C.GiaTri, 0))
      * CASE WHEN P.MaTienTe = v_MaTienTe THEN 1
             WHEN P.MaTienTe = 1 THEN 1 / NULLIF(P.TyGia, 0) ELSE P.TyGia END), 0) INTO v_Tra
  FROM Phieu P JOIN ChiTietPhieu C ON C.MaPhieu = P.MaPhieu
  WHERE P.MaCTLienQuan = p_MaPhieuBH AND P.MaKH = v_MaKH
    AND NOT (IFNULL(P.MaLoaiPhieu, -1) = 0 AND LEFT(IFNULL(P.Code, ''), 1) = 'X');
  RETURN fun_GiaTriPhieuBH(p_MaPhieuBH) - v_Tra;
END //

-- Nợ của khách hàng quy ra USD: các phiếu bán hàng trừ tiền đã trả trên mọi phiếu của khách
-- (VND chia tỷ giá của phiếu).
CREATE OR REPLACE FUNCTION fun_GetNoUSDKH(p_MaKH BIGINT) RETURNS DOUBLE
READS SQL DATA
BEGIN
  DECLARE v_Ban DOUBLE;
  DECLARE v_Tra DOUBLE;
  SELECT IFNULL(SUM(fun_GiaTriPhieuBH(MaPhieuBH) / IF(MaTienTe = 1, NULLIF(TyGia, 0), 1)), 0)
    INTO v_Ban FROM PhieuBanHang WHERE MaKH = p_MaKH;
  SELECT IFNULL(SUM((IF(C.TKCO = '1311', C.GiaTri, 0) - IF(C.TKNO = '1311', C.GiaTri, 0))
      / IF(P.MaTienTe = 1, NULLIF(P.TyGia, 0), 1)), 0) INTO v_Tra
  FROM Phieu P JOIN ChiTietPhieu C ON C.MaPhieu = P.MaPhieu
  WHERE P.MaKH = p_MaKH
    AND NOT (IFNULL(P.MaLoaiPhieu, -1) = 0 AND LEFT(IFNULL(P.Code, ''), 1) = 'X');
  RETURN v_Ban - v_Tra;
END //

-- Dư đầu kỳ bán hàng của một tiền tệ lúc đầu ngày: phiếu bán hàng trước ngày đó trừ tiền đã
-- trả (cùng tiền tệ) trước ngày đó.
CREATE OR REPLACE FUNCTION fun_GetDuDKBanHang(p_Ngay DATETIME, p_MaTienTe INT) RETURNS DOUBLE
READS SQL DATA
BEGIN
  DECLARE v_Ban DOUBLE;
  DECLARE v_Tra DOUBLE;
  SELECT IFNULL(SUM(fun_GiaTriPhieuBH(MaPhieuBH)), 0) INTO v_Ban
  FROM PhieuBanHang WHERE MaTienTe = p_MaTienTe AND Ngay < DATE(p_Ngay);
  SELECT IFNULL(SUM(IF(C.TKCO = '1311', C.GiaTri, 0) - IF(C.TKNO = '1311', C.GiaTri, 0)), 0)
    INTO v_Tra
  FROM Phieu P JOIN ChiTietPhieu C ON C.MaPhieu = P.MaPhieu
  WHERE P.MaTienTe = p_MaTienTe AND P.Ngay < DATE(p_Ngay)
    AND NOT (IFNULL(P.MaLoaiPhieu, -1) = 0 AND LEFT(IFNULL(P.Code, ''), 1) = 'X');
  RETURN v_Ban - v_Tra;
END //

-- Đặt giá của dòng theo giá CIF (Const.MaGiaCIF = 7) của mặt hàng, theo đơn vị của dòng như
-- MatHang_GiaBO.GetGiaQuyDoi, đổi sang tiền tệ của phiếu theo tỷ giá của phiếu.
CREATE OR REPLACE PROCEDURE usp_extend_UpdateGiaCIFPhieuBH(IN p_MaCTPhieuBH BIGINT)
BEGIN
  UPDATE ChiTietPhieuBanHang CT
    JOIN PhieuBanHang P ON P.MaPhieuBH = CT.MaPhieuBH
    JOIN MatHang MH ON MH.MaMH = CT.MaMH
    JOIN MatHang_Gia G ON G.MaMH = CT.MaMH AND G.MaGia = 7
  SET CT.Gia = CASE CT.MaDVT WHEN MH.MaDVT THEN G.GiaQuyDoi WHEN MH.MaDVT2 THEN G.GiaQuyDoi2
                 WHEN MH.MaDVT3 THEN G.GiaQuyDoi3 WHEN MH.MaDVT4 THEN G.GiaQuyDoi4 END
             * CASE WHEN G.MaTienTe = P.MaTienTe THEN 1
                    WHEN G.MaTienTe = 1 THEN 1 / NULLIF(P.TyGia, 0) ELSE P.TyGia END,
      CT.MaGia = 7, CT.NgaySua = NOW()
  WHERE CT.MaCTPhieuBH = p_MaCTPhieuBH
    AND CT.MaDVT IN (MH.MaDVT, MH.MaDVT2, MH.MaDVT3, MH.MaDVT4);
END //

-- Xóa nợ còn lại của phiếu: phiếu điều chỉnh công nợ (loại 9) Nợ 5111 / Có 1311 cho số còn
-- nợ, No của phiếu về 0; trả về số đã xóa và số còn nợ.
CREATE OR REPLACE PROCEDURE usp_extend_ClearNo(IN p_MaPhieuBH BIGINT)
BEGIN
  DECLARE v_Con DOUBLE DEFAULT fun_BHConNo(p_MaPhieuBH);
  IF v_Con <> 0 AND EXISTS (SELECT 1 FROM PhieuBanHang WHERE MaPhieuBH = p_MaPhieuBH) THEN
    INSERT INTO Phieu (Code, Ngay, MaKH, TenNguoiNopNhan, DienGiai, MaLoaiPhieu, MaTienTe,
      MaCTLienQuan, TyGia, MaNguoiTao, NgayTao, MaNguoiSua, NgaySua)
    SELECT LEFT(CONCAT('DC', Code), 20), NOW(), MaKH, '', CONCAT('Xoa no ', Code), 9, MaTienTe,
      MaPhieuBH, TyGia, MaNguoiSua, NOW(), MaNguoiSua, NOW()
    FROM PhieuBanHang WHERE MaPhieuBH = p_MaPhieuBH;
    INSERT INTO ChiTietPhieu (MaPhieu, DienGiai, GiaTri, TyGia, TKCO, TKNO, NgayTao, NgaySua)
    SELECT LAST_INSERT_ID(), '', v_Con, TyGia, '1311', '5111', NOW(), NOW()
    FROM PhieuBanHang WHERE MaPhieuBH = p_MaPhieuBH;
  END IF;
  UPDATE PhieuBanHang SET `No` = 0 WHERE MaPhieuBH = p_MaPhieuBH;
  SELECT MaPhieuBH, Code, v_Con AS DaXoa, fun_BHConNo(MaPhieuBH) AS ConNo
  FROM PhieuBanHang WHERE MaPhieuBH = p_MaPhieuBH;
END //

-- Bán hàng và thu tiền trong ngày: các phiếu bán hàng lập trong ngày hoặc có phiếu thu
-- (Const.MaLoaiPhieu_Thu = 5) trong ngày, với giá trị, số thu trong ngày (tiền tệ của phiếu)
-- và số còn nợ.
CREATE OR REPLACE PROCEDURE usp_extend_PhieuBHThu(IN p_Ngay DATETIME)
BEGIN
  SELECT B.MaPhieuBH, B.Code, B.Ngay, B.MaKH, K.TenKH, B.MaTienTe, B.TyGia,
    fun_GiaTriPhieuBH(B.MaPhieuBH) AS GiaTri,
    (SELECT IFNULL(SUM((IF(C.TKCO = '1311', C.GiaTri, 0) - IF(C.TKNO = '1311', C.GiaTri, 0))
        * CASE WHEN P.MaTienTe = B.MaTienTe THEN 1
               WHEN P.MaTienTe = 1 THEN 1 / NULLIF(P.TyGia, 0) ELSE P.TyGia END), 0)
     FROM Phieu P JOIN ChiTietPhieu C ON C.MaPhieu = P.MaPhieu
     WHERE P.MaCTLienQuan = B.MaPhieuBH AND P.MaKH = B.MaKH AND P.MaLoaiPhieu = 5
       AND DATE(P.Ngay) = DATE(p_Ngay)) AS Thu,
    fun_BHConNo(B.MaPhieuBH) AS ConNo
  FROM PhieuBanHang B LEFT JOIN KhachHang K ON K.MaKH = B.MaKH
  WHERE DATE(B.Ngay) = DATE(p_Ngay)
    OR EXISTS (SELECT 1 FROM Phieu P WHERE P.MaCTLienQuan = B.MaPhieuBH AND P.MaKH = B.MaKH
               AND P.MaLoaiPhieu = 5 AND DATE(P.Ngay) = DATE(p_Ngay))
  ORDER BY B.Code;
END //

DELIMITER ;
