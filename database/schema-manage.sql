-- Tables of the admin console's frame (008, /manage): the licence keys it counts at sign-in, the
-- administrative features with their permissions, and the permissions an administrative role holds.

-- Licence keys, as usp_Telrinia_AddLicense records what the licensing library reports of a key.
CREATE TABLE Licenses (
    LicenseID      INT           NOT NULL AUTO_INCREMENT PRIMARY KEY,
    `Key`          VARCHAR(255)  NOT NULL,
    Version        VARCHAR(20)   NULL,
    Assurance      TINYINT(1)    NOT NULL DEFAULT 0,
    NumCal         INT           NOT NULL DEFAULT 0,
    ExpirationDate DATETIME      NULL,
    KeyIndex       INT           NOT NULL DEFAULT 0,
    Synchronize    INT           NOT NULL DEFAULT 0,
    Hidden         TINYINT(1)    NOT NULL DEFAULT 0,
    Updater        VARCHAR(450)  NULL,
    LastUpdate     DATETIME      NULL
);

-- The permissions of each administrative feature (TaskDescription, e.g. 'Resources'; RefConstant groups
-- them), as AdminVerification.PermissionMask reads them (Permission 'View', 'Add', 'Modify', ...).
CREATE TABLE SecurityFeatures (
    SecurityConstant INT          NOT NULL PRIMARY KEY,
    RefConstant      INT          NOT NULL,
    TaskDescription  VARCHAR(100) NOT NULL,
    Permission       VARCHAR(100) NOT NULL
);

-- The permissions an administrative role (Roles.RoleType 1) holds.
CREATE TABLE RoleSecurity (
    RID              VARCHAR(255) NOT NULL,
    SecurityConstant INT          NOT NULL,
    PermissionBit    INT          NOT NULL DEFAULT 1,
    PRIMARY KEY (RID, SecurityConstant),
    FOREIGN KEY (RID) REFERENCES Roles (RID) ON DELETE CASCADE,
    FOREIGN KEY (SecurityConstant) REFERENCES SecurityFeatures (SecurityConstant) ON DELETE CASCADE
);

-- Whether an administrator has disabled a resource (the console's resource list and home page).
ALTER TABLE Resources ADD COLUMN IF NOT EXISTS Enabled TINYINT(1) NOT NULL DEFAULT 1;
