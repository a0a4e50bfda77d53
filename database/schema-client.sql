-- Tables of the client web service (004, /client): the resources users are redirected to, the policy a
-- role's sessions get and the smart card providers the web client offers. Read by usp_telrinia_getredirect
-- and sam_webclientcfg.

-- The resources (managed machines), by resource ID, with the host name and the addresses (space-separated)
-- users are sent to; what their agents report of them (the roles they serve, their protocols, the
-- logged-on user ...) is added by schema-resources.sql.
CREATE TABLE Resources (
    ResourceID VARCHAR(128)  NOT NULL PRIMARY KEY,
    Hostname   VARCHAR(64)   NULL,
    Address    VARCHAR(255)  NULL
);

-- The session policy of a role. OverallBits holds the allowed settings, OverrideBits those the
-- client may change (bit values as TelriniaServiceClient.CopyPolicy reads them); NULL or -1 in the
-- other columns leaves a setting to the client.
CREATE TABLE RolePolicies (
    RID                   VARCHAR(255) NOT NULL PRIMARY KEY,
    OverrideBits          INT          NOT NULL DEFAULT 0,
    OverallBits           BIGINT       NOT NULL DEFAULT 0,
    ScreenDepth           INT          NULL,
    SmartSizing           INT          NULL,
    FullScreen            INT          NULL,
    EffectiveX            INT          NULL,
    EffectiveY            INT          NULL,
    ConnWarningColor      VARCHAR(20)  NULL,
    ImageCodecQuality     VARCHAR(20)  NULL,
    SoundLocation         INT          NULL,
    AudioQuality          VARCHAR(20)  NULL,
    KeysLocation          INT          NULL,
    HotkeySequence        VARCHAR(50)  NULL,
    ErrorTimeout          VARCHAR(20)  NULL,
    WarningTimeout        VARCHAR(20)  NULL,
    DialogTimeout         VARCHAR(20)  NULL,
    DriveFilter           VARCHAR(255) NULL,
    WindowBorders         VARCHAR(20)  NULL,
    WindowSnapping        VARCHAR(20)  NULL,
    LoggingEnabled        VARCHAR(20)  NULL,
    LogLevel              VARCHAR(20)  NULL,
    LogFilename           VARCHAR(255) NULL,
    LogFileMaxSize        VARCHAR(20)  NULL,
    LogNumBackups         VARCHAR(20)  NULL,
    AudioFollowsFocus     VARCHAR(20)  NULL,
    ScreenUpdateAlgorithm VARCHAR(20)  NULL,
    PromptCredentials     VARCHAR(20)  NULL,
    SendCadToSender       VARCHAR(20)  NULL,
    SendFirstKeyToSender  VARCHAR(20)  NULL,
    SendCaeAsCad          VARCHAR(20)  NULL,
    KeyRepeat             VARCHAR(20)  NULL,
    UsbRemoteEnabled      VARCHAR(20)  NULL,
    Restart               VARCHAR(20)  NULL,
    Logoff                VARCHAR(20)  NULL,
    Powercycle            VARCHAR(20)  NULL,
    Microphone            VARCHAR(20)  NULL,
    MatchClientDisplays   VARCHAR(20)  NULL,
    FOREIGN KEY (RID) REFERENCES Roles (RID) ON DELETE CASCADE
);

-- Smart card cryptographic service providers the web client lists.
CREATE TABLE WebClientCSP (
    CSP VARCHAR(255) NOT NULL PRIMARY KEY
);
