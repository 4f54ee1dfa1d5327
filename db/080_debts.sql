-- Công nợ khách hàng: theo khách hàng và theo tuyến trong một tháng, tuổi nợ, chi tiết mua
-- hàng / trả tiền của một khách hàng. Cùng cách tính với db/060_sales.sql:
--  * Phát sinh Nợ: giá trị phiếu bán hàng (fun_GiaTriPhieuBH, tiền tệ của phiếu) và Nợ 1311
--    của các phiếu kế toán khác phiếu X; phát sinh Có: Có 1311 của các phiếu đó.
--  * Phiếu kế toán gắn với phiếu bán hàng của cùng khách hàng (MaCTLienQuan) tính theo tiền tệ
--    của phiếu bán hàng (VND chia, USD nhân tỷ giá của phiếu kế toán); không gắn thì theo
--    tiền tệ của chính nó. Tiền tệ 1 là VND, khác là USD.
--  * Tháng là MMyyyy ('012024', fun_KyThang); DUCK = DUDK + PSNO - PSCO.
--  * Điều kiện / thứ tự của caller chạy với K (KhachHang), T (Tuyen của khách hàng,
--    K.MaTuyen); điều kiện rỗng = mọi khách hàng.
--  * Tuổi nợ: số còn nợ của từng phiếu bán hàng (fun_BHConNo) theo số ngày từ ngày phiếu đến
--    hôm nay: 0-30, 31-60, 61-90, trên 90.

-- Phát sinh công nợ của khách hàng, quy về tiền tệ của khoản nợ.
CREATE OR REPLACE VIEW vCongNoKH AS
  SELECT B.MaKH, IF(B.MaTienTe = 1, 1, 2) AS MaTienTe, B.Ngay,
    fun_GiaTriPhieuBH(B.MaPhieuBH) AS PSNO, CAST(0 AS DOUBLE) AS PSCO
  FROM PhieuBanHang B
  UNION ALL
  SELECT P.MaKH, IF(IFNULL(B.MaTienTe, P.MaTienTe) = 1, 1, 2), P.Ngay,
    IF(C.TKNO = '1311', C.GiaTri, 0) * CASE WHEN B.MaPhieuBH IS NULL OR P.MaTienTe = B.MaTienTe THEN 1
      WHEN P.MaTienTe = 1 THEN 1 / NULLIF(P.TyGia, 0) ELSE P.TyGia END,
    IF(C.TKCO = '1311', C.GiaTri, 0) * CASE WHEN B.MaPhieuBH IS NULL OR P.MaTienTe = B.MaTienTe THEN 1
      WHEN P.MaTienTe = 1 THEN 1 / NULLIF(P.TyGia, 0) ELSE P.TyGia END
  FROM Phieu P JOIN ChiTietPhieu C ON C.MaPhieu = P.MaPhieu
    LEFT JOIN PhieuBanHang B ON B.MaPhieuBH = P.MaCTLienQuan AND B.MaKH = P.MaKH
  WHERE P.MaKH IS NOT NULL AND (C.TKNO = '1311' OR C.TKCO = '1311')
    AND NOT (IFNULL(P.MaLoaiPhieu, -1) = 0 AND LEFT(IFNULL(P.Code, ''), 1) = 'X');

DELIMITER //

-- tmpCongNo: số dư và phát sinh tháng p_Ky (yyyymm) của mỗi khách hàng có số khác 0.
CREATE OR REPLACE PROCEDURE usp_extend_CongNoTinh(IN p_Ky INT)
BEGIN
  DROP TEMPORARY TABLE IF EXISTS tmpCongNo;
  CREATE TEMPORARY TABLE tmpCongNo AS
    SELECT MaKH,
      CAST(SUM(IF(MaTienTe = 1 AND Ky < p_Ky, PSNO - PSCO, 0)) AS DOUBLE) DUDKVND,
      CAST(SUM(IF(MaTienTe = 1 AND Ky = p_Ky, PSNO, 0)) AS DOUBLE) PSNOVND,
      CAST(SUM(IF(MaTienTe = 1 AND Ky = p_Ky, PSCO, 0)) AS DOUBLE) PSCOVND,
      CAST(SUM(IF(MaTienTe = 1, PSNO - PSCO, 0)) AS DOUBLE) DUCKVND,
      CAST(SUM(IF(MaTienTe = 2 AND Ky < p_Ky, PSNO - PSCO, 0)) AS DOUBLE) DUDKUSD,
      CAST(SUM(IF(MaTienTe = 2 AND Ky = p_Ky, PSNO, 0)) AS DOUBLE) PSNOUSD,
      CAST(SUM(IF(MaTienTe = 2 AND Ky = p_Ky, PSCO, 0)) AS DOUBLE) PSCOUSD,
      CAST(SUM(IF(MaTienTe = 2, PSNO - PSCO, 0)) AS DOUBLE) DUCKUSD
    FROM (SELECT MaKH, MaTienTe, YEAR(Ngay) * 100 + MONTH(Ngay) AS Ky, IFNULL(PSNO, 0) AS PSNO,
            IFNULL(PSCO, 0) AS PSCO FROM vCongNoKH) V
    WHERE Ky <= p_Ky
    GROUP BY MaKH
    HAVING ABS(DUDKVND) + ABS(PSNOVND) + ABS(PSCOVND) + ABS(DUCKVND) + ABS(DUDKUSD)
      + ABS(PSNOUSD) + ABS(PSCOUSD) + ABS(DUCKUSD) > 0.000001;
END //

-- Công nợ từng khách hàng trong tháng p_Thang (GeneralDAL.Report_CongNo).
CREATE OR REPLACE PROCEDURE usp_extend_CongNo(IN p_Thang VARCHAR(10), IN p_WhereCondition TEXT, IN p_OrderByExpression TEXT)
BEGIN
  CALL usp_extend_CongNoTinh(fun_KyThang(p_Thang));
  SET @sql = CONCAT('SELECT K.MaKH, K.Code, K.TenKH, K.MaTuyen, T.TenTuyen, X.DUDKVND, X.PSNOVND, ',
    'X.PSCOVND, X.DUCKVND, X.DUDKUSD, X.PSNOUSD, X.PSCOUSD, X.DUCKUSD ',
    'FROM tmpCongNo X JOIN KhachHang K ON K.MaKH = X.MaKH LEFT JOIN Tuyen T ON T.MaTuyen = K.MaTuyen ',
    'WHERE (', IF(IFNULL(p_WhereCondition, '') = '', '1=1', p_WhereCondition), ')',
    IF(IFNULL(p_OrderByExpression, '') = '', '', CONCAT(' ORDER BY ', p_OrderByExpression)));
  PREPARE stmt FROM @sql;
  EXECUTE stmt;
  DEALLOCATE PREPARE stmt;
  DROP TEMPORARY TABLE tmpCongNo;
END //

-- Công nợ từng tuyến (tổng các khách hàng của tuyến) trong tháng p_Thang
-- (GeneralDAL.Report_CongNoTuyen).
CREATE OR REPLACE PROCEDURE usp_extend_CongNoTuyen(IN p_Thang VARCHAR(10), IN p_WhereCondition TEXT, IN p_OrderByExpression TEXT)
BEGIN
  CALL usp_extend_CongNoTinh(fun_KyThang(p_Thang));
  SET @sql = CONCAT('SELECT K.MaTuyen, T.TenTuyen, CAST(SUM(X.DUDKVND) AS DOUBLE) DUDKVND, ',
    'CAST(SUM(X.PSNOVND) AS DOUBLE) PSNOVND, CAST(SUM(X.PSCOVND) AS DOUBLE) PSCOVND, ',
    'CAST(SUM(X.DUCKVND) AS DOUBLE) DUCKVND, CAST(SUM(X.DUDKUSD) AS DOUBLE) DUDKUSD, ',
    'CAST(SUM(X.PSNOUSD) AS DOUBLE) PSNOUSD, CAST(SUM(X.PSCOUSD) AS DOUBLE) PSCOUSD, ',
    'CAST(SUM(X.DUCKUSD) AS DOUBLE) DUCKUSD ',
    'FROM tmpCongNo X JOIN KhachHang K ON K.MaKH = X.MaKH LEFT JOIN Tuyen T ON T.MaTuyen = K.MaTuyen ',
    'WHERE (', IF(IFNULL(p_WhereCondition, '') = '', '1=1', p_WhereCondition), ')',
    ' GROUP BY K.MaTuyen, T.TenTuyen',
    IF(IFNULL(p_OrderByExpression, '') = '', '', CONCAT(' ORDER BY ', p_OrderByExpression)));
  PREPARE stmt FROM @sql;
  EXECUTE stmt;
  DEALLOCATE PREPARE stmt;
  DROP TEMPORARY TABLE tmpCongNo;
END //

-- tmpTuoiNo: các phiếu bán hàng còn nợ của khách hàng thỏa bộ lọc (nhóm p_MaNhomKH và nhóm con,
-- 0: mọi nhóm; mã, tên khách hàng, tên tuyến chứa chuỗi, rỗng: mọi), với tuổi và số còn nợ.
CREATE OR REPLACE PROCEDURE usp_extend_TuoiNoTinh(IN p_MaNhomKH INT, IN p_Code VARCHAR(200),
  IN p_TenKH VARCHAR(200), IN p_TenTuyen VARCHAR(200))
BEGIN
  DROP TEMPORARY TABLE IF EXISTS tmpTuoiNo;
  CREATE TEMPORARY TABLE tmpTuoiNo AS
    SELECT * FROM (
      SELECT B.MaKH, K.MaTuyen, IF(B.MaTienTe = 1, 1, 2) AS MaTienTe,
        DATEDIFF(CURDATE(), B.Ngay) AS Tuoi, fun_BHConNo(B.MaPhieuBH) AS ConNo
      FROM PhieuBanHang B JOIN KhachHang K ON K.MaKH = B.MaKH
        LEFT JOIN Tuyen T ON T.MaTuyen = K.MaTuyen
      WHERE (IFNULL(p_MaNhomKH, 0) = 0 OR K.MaNhomKH IN (
               WITH RECURSIVE N AS (
                 SELECT MaNhomKH FROM NhomKhachHang WHERE MaNhomKH = p_MaNhomKH
                 UNION
                 SELECT C.MaNhomKH FROM NhomKhachHang C JOIN N ON C.MaNhomKHCha = N.MaNhomKH)
               SELECT MaNhomKH FROM N))
        AND (IFNULL(p_Code, '') = '' OR K.Code LIKE CONCAT('%', p_Code, '%'))
        AND (IFNULL(p_TenKH, '') = '' OR K.TenKH LIKE CONCAT('%', p_TenKH, '%'))
        AND (IFNULL(p_TenTuyen, '') = '' OR T.TenTuyen LIKE CONCAT('%', p_TenTuyen, '%'))) X
    WHERE ConNo > 0.000001;
END //

-- Tuổi nợ từng khách hàng (GeneralDAL.Report_TuoiNo).
CREATE OR REPLACE PROCEDURE usp_extend_TuoiNo(IN p_MaNhomKH INT, IN p_Code VARCHAR(200),
  IN p_TenKH VARCHAR(200), IN p_TenTuyen VARCHAR(200))
BEGIN
  CALL usp_extend_TuoiNoTinh(p_MaNhomKH, p_Code, p_TenKH, p_TenTuyen);
  SELECT K.MaKH, K.Code, K.TenKH, K.MaTuyen, T.TenTuyen,
    CAST(SUM(IF(X.MaTienTe = 1 AND X.Tuoi <= 30, X.ConNo, 0)) AS DOUBLE) Duoi30VND,
    CAST(SUM(IF(X.MaTienTe = 1 AND X.Tuoi BETWEEN 31 AND 60, X.ConNo, 0)) AS DOUBLE) Tu31Den60VND,
    CAST(SUM(IF(X.MaTienTe = 1 AND X.Tuoi BETWEEN 61 AND 90, X.ConNo, 0)) AS DOUBLE) Tu61Den90VND,
    CAST(SUM(IF(X.MaTienTe = 1 AND X.Tuoi > 90, X.ConNo, 0)) AS DOUBLE) Tren90VND,
    CAST(SUM(IF(X.MaTienTe = 1, X.ConNo, 0)) AS DOUBLE) TongVND,
    CAST(SUM(IF(X.MaTienTe = 2 AND X.Tuoi <= 30, X.ConNo, 0)) AS DOUBLE) Duoi30USD,
    CAST(SUM(IF(X.MaTienTe = 2 AND X.Tuoi BETWEEN 31 AND 60, X.ConNo, 0)) AS DOUBLE) Tu31Den60USD,
    CAST(SUM(IF(X.MaTienTe = 2 AND X.Tuoi BETWEEN 61 AND 90, X.ConNo, 0)) AS DOUBLE) Tu61Den90USD,
    CAST(SUM(IF(X.MaTienTe = 2 AND X.Tuoi > 90, X.ConNo, 0)) AS DOUBLE) Tren90USD,
    CAST(SUM(IF(X.MaTienTe = 2, X.ConNo, 0)) AS DOUBLE) TongUSD
  FROM tmpTuoiNo X JOIN KhachHang K ON K.MaKH = X.MaKH LEFT JOIN Tuyen T ON T.MaTuyen = K.MaTuyen
  GROUP BY K.MaKH, K.Code, K.TenKH, K.MaTuyen, T.TenTuyen
  ORDER BY K.Code;
  DROP TEMPORARY TABLE tmpTuoiNo;
END //

-- Tuổi nợ từng tuyến, tên tuyến chứa p_TenTuyen (GeneralDAL.Report_TuoiNoTuyen).
CREATE OR REPLACE PROCEDURE usp_extend_TuoiNoTuyen(IN p_TenTuyen VARCHAR(200))
BEGIN
  CALL usp_extend_TuoiNoTinh(0, '', '', p_TenTuyen);
  SELECT X.MaTuyen, T.TenTuyen,
    CAST(SUM(IF(X.MaTienTe = 1 AND X.Tuoi <= 30, X.ConNo, 0)) AS DOUBLE) Duoi30VND,
    CAST(SUM(IF(X.MaTienTe = 1 AND X.Tuoi BETWEEN 31 AND 60, X.ConNo, 0)) AS DOUBLE) Tu31Den60VND,
    CAST(SUM(IF(X.MaTienTe = 1 AND X.Tuoi BETWEEN 61 AND 90, X.ConNo, 0)) AS DOUBLE) Tu61Den90VND,
    CAST(SUM(IF(X.MaTienTe = 1 AND X.Tuoi > 90, X.ConNo, 0)) AS DOUBLE) Tren90VND,
    CAST(SUM(IF(X.MaTienTe = 1, X.ConNo, 0)) AS DOUBLE) TongVND,
    CAST(SUM(IF(X.MaTienTe = 2 AND X.Tuoi <= 30, X.ConNo, 0)) AS DOUBLE) Duoi30USD,
    CAST(SUM(IF(X.MaTienTe = 2 AND X.Tuoi BETWEEN 31 AND 60, X.ConNo, 0)) AS DOUBLE) Tu31Den60USD,
    CAST(SUM(IF(X.MaTienTe = 2 AND X.Tuoi BETWEEN 61 AND 90, X.ConNo, 0)) AS DOUBLE) Tu61Den90USD,
    CAST(SUM(IF(X.MaTienTe = 2 AND X.Tuoi > 90, X.ConNo, 0)) AS DOUBLE) Tren90USD,
    CAST(SUM(IF(X.MaTienTe = 2, X.ConNo, 0)) AS DOUBLE) TongUSD
  FROM tmpTuoiNo X LEFT JOIN Tuyen T ON T.MaTuyen = X.MaTuyen
  GROUP BY X.MaTuyen, T.TenTuyen
  ORDER BY T.TenTuyen;
  DROP TEMPORARY TABLE tmpTuoiNo;
END //

-- Hai bảng cho ReportDAL.CTMuaHangOfKH: các phiếu trả tiền của khách hàng (Tra = Có 1311 - Nợ
-- 1311 theo tiền tệ và tỷ giá của phiếu, MaPhieuBH = phiếu bán hàng được trả), rồi các phiếu bán
-- hàng của khách hàng với giá trị theo tiền tệ của phiếu.
CREATE OR REPLACE PROCEDURE usp_extend_CTMuaHangOfKH(IN p_MaKH BIGINT)
BEGIN
  SELECT P.MaPhieu, P.Code, P.Ngay, P.MaCTLienQuan AS MaPhieuBH, P.MaTienTe, P.TyGia,
    CAST(SUM(IF(C.TKCO = '1311', C.GiaTri, 0) - IF(C.TKNO = '1311', C.GiaTri, 0)) AS DOUBLE) AS Tra
  FROM Phieu P JOIN ChiTietPhieu C ON C.MaPhieu = P.MaPhieu
  WHERE P.MaKH = p_MaKH AND (C.TKNO = '1311' OR C.TKCO = '1311')
    AND NOT (IFNULL(P.MaLoaiPhieu, -1) = 0 AND LEFT(IFNULL(P.Code, ''), 1) = 'X')
  GROUP BY P.MaPhieu, P.Code, P.Ngay, P.MaCTLienQuan, P.MaTienTe, P.TyGia
  ORDER BY P.Ngay, P.MaPhieu;
  SELECT B.MaPhieuBH, B.Code, B.Ngay, B.MaTienTe, B.TyGia, fun_GiaTriPhieuBH(B.MaPhieuBH) AS GiaTri
  FROM PhieuBanHang B
  WHERE B.MaKH = p_MaKH
  ORDER BY B.Ngay, B.MaPhieuBH;
END //

DELIMITER ;
