-- Tables of the admin console's policies and web client screens (008, /manage: managepolicies.aspx,
-- pop_HPolicies.aspx, pop_mergedpolicies.aspx, ManageWebClient.aspx).

-- Connection policies by name; 'Global Policy' applies to every session.
CREATE TABLE policies (
    PolicyID    INT          NOT NULL AUTO_INCREMENT PRIMARY KEY,
    DisplayName VARCHAR(255) NOT NULL UNIQUE,
    Updater     VARCHAR(450) NULL,
    LastUpdate  DATETIME     NULL
);

-- The settings a policy can hold, as the policy editor shows them: ControlType 1 drop-down (its items in
-- PolicyFieldOptions), 2 text box, 3 check box ("1" on), 4 label; grouped by GroupName in SortOrder;
-- ToggleItem/ToggleValue: the check box field whose state enables this one (0 none). EngFieldName names the
-- setting in code (RDP6REDIRECTDRIVES holds the drive filter "X:n;...", CONNECTIONWARNINGCOLOR 0xAARRGGBB).
CREATE TABLE PolicyFields (
    FieldID      INT           NOT NULL PRIMARY KEY,
    FieldName    VARCHAR(255)  NOT NULL,
    EngFieldName VARCHAR(100)  NOT NULL,
    ControlType  INT           NOT NULL,
    GroupName    VARCHAR(100)  NOT NULL,
    SortOrder    INT           NOT NULL,
    HelpText     VARCHAR(1000) NOT NULL DEFAULT '',
    ToggleItem   INT           NOT NULL DEFAULT 0,
    ToggleValue  VARCHAR(20)   NOT NULL DEFAULT ''
);

-- The items of a drop-down field: Value is shown, EngValue stored ('' = the client's default).
CREATE TABLE PolicyFieldOptions (
    FieldID   INT          NOT NULL,
    SortOrder INT          NOT NULL,
    Value     VARCHAR(255) NOT NULL,
    EngValue  VARCHAR(100) NOT NULL,
    PRIMARY KEY (FieldID, SortOrder),
    FOREIGN KEY (FieldID) REFERENCES PolicyFields (FieldID) ON DELETE CASCADE
);

-- Session protocols (as SessionProtocol numbers) and the fields that apply to each.
CREATE TABLE Protocols (
    ProtocolID   INT          NOT NULL PRIMARY KEY,
    ProtocolName VARCHAR(100) NOT NULL
);

CREATE TABLE PolicyFieldProtocols (
    FieldID    INT NOT NULL,
    ProtocolID INT NOT NULL,
    PRIMARY KEY (FieldID, ProtocolID),
    FOREIGN KEY (FieldID) REFERENCES PolicyFields (FieldID) ON DELETE CASCADE,
    FOREIGN KEY (ProtocolID) REFERENCES Protocols (ProtocolID) ON DELETE CASCADE
);

-- What a policy sets: a field's value ('' leaves it to the client) and whether the client may change it.
CREATE TABLE PolicyValues (
    PolicyID   INT           NOT NULL,
    FieldID    INT           NOT NULL,
    Value      VARCHAR(1000) NOT NULL DEFAULT '',
    NoOverride TINYINT(1)    NOT NULL DEFAULT 0,
    PRIMARY KEY (PolicyID, FieldID),
    FOREIGN KEY (PolicyID) REFERENCES policies (PolicyID) ON DELETE CASCADE,
    FOREIGN KEY (FieldID) REFERENCES PolicyFields (FieldID) ON DELETE CASCADE
);

-- The resource groups (asset groups) a policy is limited to.
CREATE TABLE PolicyResourceGroups (
    PolicyID        INT          NOT NULL,
    ResourceGroupID VARCHAR(255) NOT NULL,
    PRIMARY KEY (PolicyID, ResourceGroupID),
    FOREIGN KEY (PolicyID) REFERENCES policies (PolicyID) ON DELETE CASCADE
);

-- Administrator settings kept per language (the web client's message of the day, 'motd'): LCID 0 holds a
-- setting for every language.
ALTER TABLE Configuration ADD COLUMN IF NOT EXISTS LCID INT NOT NULL DEFAULT 0,
    DROP PRIMARY KEY, ADD PRIMARY KEY (FieldName, LCID);

-- The order the smart card providers are offered in (the console's WebClientCSP01, WebClientCSP02, ...).
ALTER TABLE WebClientCSP ADD COLUMN IF NOT EXISTS Position INT NULL;
