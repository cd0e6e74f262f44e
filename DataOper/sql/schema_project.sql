-- Projects, payments, requirements, intention projects. Runs after schema.sql.

-- 合同项目
CREATE TABLE [J1_Project] (
    [CID] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [PName] nvarchar(200) NULL,
    [Amount] int NULL DEFAULT (0),
    [CustID] int NULL,
    [beginDate] datetime NULL,
    [endDate] datetime NULL,
    [PClass] int NULL,
    [LinkMan] nvarchar(50) NULL,
    [LinkManPost] nvarchar(50) NULL,
    [Others] nvarchar(500) NULL,
    [RebateBudget] int NULL DEFAULT (0),
    [BeiZhu] nvarchar(max) NULL,
    [VerifyComplete] bit NOT NULL DEFAULT (0)
);

-- 售后服务日期
CREATE TABLE [J1_ProjectService] (
    [CID] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [PID] int NOT NULL,
    [IDate] datetime NULL DEFAULT (getdate()),
    [Beizhu] nvarchar(max) NULL
);

-- 项目的开发人员
CREATE TABLE [J1_Project_Programmer] (
    [CID] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [PID] int NOT NULL,
    [EID] int NOT NULL
);

-- 项目的销售人员
CREATE TABLE [J1_ProjectSales] (
    [CID] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [PID] int NOT NULL,
    [EID] int NOT NULL
);

-- 项目收款
CREATE TABLE [J1_Payment] (
    [CID] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [PID] int NOT NULL,
    [Payment] decimal(18,2) NOT NULL DEFAULT (0),
    [IDate] datetime NULL DEFAULT (getdate()),
    [Beizhu] nvarchar(500) NULL
);

-- 功能需求（Complete: 进度录入100时置1）
CREATE TABLE [J1_FunctionDemand] (
    [CID] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [PID] int NOT NULL,
    [Content] nvarchar(max) NULL,
    [IDate] datetime NULL DEFAULT (getdate()),
    [Beizhu] nvarchar(500) NULL,
    [Complete] bit NOT NULL DEFAULT (0)
);

-- 需求附件（~/ProjectAccessory/SaveFileName）
CREATE TABLE [J1_FunctionAccessory] (
    [CID] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [FID] int NOT NULL,
    [FileName] nvarchar(255) NULL,
    [SaveFileName] nvarchar(255) NULL
);

-- 需求代码包（~/ProjectCode/FileName）
CREATE TABLE [J1_FunctionCode] (
    [CID] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [FID] int NOT NULL,
    [FileName] nvarchar(255) NULL,
    [Beizhu] nvarchar(500) NULL,
    [IDate] datetime NULL DEFAULT (getdate())
);

-- 需求开发进度（0-100）
CREATE TABLE [J1_FunctionProgress] (
    [CID] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [FID] int NOT NULL,
    [IDate] datetime NULL DEFAULT (getdate()),
    [Progress] int NOT NULL DEFAULT (0)
);

-- 意向项目
CREATE TABLE [J1_IntentionProject] (
    [CID] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [PName] nvarchar(200) NULL,
    [ICustID] int NULL,
    [PClass] int NULL,
    [budgetAmount] decimal(18,2) NULL,
    [LinkMan] nvarchar(50) NULL,
    [LinkPost] nvarchar(50) NULL,
    [Others] nvarchar(500) NULL,
    [SalesLeads] int NULL,
    [Beizhu] nvarchar(max) NULL
);

-- 意向项目回访（IDate: 回访日期，提醒依据）
CREATE TABLE [J1_IntentionProjectHF] (
    [CID] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [PID] int NOT NULL,
    [IDate] datetime NULL DEFAULT (getdate()),
    [Beizhu] nvarchar(max) NULL
);

-- 意向项目跟单
CREATE TABLE [J1_OrderSupervisor] (
    [CID] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [PID] int NOT NULL,
    [OrderSupervisor] nvarchar(100) NULL,
    [Beizhu] nvarchar(500) NULL
);
