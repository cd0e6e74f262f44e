-- Schema: settings, people, roles, customers, log, alerts.
-- Runs before schema_project.sql. Passwords are upper-case hex MD5 (Oper.MD5).

CREATE TABLE [J1_Admin] (
    [CID] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [UserName] nvarchar(50) NOT NULL,
    [Password] nvarchar(50) NOT NULL
);
-- administrator admin / admin
INSERT INTO [J1_Admin] ([UserName], [Password]) VALUES (N'admin', N'21232F297A57A5A743894A0E4A801FC3');

-- State: 1 salesman, 2 developer (DataOper.EmployeeState); Dmt, job, edu, Ps: ids of
-- J1_Department, J1_EmployeeJob, J1_Edu, J1_Role. New employees sign in with their name and 123456.
CREATE TABLE [J1_Employee] (
    [EID] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [Name] nvarchar(50) NOT NULL,
    [Password] nvarchar(50) NOT NULL DEFAULT (N'E10ADC3949BA59ABBE56E057F20F883E'),
    [Sex] nvarchar(10) NULL,
    [State] int NOT NULL DEFAULT (0),
    [Dmt] int NULL,
    [Ps] int NULL,
    [job] int NULL,
    [edu] int NULL,
    [BDate] datetime NULL,
    [IDNumber] nvarchar(50) NULL,
    [HomePhone] nvarchar(50) NULL,
    [MPhones] nvarchar(50) NULL,
    [Address] nvarchar(200) NULL,
    [Beizhu] nvarchar(max) NULL
);

-- Purview: comma list of DataOper.PurviewType numbers, e.g. "1,2,5,"
CREATE TABLE [J1_Role] (
    [CID] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [RoleName] nvarchar(50) NOT NULL,
    [Beizhu] nvarchar(500) NULL,
    [Purview] nvarchar(max) NULL
);

CREATE TABLE [J1_Department] (
    [CID] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [Type] nvarchar(50) NOT NULL
);

CREATE TABLE [J1_EmployeeJob] (
    [CID] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [Type] nvarchar(50) NOT NULL
);

CREATE TABLE [J1_Edu] (
    [CID] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [Type] nvarchar(50) NOT NULL
);

CREATE TABLE [J1_CustomerSourse] (
    [CID] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [Type] nvarchar(50) NOT NULL,
    [sort] int NOT NULL DEFAULT (0)
);

CREATE TABLE [J1_CustomerClass] (
    [CID] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [Type] nvarchar(50) NOT NULL,
    [sort] int NOT NULL DEFAULT (0)
);

CREATE TABLE [J1_CustomerIndustry] (
    [CID] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [Type] nvarchar(50) NOT NULL,
    [sort] int NOT NULL DEFAULT (0)
);

CREATE TABLE [J1_CustomerGrade] (
    [CID] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [Type] nvarchar(50) NOT NULL,
    [sort] int NOT NULL DEFAULT (0)
);

CREATE TABLE [J1_ProductClass] (
    [CID] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [Type] nvarchar(50) NOT NULL
);

CREATE TABLE [J1_SalesLeads] (
    [CID] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [Type] nvarchar(50) NOT NULL,
    [Scale] nvarchar(50) NULL
);

CREATE TABLE [J1_CustomerStage] (
    [CID] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [Type] nvarchar(50) NOT NULL
);

CREATE TABLE [J1_CustomerEvent] (
    [CID] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [Type] nvarchar(50) NOT NULL
);

-- Reminders a user hid until EndDate: AlertType is DataOper.NotAlertType, UserName the
-- @UserName cookie (-1 administrator, else EID), AlertID a comma list of ids.
CREATE TABLE [J1_NotAlert] (
    [CID] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [AlertType] int NOT NULL,
    [UserName] nvarchar(50) NOT NULL,
    [AlertID] nvarchar(max) NULL,
    [EndDate] datetime NOT NULL
);

-- CustIndustry, CustSourse, CustGrade, CustClass: ids of the settings tables; Sales: J1_Employee.EID
CREATE TABLE [J1_Customer] (
    [CID] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [CustName] nvarchar(100) NOT NULL,
    [CustIndustry] int NULL,
    [CustSourse] int NULL,
    [CustGrade] int NULL,
    [CustClass] int NULL,
    [CustPhone] nvarchar(50) NULL,
    [CustUrl] nvarchar(200) NULL,
    [CustAddress] nvarchar(200) NULL,
    [CustEMAIL] nvarchar(100) NULL,
    [CustQQ] nvarchar(50) NULL,
    [CustWW] nvarchar(50) NULL,
    [IDate] datetime NULL DEFAULT (getdate()),
    [LinkMan] nvarchar(50) NULL,
    [LinkManPhone] nvarchar(50) NULL,
    [Sales] int NULL,
    [City] nvarchar(50) NULL,
    [BZ] nvarchar(max) NULL
);

CREATE TABLE [J1_Adminlog] (
    [CID] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [UserName] nvarchar(50) NULL,
    [IDate] datetime NOT NULL DEFAULT (getdate()),
    [IPNumber] nvarchar(50) NULL,
    [OperLog] nvarchar(500) NULL
);
