-- Báo cáo doanh thu (theo mặt hàng, nhóm mặt hàng, khách hàng, tuyến, theo kỳ), chi tiết bán
-- hàng, chỉ tiêu so với doanh thu, dự báo bán hàng và bán hàng / thu tiền theo kỳ.
-- Conventions:
--  * Một dòng bán (ChiTietPhieuBanHang CT của PhieuBanHang P) có ba giá trị, quy ra VND
--    (tiền tệ 1 giữ nguyên, khác nhân TyGia của phiếu = VND cho 1 USD):
--      DoanhThuBan      = giá trị dòng, fun_GiaTriDongBH: SLBan*Gia*(1+Tax) - chiết khấu
--                         (LoaiCK 0: tỷ lệ, khác: số tiền);
--      DoanhThu CIF     = SLBan * giá CIF (MatHang_Gia, MaGia = Const.MaGiaCIF = 7) theo đơn vị
--                         của dòng (GiaQuyDoi..GiaQuyDoi4 như MatHang_GiaBO.GetGiaQuyDoi);
--      DoanhThuStandard = SLBan * giá của bảng giá ghi trên dòng (CT.MaGia), cùng cách tính.
--    Báo cáo thường: DoanhThu = DoanhThuBan. Báo cáo CIF: DoanhThu = giá CIF.
--  * Điều kiện / thứ tự do caller gửi chạy trên FROM với các alias: CT (ChiTietPhieuBanHang),
--    P (PhieuBanHang), M (MatHang), N (NhomMatHang của mặt hàng), K (KhachHang), T (Tuyen của
--    khách hàng, K.MaTuyen). Điều kiện rỗng = mọi dòng; thứ tự rỗng = không ORDER BY.
--  * Theo kỳ: NumOfPeriods kỳ liền nhau kết thúc ở kỳ hiện tại (NOW()), cột K1 (cũ nhất) ..
--    KN (kỳ hiện tại) và TongCong; Mode 2 = quý, 3 = năm, khác = tháng. Bảng thứ hai liệt kê
--    các kỳ (Ky, TuNgay, DenNgay).
--  * LoaiChiTieu (Common.LoaiChiTieu): 1 = nhóm mặt hàng gốc (MaNhomMHCha = 0) của mặt hàng,
--    2 = khách hàng, 3 = tuyến của khách hàng.

DELIMITER //

-- Helpers

-- Giá của mặt hàng trong một bảng giá cho một đơn vị, quy ra VND (0 khi không có).
CREATE OR REPLACE FUNCTION fun_GiaMHVND(p_MaMH BIGINT, p_MaGia INT, p_MaDVT INT, p_TyGia DOUBLE) RETURNS DOUBLE
READS SQL DATA
BEGIN
  DECLARE v DOUBLE;
  SELECT CASE WHEN IFNULL(p_MaDVT, 0) = 0 OR p_MaDVT = M.MaDVT THEN G.GiaQuyDoi
              WHEN p_MaDVT = M.MaDVT2 THEN G.GiaQuyDoi2 WHEN p_MaDVT = M.MaDVT3 THEN G.GiaQuyDoi3
              WHEN p_MaDVT = M.MaDVT4 THEN G.GiaQuyDoi4 ELSE 0 END
         * IF(G.MaTienTe = 1, 1, p_TyGia) INTO v
  FROM MatHang_Gia G JOIN MatHang M ON M.MaMH = G.MaMH
  WHERE G.MaMH = p_MaMH AND G.MaGia = p_MaGia ORDER BY G.MaMHGia DESC LIMIT 1;
  RETURN IFNULL(v, 0);
END //

-- Nhóm gốc (MaNhomMHCha = 0) của một nhóm mặt hàng.
CREATE OR REPLACE FUNCTION fun_NhomMHGoc(p_MaNhomMH INT) RETURNS INT
READS SQL DATA
BEGIN
  DECLARE v_Cha INT;
  DECLARE i INT DEFAULT 0;
  WHILE i < 50 DO
    SET v_Cha = NULL;
    SELECT MaNhomMHCha INTO v_Cha FROM NhomMatHang WHERE MaNhomMH = p_MaNhomMH;
    IF IFNULL(v_Cha, 0) = 0 THEN RETURN p_MaNhomMH; END IF;
    SET p_MaNhomMH = v_Cha, i = i + 1;
  END WHILE;
  RETURN p_MaNhomMH;
END //

-- Câu SELECT trên các dòng bán: {BAN}, {CIF}, {STD} trong danh sách cột là giá trị VND của
-- dòng (xem đầu file); p_Where là điều kiện của caller, p_Them điều kiện thêm.
CREATE OR REPLACE FUNCTION fun_RptSQL(p_Select TEXT, p_Where TEXT, p_Them TEXT, p_Group TEXT) RETURNS TEXT
DETERMINISTIC
BEGIN
  RETURN CONCAT('SELECT ',
    REPLACE(REPLACE(REPLACE(p_Select,
      '{BAN}', '(fun_GiaTriDongBH(CT.SLBan, CT.Gia, CT.Tax, CT.LoaiCK, CT.ChietKhau) * IF(P.MaTienTe = 1, 1, P.TyGia))'),
      '{CIF}', '(CT.SLBan * fun_GiaMHVND(CT.MaMH, 7, CT.MaDVT, P.TyGia))'),
      '{STD}', '(CT.SLBan * fun_GiaMHVND(CT.MaMH, CT.MaGia, CT.MaDVT, P.TyGia))'),
    ' FROM ChiTietPhieuBanHang CT JOIN PhieuBanHang P ON P.MaPhieuBH = CT.MaPhieuBH',
    ' LEFT JOIN MatHang M ON M.MaMH = CT.MaMH LEFT JOIN NhomMatHang N ON N.MaNhomMH = M.MaNhomMH',
    ' LEFT JOIN KhachHang K ON K.MaKH = P.MaKH LEFT JOIN Tuyen T ON T.MaTuyen = K.MaTuyen',
    ' WHERE (', IF(IFNULL(p_Where, '') = '', '1=1', p_Where), ')',
    IF(IFNULL(p_Them, '') = '', '', CONCAT(' AND ', p_Them)),
    IF(IFNULL(p_Group, '') = '', '', CONCAT(' GROUP BY ', p_Group)));
END //

-- Chạy một câu SELECT với thứ tự của caller.
CREATE OR REPLACE PROCEDURE usp_extend_RptRun(IN p_Sql TEXT, IN p_Order TEXT)
BEGIN
  SET @rpt_sql = CONCAT(p_Sql, IF(IFNULL(p_Order, '') = '', '', CONCAT(' ORDER BY ', p_Order)));
  PREPARE rpt_stmt FROM @rpt_sql;
  EXECUTE rpt_stmt;
  DEALLOCATE PREPARE rpt_stmt;
END //

-- Số tháng của một kỳ (Mode 2 = quý, 3 = năm, khác = tháng).
CREATE OR REPLACE FUNCTION fun_RptThangKy(p_Mode INT) RETURNS INT
DETERMINISTIC
BEGIN
  RETURN CASE p_Mode WHEN 2 THEN 3 WHEN 3 THEN 12 ELSE 1 END;
END //

-- Biểu thức số kỳ (1..N, N = kỳ hiện tại) của ngày p_Cot.
CREATE OR REPLACE FUNCTION fun_RptKyExpr(p_Cot VARCHAR(50), p_Size INT, p_N INT) RETURNS TEXT
NOT DETERMINISTIC
BEGIN
  RETURN CONCAT('(', p_N, ' - (', FLOOR((YEAR(NOW()) * 12 + MONTH(NOW()) - 1) / p_Size),
    ' - FLOOR((YEAR(', p_Cot, ') * 12 + MONTH(', p_Cot, ') - 1) / ', p_Size, ')))');
END //

-- Cột p_Prefix1..N: tổng p_Expr của các dòng thuộc từng kỳ.
CREATE OR REPLACE FUNCTION fun_RptCotKy(p_KyExpr TEXT, p_Expr TEXT, p_Prefix VARCHAR(10), p_N INT) RETURNS TEXT
DETERMINISTIC
BEGIN
  DECLARE s TEXT DEFAULT '';
  DECLARE i INT DEFAULT 1;
  WHILE i <= p_N DO
    SET s = CONCAT(s, ', CAST(IFNULL(SUM(IF(', p_KyExpr, ' = ', i, ', ', p_Expr, ', 0)), 0) AS DOUBLE) ', p_Prefix, i);
    SET i = i + 1;
  END WHILE;
  RETURN s;
END //

-- Bảng các kỳ: Ky, TuNgay, DenNgay.
CREATE OR REPLACE PROCEDURE usp_extend_RptKy(IN p_Size INT, IN p_N INT)
BEGIN
  DECLARE v_Cur INT DEFAULT FLOOR((YEAR(NOW()) * 12 + MONTH(NOW()) - 1) / p_Size);
  WITH RECURSIVE ky(i) AS (SELECT 1 UNION ALL SELECT i + 1 FROM ky WHERE i < p_N)
  SELECT CAST(i AS INT) Ky, TuNgay, CAST(TuNgay + INTERVAL p_Size MONTH - INTERVAL 1 DAY AS DATETIME) DenNgay
  FROM (SELECT i, CAST(MAKEDATE(FLOOR((v_Cur - p_N + i) * p_Size / 12), 1)
          + INTERVAL ((v_Cur - p_N + i) * p_Size) MOD 12 MONTH AS DATETIME) TuNgay
        FROM ky WHERE p_N >= 1) X
  ORDER BY i;
END //

-- Doanh thu theo kỳ gộp theo p_Keys / p_Group (dùng chung cho các báo cáo TheoKy).
CREATE OR REPLACE PROCEDURE usp_extend_RptTheoKy(IN p_Mode INT, IN p_N INT, IN p_Keys TEXT, IN p_Group TEXT,
  IN p_Where TEXT, IN p_Order TEXT)
BEGIN
  DECLARE v_Size INT DEFAULT fun_RptThangKy(p_Mode);
  DECLARE v_Ky TEXT DEFAULT fun_RptKyExpr('P.Ngay', v_Size, p_N);
  CALL usp_extend_RptRun(fun_RptSQL(CONCAT(p_Keys, fun_RptCotKy(v_Ky, '{BAN}', 'K', p_N),
      ', CAST(IFNULL(SUM({BAN}), 0) AS DOUBLE) TongCong'),
    p_Where, CONCAT(v_Ky, ' BETWEEN 1 AND ', p_N), p_Group), p_Order);
  CALL usp_extend_RptKy(v_Size, p_N);
END //

-- Doanh thu theo mặt hàng

CREATE OR REPLACE PROCEDURE usp_extend_DoanhThuMatHang(IN p_WhereCondition TEXT, IN p_OrderByExpression TEXT)
BEGIN
  CALL usp_extend_RptRun(fun_RptSQL('M.MaMH, M.Code, M.TenMH, M.MaNhomMH,
      CAST(SUM(CT.SLBan) AS DOUBLE) SLBan, CAST(IFNULL(SUM({BAN}), 0) AS DOUBLE) DoanhThu',
    p_WhereCondition, '', 'M.MaMH, M.Code, M.TenMH, M.MaNhomMH'), p_OrderByExpression);
END //

CREATE OR REPLACE PROCEDURE usp_extend_DoanhThuMatHangCIF(IN p_WhereCondition TEXT, IN p_OrderByExpression TEXT)
BEGIN
  CALL usp_extend_RptRun(fun_RptSQL('M.MaMH, M.Code, M.TenMH, M.MaNhomMH,
      CAST(SUM(CT.SLBan) AS DOUBLE) SLBan, CAST(IFNULL(SUM({CIF}), 0) AS DOUBLE) DoanhThu,
      CAST(IFNULL(SUM({BAN}), 0) AS DOUBLE) DoanhThuBan, CAST(IFNULL(SUM({STD}), 0) AS DOUBLE) DoanhThuStandard',
    p_WhereCondition, '', 'M.MaMH, M.Code, M.TenMH, M.MaNhomMH'), p_OrderByExpression);
END //

-- Theo tháng trong năm p_Nam.
CREATE OR REPLACE PROCEDURE usp_extend_DoanhThuMatHangCIFTrongNam(IN p_Nam VARCHAR(10), IN p_WhereCondition TEXT, IN p_OrderByExpression TEXT)
BEGIN
  CALL usp_extend_RptRun(fun_RptSQL('M.MaMH, M.Code, M.TenMH, M.MaNhomMH, CAST(MONTH(P.Ngay) AS INT) Thang,
      CAST(SUM(CT.SLBan) AS DOUBLE) SLBan, CAST(IFNULL(SUM({CIF}), 0) AS DOUBLE) DoanhThu,
      CAST(IFNULL(SUM({BAN}), 0) AS DOUBLE) DoanhThuBan, CAST(IFNULL(SUM({STD}), 0) AS DOUBLE) DoanhThuStandard',
    p_WhereCondition, CONCAT('YEAR(P.Ngay) = ', QUOTE(p_Nam)),
    'M.MaMH, M.Code, M.TenMH, M.MaNhomMH, MONTH(P.Ngay)'), p_OrderByExpression);
END //

CREATE OR REPLACE PROCEDURE usp_extend_DoanhThuMHTheoKy(IN p_Mode INT, IN p_NumOfPeriods INT,
  IN p_WhereCondition TEXT, IN p_OrderByExpression TEXT)
BEGIN
  CALL usp_extend_RptTheoKy(p_Mode, p_NumOfPeriods, 'M.MaMH, M.Code, M.TenMH, M.MaNhomMH',
    'M.MaMH, M.Code, M.TenMH, M.MaNhomMH', p_WhereCondition, p_OrderByExpression);
END //

-- Doanh thu theo nhóm mặt hàng: mọi nhóm con trực tiếp của p_MaNhomMH (0 = nhóm gốc) với doanh
-- thu của các mặt hàng thuộc chính nhóm đó; GeneralDAL cộng thêm các nhóm con của nó.

CREATE OR REPLACE PROCEDURE usp_extend_DoanhThuNhomMH(IN p_MaNhomMH BIGINT, IN p_WhereCondition TEXT, IN p_OrderByExpression TEXT)
BEGIN
  CALL usp_extend_RptRun(CONCAT('SELECT N.MaNhomMH, N.Code, N.TenNhomMH, N.MaNhomMHCha, ',
      'CAST(IFNULL(S.SLBan, 0) AS DOUBLE) SLBan, CAST(IFNULL(S.DoanhThu, 0) AS DOUBLE) DoanhThu ',
      'FROM NhomMatHang N LEFT JOIN (',
      fun_RptSQL('M.MaNhomMH, SUM(CT.SLBan) SLBan, SUM({BAN}) DoanhThu', p_WhereCondition, '', 'M.MaNhomMH'),
      ') S ON S.MaNhomMH = N.MaNhomMH WHERE IFNULL(N.MaNhomMHCha, 0) = ', IFNULL(p_MaNhomMH, 0)),
    p_OrderByExpression);
END //

CREATE OR REPLACE PROCEDURE usp_extend_DoanhThuNhomMHCIF(IN p_MaNhomMH BIGINT, IN p_WhereCondition TEXT, IN p_OrderByExpression TEXT)
BEGIN
  CALL usp_extend_RptRun(CONCAT('SELECT N.MaNhomMH, N.Code, N.TenNhomMH, N.MaNhomMHCha, ',
      'CAST(IFNULL(S.SLBan, 0) AS DOUBLE) SLBan, CAST(IFNULL(S.DoanhThu, 0) AS DOUBLE) DoanhThu, ',
      'CAST(IFNULL(S.DoanhThuBan, 0) AS DOUBLE) DoanhThuBan, CAST(IFNULL(S.DoanhThuStandard, 0) AS DOUBLE) DoanhThuStandard ',
      'FROM NhomMatHang N LEFT JOIN (',
      fun_RptSQL('M.MaNhomMH, SUM(CT.SLBan) SLBan, SUM({CIF}) DoanhThu, SUM({BAN}) DoanhThuBan, SUM({STD}) DoanhThuStandard',
        p_WhereCondition, '', 'M.MaNhomMH'),
      ') S ON S.MaNhomMH = N.MaNhomMH WHERE IFNULL(N.MaNhomMHCha, 0) = ', IFNULL(p_MaNhomMH, 0)),
    p_OrderByExpression);
END //

-- Mỗi nhóm con có đủ 12 tháng (GeneralDAL cộng các nhóm con vào đúng dòng tháng).
CREATE OR REPLACE PROCEDURE usp_extend_DoanhThuNhomMHCIFTrongNam(IN p_MaNhomMH BIGINT, IN p_Nam VARCHAR(10),
  IN p_WhereCondition TEXT, IN p_OrderByExpression TEXT)
BEGIN
  CALL usp_extend_RptRun(CONCAT('SELECT N.MaNhomMH, N.Code, N.TenNhomMH, N.MaNhomMHCha, TH.Thang, ',
      'CAST(IFNULL(S.SLBan, 0) AS DOUBLE) SLBan, CAST(IFNULL(S.DoanhThu, 0) AS DOUBLE) DoanhThu, ',
      'CAST(IFNULL(S.DoanhThuBan, 0) AS DOUBLE) DoanhThuBan, CAST(IFNULL(S.DoanhThuStandard, 0) AS DOUBLE) DoanhThuStandard ',
      'FROM NhomMatHang N CROSS JOIN (SELECT 1 Thang UNION ALL SELECT 2 UNION ALL SELECT 3 UNION ALL SELECT 4 ',
      'UNION ALL SELECT 5 UNION ALL SELECT 6 UNION ALL SELECT 7 UNION ALL SELECT 8 UNION ALL SELECT 9 ',
      'UNION ALL SELECT 10 UNION ALL SELECT 11 UNION ALL SELECT 12) TH LEFT JOIN (',
      fun_RptSQL('M.MaNhomMH, MONTH(P.Ngay) Thang, SUM(CT.SLBan) SLBan, SUM({CIF}) DoanhThu, SUM({BAN}) DoanhThuBan, SUM({STD}) DoanhThuStandard',
        p_WhereCondition, CONCAT('YEAR(P.Ngay) = ', QUOTE(p_Nam)), 'M.MaNhomMH, MONTH(P.Ngay)'),
      ') S ON S.MaNhomMH = N.MaNhomMH AND S.Thang = TH.Thang WHERE IFNULL(N.MaNhomMHCha, 0) = ', IFNULL(p_MaNhomMH, 0)),
    IF(IFNULL(p_OrderByExpression, '') = '', 'N.MaNhomMH, TH.Thang', p_OrderByExpression));
END //

-- Doanh thu theo khách hàng

CREATE OR REPLACE PROCEDURE usp_extend_DoanhThuKhachHang(IN p_WhereCondition TEXT, IN p_OrderByExpression TEXT)
BEGIN
  CALL usp_extend_RptRun(fun_RptSQL('P.MaKH, K.Code, K.TenKH, K.MaTuyen, T.TenTuyen,
      CAST(SUM(CT.SLBan) AS DOUBLE) SLBan, CAST(IFNULL(SUM({BAN}), 0) AS DOUBLE) DoanhThu',
    p_WhereCondition, '', 'P.MaKH, K.Code, K.TenKH, K.MaTuyen, T.TenTuyen'), p_OrderByExpression);
END //

CREATE OR REPLACE PROCEDURE usp_extend_DoanhThuKhachHangCIF(IN p_WhereCondition TEXT, IN p_OrderByExpression TEXT)
BEGIN
  CALL usp_extend_RptRun(fun_RptSQL('P.MaKH, K.Code, K.TenKH, K.MaTuyen, T.TenTuyen,
      CAST(SUM(CT.SLBan) AS DOUBLE) SLBan, CAST(IFNULL(SUM({CIF}), 0) AS DOUBLE) DoanhThu,
      CAST(IFNULL(SUM({BAN}), 0) AS DOUBLE) DoanhThuBan, CAST(IFNULL(SUM({STD}), 0) AS DOUBLE) DoanhThuStandard',
    p_WhereCondition, '', 'P.MaKH, K.Code, K.TenKH, K.MaTuyen, T.TenTuyen'), p_OrderByExpression);
END //

CREATE OR REPLACE PROCEDURE usp_extend_DoanhThuKHCIFTrongNam(IN p_Nam VARCHAR(10), IN p_WhereCondition TEXT, IN p_OrderByExpression TEXT)
BEGIN
  CALL usp_extend_RptRun(fun_RptSQL('P.MaKH, K.Code, K.TenKH, K.MaTuyen, T.TenTuyen, CAST(MONTH(P.Ngay) AS INT) Thang,
      CAST(SUM(CT.SLBan) AS DOUBLE) SLBan, CAST(IFNULL(SUM({CIF}), 0) AS DOUBLE) DoanhThu,
      CAST(IFNULL(SUM({BAN}), 0) AS DOUBLE) DoanhThuBan, CAST(IFNULL(SUM({STD}), 0) AS DOUBLE) DoanhThuStandard',
    p_WhereCondition, CONCAT('YEAR(P.Ngay) = ', QUOTE(p_Nam)),
    'P.MaKH, K.Code, K.TenKH, K.MaTuyen, T.TenTuyen, MONTH(P.Ngay)'), p_OrderByExpression);
END //

CREATE OR REPLACE PROCEDURE usp_extend_DoanhThuKHTheoKy(IN p_Mode INT, IN p_NumOfPeriods INT,
  IN p_WhereCondition TEXT, IN p_OrderByExpression TEXT)
BEGIN
  CALL usp_extend_RptTheoKy(p_Mode, p_NumOfPeriods, 'P.MaKH, K.Code, K.TenKH, K.MaTuyen, T.TenTuyen',
    'P.MaKH, K.Code, K.TenKH, K.MaTuyen, T.TenTuyen', p_WhereCondition, p_OrderByExpression);
END //

-- Doanh thu theo tuyến (tuyến hiện tại của khách hàng)

CREATE OR REPLACE PROCEDURE usp_extend_DoanhThuTuyen(IN p_WhereCondition TEXT, IN p_OrderByExpression TEXT)
BEGIN
  CALL usp_extend_RptRun(fun_RptSQL('K.MaTuyen, T.TenTuyen,
      CAST(SUM(CT.SLBan) AS DOUBLE) SLBan, CAST(IFNULL(SUM({BAN}), 0) AS DOUBLE) DoanhThu',
    p_WhereCondition, '', 'K.MaTuyen, T.TenTuyen'), p_OrderByExpression);
END //

CREATE OR REPLACE PROCEDURE usp_extend_DoanhThuTuyenCIF(IN p_WhereCondition TEXT, IN p_OrderByExpression TEXT)
BEGIN
  CALL usp_extend_RptRun(fun_RptSQL('K.MaTuyen, T.TenTuyen,
      CAST(SUM(CT.SLBan) AS DOUBLE) SLBan, CAST(IFNULL(SUM({CIF}), 0) AS DOUBLE) DoanhThu,
      CAST(IFNULL(SUM({BAN}), 0) AS DOUBLE) DoanhThuBan, CAST(IFNULL(SUM({STD}), 0) AS DOUBLE) DoanhThuStandard',
    p_WhereCondition, '', 'K.MaTuyen, T.TenTuyen'), p_OrderByExpression);
END //

CREATE OR REPLACE PROCEDURE usp_extend_DoanhThuTuyenCIFTrongNam(IN p_Nam VARCHAR(10), IN p_WhereCondition TEXT, IN p_OrderByExpression TEXT)
BEGIN
  CALL usp_extend_RptRun(fun_RptSQL('K.MaTuyen, T.TenTuyen, CAST(MONTH(P.Ngay) AS INT) Thang,
      CAST(SUM(CT.SLBan) AS DOUBLE) SLBan, CAST(IFNULL(SUM({CIF}), 0) AS DOUBLE) DoanhThu,
      CAST(IFNULL(SUM({BAN}), 0) AS DOUBLE) DoanhThuBan, CAST(IFNULL(SUM({STD}), 0) AS DOUBLE) DoanhThuStandard',
    p_WhereCondition, CONCAT('YEAR(P.Ngay) = ', QUOTE(p_Nam)), 'K.MaTuyen, T.TenTuyen, MONTH(P.Ngay)'),
    p_OrderByExpression);
END //

CREATE OR REPLACE PROCEDURE usp_extend_DoanhThuTuyenTheoKy(IN p_Mode INT, IN p_NumOfPeriods INT,
  IN p_WhereCondition TEXT, IN p_OrderByExpression TEXT)
BEGIN
  CALL usp_extend_RptTheoKy(p_Mode, p_NumOfPeriods, 'K.MaTuyen, T.TenTuyen', 'K.MaTuyen, T.TenTuyen',
    p_WhereCondition, p_OrderByExpression);
END //

-- Chi tiết bán hàng: một dòng cho mỗi dòng phiếu; ThanhTien theo tiền tệ của phiếu.

CREATE OR REPLACE PROCEDURE usp_extend_ChiTietBanHang(IN p_WhereCondition TEXT, IN p_OrderByExpression TEXT)
BEGIN
  CALL usp_extend_RptRun(fun_RptSQL('CT.MaCTPhieuBH, P.MaPhieuBH, P.Code, P.Ngay, P.MaKH, K.Code CodeKH, K.TenKH,
      T.TenTuyen, CT.MaMH, M.Code CodeMH, M.TenMH, CT.MaDVT, CT.SLBan, CT.Gia, CT.Tax, CT.LoaiCK, CT.ChietKhau,
      P.MaTienTe, P.TyGia, CAST({BAN} / IF(P.MaTienTe = 1, 1, P.TyGia) AS DOUBLE) ThanhTien,
      CAST({BAN} AS DOUBLE) DoanhThu', p_WhereCondition, '', ''), p_OrderByExpression);
END //

CREATE OR REPLACE PROCEDURE usp_extend_ChiTietBanHangCIF(IN p_WhereCondition TEXT, IN p_OrderByExpression TEXT)
BEGIN
  CALL usp_extend_RptRun(fun_RptSQL('CT.MaCTPhieuBH, P.MaPhieuBH, P.Code, P.Ngay, P.MaKH, K.Code CodeKH, K.TenKH,
      T.TenTuyen, CT.MaMH, M.Code CodeMH, M.TenMH, CT.MaDVT, CT.SLBan, CT.Gia, CT.Tax, CT.LoaiCK, CT.ChietKhau,
      P.MaTienTe, P.TyGia, CAST(fun_GiaMHVND(CT.MaMH, 7, CT.MaDVT, P.TyGia) AS DOUBLE) GiaCIF,
      CAST({CIF} AS DOUBLE) DoanhThu, CAST({BAN} AS DOUBLE) DoanhThuBan, CAST({STD} AS DOUBLE) DoanhThuStandard',
    p_WhereCondition, '', ''), p_OrderByExpression);
END //

-- Theo tháng: doanh thu mỗi khách hàng / mặt hàng trong NumOfPeriods tháng gần nhất.
CREATE OR REPLACE PROCEDURE usp_extend_ChiTietBanHangTheoKy(IN p_NumOfPeriods INT, IN p_WhereCondition TEXT, IN p_OrderByExpression TEXT)
BEGIN
  CALL usp_extend_RptTheoKy(1, p_NumOfPeriods,
    'P.MaKH, K.Code CodeKH, K.TenKH, CT.MaMH, M.Code CodeMH, M.TenMH, CAST(SUM(CT.SLBan) AS DOUBLE) SLBan',
    'P.MaKH, K.Code, K.TenKH, CT.MaMH, M.Code, M.TenMH', p_WhereCondition, p_OrderByExpression);
END //

-- Chi tiết mua hàng của khách hàng trong ngày p_Ngay (các dòng bán của ngày đó).
CREATE OR REPLACE PROCEDURE usp_extend_CTMuaHang(IN p_Ngay DATETIME, IN p_WhereCondition TEXT, IN p_OrderByExpression TEXT)
BEGIN
  CALL usp_extend_RptRun(fun_RptSQL('CT.MaCTPhieuBH, P.MaPhieuBH, P.Code, P.Ngay, P.MaKH, K.Code CodeKH, K.TenKH,
      CT.MaMH, M.Code CodeMH, M.TenMH, CT.MaDVT, CT.SLBan, CT.Gia, P.MaTienTe, P.TyGia,
      CAST({BAN} / IF(P.MaTienTe = 1, 1, P.TyGia) AS DOUBLE) ThanhTien, CAST({BAN} AS DOUBLE) DoanhThu',
    p_WhereCondition, CONCAT('DATE(P.Ngay) = ', QUOTE(DATE(p_Ngay))), ''),
    IF(IFNULL(p_OrderByExpression, '') = '', 'P.Code, CT.MaCTPhieuBH', p_OrderByExpression));
END //

-- Chỉ tiêu và doanh thu theo đối tượng (LoaiChiTieu)

-- Chỉ tiêu của năm p_Nam với mã / tên đối tượng (mã bắt đầu bằng p_Code, tên chứa p_Ten; tuyến
-- không có mã: Code = TenTuyen và chỉ lọc theo tên), p_Thang NULL = mọi tháng.
CREATE OR REPLACE PROCEDURE usp_extend_ChiTieuDoiTuong(IN p_Nam INT, IN p_Thang INT, IN p_LoaiChiTieu INT,
  IN p_Code VARCHAR(200), IN p_Ten VARCHAR(200))
BEGIN
  SELECT C.MaDoiTuong, X.Code, X.Ten, C.Thang, C.Nam, C.ChiTieu
  FROM ChiTieu C JOIN (
      SELECT 1 Loai, CAST(MaNhomMH AS SIGNED) Ma, Code, TenNhomMH Ten FROM NhomMatHang
      UNION ALL SELECT 2, MaKH, Code, TenKH FROM KhachHang
      UNION ALL SELECT 3, MaTuyen, TenTuyen, TenTuyen FROM Tuyen) X
    ON X.Loai = IF(p_LoaiChiTieu IN (1, 2), p_LoaiChiTieu, 3) AND X.Ma = C.MaDoiTuong
  WHERE C.LoaiChiTieu = p_LoaiChiTieu AND C.Nam = p_Nam AND (p_Thang IS NULL OR C.Thang = p_Thang)
    AND (X.Loai = 3 OR X.Code LIKE CONCAT(IFNULL(p_Code, ''), '%'))
    AND X.Ten LIKE CONCAT('%', IFNULL(p_Ten, ''), '%')
  ORDER BY X.Code, C.MaDoiTuong, C.Thang;
END //

CREATE OR REPLACE PROCEDURE usp_extend_SelectChiTieu(IN p_Nam INT, IN p_LoaiChiTieu INT, IN p_Code VARCHAR(200), IN p_Ten VARCHAR(200))
BEGIN
  CALL usp_extend_ChiTieuDoiTuong(p_Nam, NULL, p_LoaiChiTieu, p_Code, p_Ten);
END //

CREATE OR REPLACE PROCEDURE usp_extend_SelectChiTieuThang(IN p_Nam INT, IN p_Thang INT, IN p_LoaiChiTieu INT,
  IN p_Code VARCHAR(200), IN p_Ten VARCHAR(200))
BEGIN
  CALL usp_extend_ChiTieuDoiTuong(p_Nam, IFNULL(p_Thang, 0), p_LoaiChiTieu, p_Code, p_Ten);
END //

-- Doanh thu (Sale, VND) theo đối tượng và tháng, từ tháng p_Tu đến tháng p_Den (năm*12 + tháng),
-- giá bán (p_CIF = 0) hay giá CIF (p_CIF = 1); đối tượng lọc như usp_extend_ChiTieuDoiTuong.
CREATE OR REPLACE PROCEDURE usp_extend_DoanhThuDoiTuong(IN p_Tu INT, IN p_Den INT, IN p_LoaiChiTieu INT,
  IN p_Code VARCHAR(200), IN p_Ten VARCHAR(200), IN p_CIF INT)
BEGIN
  SELECT X.MaDoiTuong, X.Nam, X.Thang, CAST(SUM(X.Sale) AS DOUBLE) Sale
  FROM (SELECT CAST(CASE p_LoaiChiTieu WHEN 1 THEN fun_NhomMHGoc(M.MaNhomMH) WHEN 2 THEN P.MaKH
                 ELSE K.MaTuyen END AS SIGNED) MaDoiTuong,
          CAST(YEAR(P.Ngay) AS INT) Nam, CAST(MONTH(P.Ngay) AS INT) Thang,
          IF(p_CIF = 1, CT.SLBan * fun_GiaMHVND(CT.MaMH, 7, CT.MaDVT, P.TyGia),
             fun_GiaTriDongBH(CT.SLBan, CT.Gia, CT.Tax, CT.LoaiCK, CT.ChietKhau) * IF(P.MaTienTe = 1, 1, P.TyGia)) Sale
        FROM ChiTietPhieuBanHang CT JOIN PhieuBanHang P ON P.MaPhieuBH = CT.MaPhieuBH
          LEFT JOIN MatHang M ON M.MaMH = CT.MaMH LEFT JOIN KhachHang K ON K.MaKH = P.MaKH
        WHERE YEAR(P.Ngay) * 12 + MONTH(P.Ngay) BETWEEN p_Tu AND p_Den) X
    JOIN (SELECT 1 Loai, CAST(MaNhomMH AS SIGNED) Ma, Code, TenNhomMH Ten FROM NhomMatHang
          UNION ALL SELECT 2, MaKH, Code, TenKH FROM KhachHang
          UNION ALL SELECT 3, MaTuyen, TenTuyen, TenTuyen FROM Tuyen) D
      ON D.Loai = IF(p_LoaiChiTieu IN (1, 2), p_LoaiChiTieu, 3) AND D.Ma = X.MaDoiTuong
  WHERE (D.Loai = 3 OR D.Code LIKE CONCAT(IFNULL(p_Code, ''), '%'))
    AND D.Ten LIKE CONCAT('%', IFNULL(p_Ten, ''), '%')
  GROUP BY X.MaDoiTuong, X.Nam, X.Thang
  ORDER BY X.MaDoiTuong, X.Nam, X.Thang;
END //

CREATE OR REPLACE PROCEDURE usp_extend_DoanhThuNam(IN p_Nam INT, IN p_LoaiChiTieu INT, IN p_Code VARCHAR(200), IN p_Ten VARCHAR(200))
BEGIN
  CALL usp_extend_DoanhThuDoiTuong(p_Nam * 12 + 1, p_Nam * 12 + 12, p_LoaiChiTieu, p_Code, p_Ten, 0);
END //

CREATE OR REPLACE PROCEDURE usp_extend_DoanhThuNamCIF(IN p_Nam1 INT, IN p_Nam2 INT, IN p_LoaiChiTieu INT,
  IN p_Code VARCHAR(200), IN p_Ten VARCHAR(200))
BEGIN
  CALL usp_extend_DoanhThuDoiTuong(p_Nam1 * 12 + 1, p_Nam2 * 12 + 12, p_LoaiChiTieu, p_Code, p_Ten, 1);
END //

CREATE OR REPLACE PROCEDURE usp_extend_DoanhThuThangCIF(IN p_Nam1 INT, IN p_Thang1 INT, IN p_Nam2 INT, IN p_Thang2 INT,
  IN p_LoaiChiTieu INT, IN p_Code VARCHAR(200), IN p_Ten VARCHAR(200))
BEGIN
  CALL usp_extend_DoanhThuDoiTuong(p_Nam1 * 12 + p_Thang1, p_Nam2 * 12 + p_Thang2, p_LoaiChiTieu, p_Code, p_Ten, 1);
END //

-- Dự báo bán hàng theo mặt hàng (mã bắt đầu bằng p_Code, tên chứa p_TenMH, điều kiện
-- p_WhereNhomMH trên M / N): DuBao = số lượng bán trung bình một tháng (đơn vị gốc) của các tháng
-- trọn vẹn trước tháng hiện tại, CongThuc 2 = 6 tháng, 3 = 12 tháng, khác = 3 tháng; TonKho
-- (fun_GetTonKho); SLDat = số lượng đặt hàng (ChiTietDatHang CT của PhieuDatHang D) thỏa
-- p_WhereSLDat; CanDat = DuBao - TonKho - SLDat, không âm.
CREATE OR REPLACE PROCEDURE usp_extend_Forecast(IN p_WhereNhomMH TEXT, IN p_WhereSLDat TEXT, IN p_Code VARCHAR(200),
  IN p_TenMH VARCHAR(200), IN p_CongThuc INT)
BEGIN
  DECLARE v_SoThang INT DEFAULT CASE p_CongThuc WHEN 2 THEN 6 WHEN 3 THEN 12 ELSE 3 END;
  DECLARE v_Cur INT DEFAULT YEAR(NOW()) * 12 + MONTH(NOW());
  SET @rpt_sql = CONCAT('SELECT F.MaMH, F.Code, F.TenMH, F.MaNhomMH, F.TenNhomMH, F.DuBao, F.TonKho, F.SLDat, ',
    'CAST(GREATEST(F.DuBao - F.TonKho - F.SLDat, 0) AS DOUBLE) CanDat FROM (',
    'SELECT M.MaMH, M.Code, M.TenMH, M.MaNhomMH, N.TenNhomMH, ',
    'CAST(IFNULL((SELECT SUM(CT.SLBan * fun_HeSoQuyDoiKho(CT.MaMH, CT.MaDVT)) FROM ChiTietPhieuBanHang CT ',
    'JOIN PhieuBanHang P ON P.MaPhieuBH = CT.MaPhieuBH WHERE CT.MaMH = M.MaMH AND YEAR(P.Ngay) * 12 + MONTH(P.Ngay) ',
    'BETWEEN ', v_Cur - v_SoThang, ' AND ', v_Cur - 1, '), 0) / ', v_SoThang, ' AS DOUBLE) DuBao, ',
    'CAST(fun_GetTonKho(M.MaMH) AS DOUBLE) TonKho, ',
    'CAST(IFNULL((SELECT SUM(CT.SoLuong) FROM ChiTietDatHang CT JOIN PhieuDatHang D ON D.MaDH = CT.MaDH ',
    'WHERE CT.MaMH = M.MaMH AND (', IF(IFNULL(p_WhereSLDat, '') = '', '1=1', p_WhereSLDat), ')), 0) AS DOUBLE) SLDat ',
    'FROM MatHang M LEFT JOIN NhomMatHang N ON N.MaNhomMH = M.MaNhomMH ',
    'WHERE (', IF(IFNULL(p_WhereNhomMH, '') = '', '1=1', p_WhereNhomMH), ') AND M.Code LIKE ',
    QUOTE(CONCAT(IFNULL(p_Code, ''), '%')), ' AND M.TenMH LIKE ', QUOTE(CONCAT('%', IFNULL(p_TenMH, ''), '%')),
    ') F ORDER BY F.Code');
  PREPARE rpt_stmt FROM @rpt_sql;
  EXECUTE rpt_stmt;
  DEALLOCATE PREPARE rpt_stmt;
END //

-- Bán hàng và thu tiền của khách hàng (mã bắt đầu bằng p_Code, tên chứa p_TenKH) trong
-- NumOfPeriods tháng gần nhất, VND: Ban1..BanN (doanh thu như trên), Thu1..ThuN (Có 131 trừ Nợ
-- 131 trên các phiếu của khách, trừ bút toán X của phiếu bán hàng và phiếu điều chỉnh công nợ
-- loại 9), TongBan, TongThu; bảng thứ hai là các kỳ.
CREATE OR REPLACE PROCEDURE usp_extend_salecollect(IN p_NumOfPeriods INT, IN p_Code VARCHAR(200), IN p_TenKH VARCHAR(200))
BEGIN
  DECLARE v_Ky TEXT DEFAULT fun_RptKyExpr('Ngay', 1, p_NumOfPeriods);
  DROP TEMPORARY TABLE IF EXISTS tmp_SaleCollect;
  CREATE TEMPORARY TABLE tmp_SaleCollect (MaKH BIGINT, Ngay DATETIME, Ban DOUBLE, Thu DOUBLE);
  INSERT INTO tmp_SaleCollect
  SELECT P.MaKH, P.Ngay, fun_GiaTriDongBH(CT.SLBan, CT.Gia, CT.Tax, CT.LoaiCK, CT.ChietKhau)
      * IF(P.MaTienTe = 1, 1, P.TyGia), 0
  FROM ChiTietPhieuBanHang CT JOIN PhieuBanHang P ON P.MaPhieuBH = CT.MaPhieuBH;
  INSERT INTO tmp_SaleCollect
  SELECT P.MaKH, P.Ngay, 0, (IF(C.TKCO LIKE '131%', C.GiaTri, 0) - IF(C.TKNO LIKE '131%', C.GiaTri, 0))
      * IF(P.MaTienTe = 1, 1, C.TyGia)
  FROM Phieu P JOIN ChiTietPhieu C ON C.MaPhieu = P.MaPhieu
  WHERE (C.TKCO LIKE '131%' OR C.TKNO LIKE '131%') AND IFNULL(P.MaLoaiPhieu, -1) <> 9
    AND NOT (IFNULL(P.MaLoaiPhieu, -1) = 0 AND LEFT(IFNULL(P.Code, ''), 1) = 'X');
  CALL usp_extend_RptRun(CONCAT('SELECT K.MaKH, K.Code, K.TenKH',
      fun_RptCotKy(v_Ky, 'S.Ban', 'Ban', p_NumOfPeriods), fun_RptCotKy(v_Ky, 'S.Thu', 'Thu', p_NumOfPeriods),
      ', CAST(SUM(S.Ban) AS DOUBLE) TongBan, CAST(SUM(S.Thu) AS DOUBLE) TongThu ',
      'FROM tmp_SaleCollect S JOIN KhachHang K ON K.MaKH = S.MaKH WHERE ', v_Ky,
      ' BETWEEN 1 AND ', p_NumOfPeriods, ' AND K.Code LIKE ', QUOTE(CONCAT(IFNULL(p_Code, ''), '%')),
      ' AND K.TenKH LIKE ', QUOTE(CONCAT('%', IFNULL(p_TenKH, ''), '%')),
      ' GROUP BY K.MaKH, K.Code, K.TenKH'), 'K.Code');
  DROP TEMPORARY TABLE tmp_SaleCollect;
  CALL usp_extend_RptKy(1, p_NumOfPeriods);
END //

DELIMITER ;
