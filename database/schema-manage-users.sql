-- Tables of the admin console's users and roles screens (008: manageusers, manageroles, ManageAdminAccess and
-- their popups): what an import records of a directory user, group or OU, a role's flags and policy, the
-- resource groups of roles and users, and the resources dedicated to a user.

-- An imported user, group or OU: the directory attributes the users page reads, the policy the roles page
-- gives it, and who changed it last. A user is kept under both forms of its name: an imported one under its
-- UPN (UserID) and "DOMAIN\name" (DomainUserName), a seed one under "DOMAIN:name" (UserID) and its UPN.
ALTER TABLE Users
    ADD COLUMN IF NOT EXISTS FirstName      VARCHAR(255) NULL,
    ADD COLUMN IF NOT EXISTS LastName       VARCHAR(255) NULL,
    ADD COLUMN IF NOT EXISTS Email          VARCHAR(255) NULL,
    ADD COLUMN IF NOT EXISTS Phone          VARCHAR(64)  NULL,
    ADD COLUMN IF NOT EXISTS City           VARCHAR(255) NULL,
    ADD COLUMN IF NOT EXISTS Country        VARCHAR(255) NULL,
    ADD COLUMN IF NOT EXISTS DomainUserName VARCHAR(450) NULL,
    ADD COLUMN IF NOT EXISTS UPN            VARCHAR(450) NULL,
    ADD COLUMN IF NOT EXISTS PolicyID       INT          NOT NULL DEFAULT 0,
    ADD COLUMN IF NOT EXISTS Updater        VARCHAR(450) NULL,
    ADD COLUMN IF NOT EXISTS LastUpdate     DATETIME     NULL;

-- A role's flags (enabled, public: offered in the client's role list) and the console policy it gives.
ALTER TABLE Roles
    ADD COLUMN IF NOT EXISTS Enabled    TINYINT(1)   NOT NULL DEFAULT 1,
    ADD COLUMN IF NOT EXISTS Publics    TINYINT(1)   NOT NULL DEFAULT 0,
    ADD COLUMN IF NOT EXISTS PolicyID   INT          NOT NULL DEFAULT 0,
    ADD COLUMN IF NOT EXISTS Updater    VARCHAR(450) NULL,
    ADD COLUMN IF NOT EXISTS LastUpdate DATETIME     NULL;

-- The resource (asset) groups of a role; for an administrative role, the groups its administrators manage.
CREATE TABLE RoleResourceGroups (
    RID             VARCHAR(255) NOT NULL,
    ResourceGroupID VARCHAR(255) NOT NULL,
    PRIMARY KEY (RID, ResourceGroupID),
    FOREIGN KEY (RID) REFERENCES Roles (RID) ON DELETE CASCADE
);

-- The resource groups of a user, group or OU.
CREATE TABLE UserResourceGroups (
    UserID          VARCHAR(450) NOT NULL,
    ResourceGroupID VARCHAR(255) NOT NULL,
    PRIMARY KEY (UserID, ResourceGroupID),
    FOREIGN KEY (UserID) REFERENCES Users (UserID) ON DELETE CASCADE
);

-- The resources dedicated to a user, each with a friendly name and a backup resource.
CREATE TABLE UserResources (
    UserID           VARCHAR(450) NOT NULL,
    ResourceID       VARCHAR(128) NOT NULL,
    BackupResourceID VARCHAR(128) NULL,
    FriendlyName     VARCHAR(255) NULL,
    Updater          VARCHAR(450) NULL,
    LastUpdate       DATETIME     NULL,
    PRIMARY KEY (UserID, ResourceID),
    FOREIGN KEY (UserID) REFERENCES Users (UserID) ON DELETE CASCADE
);
