-- Schema and seed data of the test database; the start script loads it into MariaDB.
CREATE DATABASE IF NOT EXISTS perftest;
CREATE USER IF NOT EXISTS 'perftest'@'localhost' IDENTIFIED BY 'perftest';
GRANT ALL ON perftest.* TO 'perftest'@'localhost';
USE perftest;

CREATE TABLE IF NOT EXISTS Customers (
  CustomerID CHAR(5) PRIMARY KEY, CompanyName VARCHAR(40) NOT NULL, ContactName VARCHAR(30),
  ContactTitle VARCHAR(30), Address VARCHAR(60), City VARCHAR(15), Region VARCHAR(15),
  PostalCode VARCHAR(10), Country VARCHAR(15), Phone VARCHAR(24), Fax VARCHAR(24));

CREATE TABLE IF NOT EXISTS Products (
  ProductID INT AUTO_INCREMENT PRIMARY KEY, ProductName VARCHAR(40) NOT NULL, SupplierID INT,
  CategoryID INT, QuantityPerUnit VARCHAR(20), UnitPrice DECIMAL(19,4), UnitsInStock SMALLINT,
  UnitsOnOrder SMALLINT, ReorderLevel SMALLINT, Discontinued TINYINT(1) NOT NULL);

CREATE TABLE IF NOT EXISTS Orders (
  OrderID INT AUTO_INCREMENT PRIMARY KEY, CustomerID CHAR(5) REFERENCES Customers(CustomerID),
  EmployeeID INT, OrderDate DATETIME, RequiredDate DATETIME, ShippedDate DATETIME, ShipVia INT,
  Freight DECIMAL(19,4), ShipName VARCHAR(40), ShipAddress VARCHAR(60), ShipCity VARCHAR(15),
  ShipRegion VARCHAR(15), ShipPostalCode VARCHAR(10), ShipCountry VARCHAR(15));

CREATE TABLE IF NOT EXISTS `Order Details` (
  OrderID INT NOT NULL REFERENCES Orders(OrderID), ProductID INT NOT NULL REFERENCES Products(ProductID),
  UnitPrice DECIMAL(19,4) NOT NULL, Quantity SMALLINT NOT NULL, Discount REAL NOT NULL,
  PRIMARY KEY (OrderID, ProductID));

INSERT IGNORE INTO Customers VALUES
  ('ALFKI', 'Alfreds Futterkiste', 'Maria Meyer', 'Sales Representative', 'Obere Str. 57', 'Berlin', NULL, '12209', 'Germany', '030-0074321', '030-0076545'),
  ('NORTS', 'Norts Trading', 'Simon Gray', 'Sales Manager', '12 Harbour Road', 'London', NULL, 'SW7 1RZ', 'UK', '(171) 555-0297', '(171) 555-3373');

INSERT IGNORE INTO Products VALUES
  (1, 'Green Tea', 1, 1, '10 boxes x 20 bags', 18, 39, 0, 10, 0),
  (2, 'Black Tea', 1, 1, '24 - 12 oz bottles', 19, 17, 40, 25, 0),
  (3, 'Herb Syrup', 1, 2, '12 - 550 ml bottles', 10, 13, 70, 25, 0),
  (4, 'Spice Mix', 2, 2, '48 - 6 oz jars', 22, 53, 0, 0, 0),
  (5, 'Gumbo Base', 2, 2, '36 boxes', 21.35, 0, 0, 0, 1),
  (6, 'Berry Spread', 3, 2, '12 - 8 oz jars', 25, 120, 0, 25, 0),
  (7, 'Dried Pears', 3, 7, '12 - 1 lb pkgs.', 30, 15, 0, 10, 0),
  (8, 'Cranberry Sauce', 3, 2, '12 - 12 oz jars', 40, 6, 0, 0, 0),
  (9, 'Beef Slices', 4, 6, '18 - 500 g pkgs.', 97, 29, 0, 0, 1),
  (10, 'Salmon Roe', 4, 8, '12 - 200 ml jars', 31, 31, 0, 0, 0),
  (11, 'Hard Cheese', 5, 4, '1 kg pkg.', 21, 22, 30, 30, 0),
  (12, 'Soft Cheese', 5, 4, '10 - 500 g pkgs.', 38, 86, 0, 0, 0),
  (13, 'Seaweed', 6, 8, '2 kg box', 6, 24, 0, 5, 0),
  (14, 'Bean Curd', 6, 7, '40 - 100 g pkgs.', 23.25, 35, 0, 0, 0),
  (15, 'Soy Sauce', 6, 2, '24 - 250 ml bottles', 15.5, 39, 0, 5, 0),
  (16, 'Oat Biscuits', 7, 3, '32 - 500 g boxes', 17.45, 29, 0, 10, 0),
  (17, 'Lamb Cuts', 7, 6, '20 - 1 kg tins', 39, 0, 0, 0, 1),
  (18, 'Tiger Prawns', 7, 8, '16 kg pkg.', 62.5, 42, 0, 0, 0),
  (19, 'Tea Cakes', 8, 3, '10 boxes x 12 pieces', 9.2, 25, 0, 5, 0);
