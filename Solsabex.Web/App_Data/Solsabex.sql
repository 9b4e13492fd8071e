-- Solsabex database schema (SQLite, through the OLE DB stand-in in stubs/OleDb).
-- Column types decide the CLR types read back: SMALLINT short, INT int, TINYINT byte, DATETIME DateTime.
CREATE TABLE Solsabex_Admin (
  ID INTEGER PRIMARY KEY,
  AdminName VARCHAR(15),
  AdminPass VARCHAR(32),
  LoginIp VARCHAR(15),
  LoginTime DATETIME
);
CREATE TABLE Solsabex_Class (
  ID INTEGER PRIMARY KEY,
  ClassId VARCHAR(20),
  ClassName VARCHAR(20),
  ClassList VARCHAR(255),
  ClassPre VARCHAR(255),
  ClassSd INT DEFAULT 0,
  ClassOrder SMALLINT DEFAULT 0,
  ClassShow TINYINT DEFAULT 0,
  ClassTemp VARCHAR(50) DEFAULT 'list',
  ContentTemp VARCHAR(50) DEFAULT 'show'
);
CREATE TABLE Solsabex_Content (
  ID INTEGER PRIMARY KEY,
  ClassId SMALLINT DEFAULT 0,
  Title VARCHAR(255),
  Keyword VARCHAR(255),
  Description VARCHAR(255),
  SubTitle VARCHAR(255),
  Author VARCHAR(50),
  Introduction TEXT,
  Content TEXT,
  BigPic VARCHAR(255),
  RedirectUrl VARCHAR(255),
  Hits INT DEFAULT 0,
  IsShow TINYINT DEFAULT 0,
  IsRecommend TINYINT DEFAULT 0,
  PostTime DATETIME
);
CREATE TABLE Solsabex_Feedback (
  ID INTEGER PRIMARY KEY,
  Customer VARCHAR(50),
  Company VARCHAR(100),
  Address VARCHAR(255),
  Zip VARCHAR(20),
  Phone VARCHAR(50),
  Mobile VARCHAR(50),
  Fax VARCHAR(50),
  Subject VARCHAR(100),
  Content TEXT
);
CREATE TABLE Solsabex_Tag (
  ID INTEGER PRIMARY KEY,
  Tag VARCHAR(50),
  Title VARCHAR(100),
  Content TEXT
);
-- admin / admin888, stored as FormatInput.MD5("admin888", false)
INSERT INTO Solsabex_Admin (AdminName, AdminPass) VALUES ('admin', '7fef6171469e80d32c0559f88b377245');
INSERT INTO Solsabex_Tag (Tag, Title, Content) VALUES ('copyright', '版权信息', 'Solsabex');
