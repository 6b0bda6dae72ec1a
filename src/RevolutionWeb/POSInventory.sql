CREATE DATABASE pos CHARACTER SET utf8mb4;
USE pos;
CREATE TABLE LanguageFormat (LangID INT PRIMARY KEY, CultureString VARCHAR(10), MaterialQtyFormat VARCHAR(20), FullDateFormat VARCHAR(30));
INSERT INTO LanguageFormat VALUES (1, 'th-TH', '#,##0.00', 'd/M/yyyy'), (2, 'en-US', '#,##0.00', 'MMMM d, yyyy');
CREATE TABLE ProductLevel (ProductLevelID INT PRIMARY KEY, ProductLevelName VARCHAR(50), OperationDate DATE);
INSERT INTO ProductLevel VALUES (1, 'Main Kitchen', CURDATE()), (2, 'Central Store', CURDATE() - INTERVAL 1 DAY), (3, 'Bar', CURDATE());
-- inventories whose stock a staff role may view
CREATE TABLE StaffRoleInventory (StaffRoleID INT, ProductLevelID INT);
INSERT INTO StaffRoleInventory VALUES (1, 1), (1, 2), (1, 3);
-- UnitRatio: base units in one count unit (UnitName)
CREATE TABLE Material (MaterialID INT PRIMARY KEY, MaterialCode VARCHAR(20), MaterialName VARCHAR(50), UnitName VARCHAR(20), UnitRatio DECIMAL(10,3));
INSERT INTO Material VALUES (1, 'M001', 'ข้าวหอมมะลิ', 'kg', 1000), (2, 'M002', 'Fish sauce, bottle', 'Bottle', 1), (3, 'M003', 'Egg', 'Tray', 30);
CREATE TABLE DocumentType (DocumentTypeID INT PRIMARY KEY, DocumentTypeName VARCHAR(30), MovementInStock INT);
INSERT INTO DocumentType VALUES (18, 'Receipt', 1), (19, 'Issue', -1), (24, 'Daily stock count', 0);
-- DocumentStatus: 1 draft, 2 approved
CREATE TABLE Document (DocumentID INT PRIMARY KEY, InventoryID INT, DocumentTypeID INT, DocumentDate DATE, DocumentStatus INT);
INSERT INTO Document VALUES (1, 1, 18, CURDATE() - INTERVAL 1 DAY, 2), (2, 1, 19, CURDATE() - INTERVAL 1 DAY, 2), (3, 1, 18, CURDATE(), 1), (4, 1, 24, CURDATE(), 1),
    (5, 2, 18, CURDATE() - INTERVAL 2 DAY, 2), (6, 2, 19, CURDATE() - INTERVAL 1 DAY, 2), (7, 3, 24, CURDATE(), 2);
-- amounts in base units; on a count (24) in count units: ProductAmount counted (-1 not yet), ProductDiscountAmount on hand
CREATE TABLE DocDetail (DocumentID INT, MaterialID INT, ProductAmount DECIMAL(14,3), ProductDiscountAmount DECIMAL(14,3) DEFAULT 0);
INSERT INTO DocDetail (DocumentID, MaterialID, ProductAmount) VALUES (1, 1, 12000), (1, 2, 10), (1, 3, 90), (2, 1, 2500), (2, 3, 15), (3, 1, 1000),
    (4, 1, 9), (4, 2, -1), (4, 3, 3), (5, 1, 1500000), (5, 3, 60), (6, 1, 250000);
INSERT INTO DocDetail VALUES (7, 2, 6, 7);
