-- Kho (warehouses) with its standard procedures, and the Configuration table that
-- GeneralDAL.GetField / UpdateField read and write with text commands.

CREATE TABLE IF NOT EXISTS Kho (
  MaKho INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  TenKho VARCHAR(200),
  MaNguoiTao INT,
  NgayTao DATETIME,
  MaNguoiSua INT,
  NgaySua DATETIME
);

CREATE TABLE IF NOT EXISTS Configuration (
  FieldName VARCHAR(100) NOT NULL PRIMARY KEY,
  value TEXT
);

DELIMITER //

CREATE OR REPLACE PROCEDURE usp_InsertKho(
  IN p_TenKho VARCHAR(200), IN p_MaNguoiTao INT, OUT p_NgayTao DATETIME,
  IN p_MaNguoiSua INT, OUT p_NgaySua DATETIME, OUT p_MaKho INT)
BEGIN
  SET p_NgayTao = NOW(), p_NgaySua = NOW();
  INSERT INTO Kho (TenKho, MaNguoiTao, NgayTao, MaNguoiSua, NgaySua)
  VALUES (p_TenKho, p_MaNguoiTao, p_NgayTao, p_MaNguoiSua, p_NgaySua);
  SET p_MaKho = LAST_INSERT_ID();
END //

CREATE OR REPLACE PROCEDURE usp_UpdateKho(
  IN p_MaKho INT, IN p_TenKho VARCHAR(200), IN p_MaNguoiTao INT, IN p_MaNguoiSua INT,
  OUT p_NgaySua DATETIME)
BEGIN
  SET p_NgaySua = NOW();
  UPDATE Kho SET TenKho = p_TenKho, MaNguoiTao = p_MaNguoiTao, MaNguoiSua = p_MaNguoiSua,
    NgaySua = p_NgaySua
  WHERE MaKho = p_MaKho;
END //

CREATE OR REPLACE PROCEDURE usp_DeleteKho(IN p_MaKho INT)
BEGIN
  DELETE FROM Kho WHERE MaKho = p_MaKho;
END //

CREATE OR REPLACE PROCEDURE usp_SelectKho(IN p_MaKho INT)
BEGIN
  SELECT MaKho, TenKho, MaNguoiTao, NgayTao, MaNguoiSua, NgaySua FROM Kho WHERE MaKho = p_MaKho;
END //

CREATE OR REPLACE PROCEDURE usp_SelectKhosAll()
BEGIN
  SELECT MaKho, TenKho, MaNguoiTao, NgayTao, MaNguoiSua, NgaySua FROM Kho;
END //

CREATE OR REPLACE PROCEDURE usp_SelectKhosDynamic(IN p_WhereCondition VARCHAR(500), IN p_OrderByExpression VARCHAR(250))
BEGIN
  SET @sql = CONCAT('SELECT MaKho, TenKho, MaNguoiTao, NgayTao, MaNguoiSua, NgaySua FROM Kho WHERE ',
    p_WhereCondition, IF(IFNULL(p_OrderByExpression, '') = '', '', CONCAT(' ORDER BY ', p_OrderByExpression)));
  PREPARE stmt FROM @sql;
  EXECUTE stmt;
  DEALLOCATE PREPARE stmt;
END //

CREATE OR REPLACE PROCEDURE usp_DeleteKhosDynamic(IN p_WhereCondition VARCHAR(500))
BEGIN
  SET @sql = CONCAT('DELETE FROM Kho WHERE ', p_WhereCondition);
  PREPARE stmt FROM @sql;
  EXECUTE stmt;
  DEALLOCATE PREPARE stmt;
END //

DELIMITER ;
