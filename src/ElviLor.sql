CREATE TABLE AccountBooks (
    Key INTEGER PRIMARY KEY AUTOINCREMENT,
    Name nvarchar(64),
    Memo nvarchar(512)
);
CREATE TABLE CashFlows (
    Key INTEGER PRIMARY KEY AUTOINCREMENT,
    Type int NOT NULL,
    Category int NOT NULL,
    Amount decimal NOT NULL,
    Date datetime NOT NULL,
    ProjectId int NOT NULL,
    StaffId int NOT NULL,
    AccountBookId int NOT NULL,
    Memo nvarchar(512)
);
CREATE TABLE Currents (
    Key INTEGER PRIMARY KEY AUTOINCREMENT,
    Type int NOT NULL,
    Date datetime NOT NULL,
    Amount decimal NOT NULL,
    ProjectId int NOT NULL,
    Memo nvarchar(512)
);
CREATE TABLE KeyValues (
    Key INTEGER PRIMARY KEY AUTOINCREMENT,
    Type int NOT NULL,
    Value nvarchar(32),
    Memo nvarchar(512)
);
CREATE TABLE Projects (
    Key INTEGER PRIMARY KEY AUTOINCREMENT,
    Name nvarchar(64),
    StartDate datetime NOT NULL,
    ContractSum int NOT NULL,
    EndDate datetime NOT NULL,
    Sum int NOT NULL,
    Status int NOT NULL,
    Memo nvarchar(512)
);
CREATE TABLE Staffs (
    Key INTEGER PRIMARY KEY AUTOINCREMENT,
    Name nvarchar(64),
    Memo nvarchar(512)
);
