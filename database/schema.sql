-- The product's database (MariaDB SQL; the database is created utf8mb4_general_ci, case-insensitive
-- as the code expects of SQL Server's default collation). Loaded first, then one file per stored
-- procedure, then the seed files.

-- Administrator settings: one row per setting. Read by database.QueryAdminValue (015) and by
-- usp_Telrinia_SearchAdminConfigs (003 ldapRoles, 008 admin pages).
CREATE TABLE Configuration (
    FieldName  VARCHAR(100)  NOT NULL PRIMARY KEY,
    FieldValue VARCHAR(4000) NULL
);

-- Users, groups and OUs known to the product. UserID is "DOMAIN:USER" or a UPN for a user, the
-- lowercased distinguished name for a group or OU. TypeInt: 0 user, 1 group, 2 OU.
CREATE TABLE Users (
    UserID      VARCHAR(450) NOT NULL PRIMARY KEY,
    TypeInt     INT          NOT NULL DEFAULT 0,
    DisplayName VARCHAR(255) NULL
);

-- Roles. RoleType 1 is an administrative role; the role 'Administrator' has every right.
CREATE TABLE Roles (
    RID         VARCHAR(255) NOT NULL PRIMARY KEY,
    RoleType    INT          NOT NULL DEFAULT 0,
    Description VARCHAR(1000) NULL
);

-- The roles given to a user, group or OU.
CREATE TABLE UserRoles (
    UserID VARCHAR(450) NOT NULL,
    RID    VARCHAR(255) NOT NULL,
    PRIMARY KEY (UserID, RID),
    FOREIGN KEY (UserID) REFERENCES Users (UserID) ON DELETE CASCADE,
    FOREIGN KEY (RID) REFERENCES Roles (RID) ON DELETE CASCADE
);

-- Audit and event log, written by every part (usp_Telrinia_InsertAuditLog, usp_Telrinia_log,
-- usp_telrinia_logToken).
CREATE TABLE AuditLog (
    LogID       INT           NOT NULL AUTO_INCREMENT PRIMARY KEY,
    LogDate     DATETIME      NOT NULL,
    CategoryID  INT           NULL,
    SeverityID  INT           NULL,
    MessageID   INT           NULL,
    Source      VARCHAR(450)  NULL,
    UserID      VARCHAR(450)  NULL,
    Description VARCHAR(4000) NULL
);

-- The last resynchronisation asked of each resource address (usp_telrinia_setSyncInfo).
CREATE TABLE SyncInfo (
    Address     VARCHAR(255)  NOT NULL PRIMARY KEY,
    SyncUser    VARCHAR(450)  NULL,
    SyncReason  VARCHAR(4000) NULL,
    HardSync    TINYINT(1)    NULL,
    SyncDate    DATETIME      NOT NULL
);
