-- Tables of the admin console's audit log and reports (008: Log.aspx, Reports.aspx and the report output
-- pages, PowerConsumptionReport.aspx).

-- The text of each audit message id, with {1}, {2} ... for the '|'-separated parameters an entry stores in
-- AuditLog.Description (usp_Telrinia_InsertAuditLog, usp_telrinia_logToken). An entry whose message id has
-- no text here (-1, NULL) is shown with its Description as it is.
CREATE TABLE AuditMessages (
    MessageID INT           NOT NULL PRIMARY KEY,
    Message   VARCHAR(1000) NOT NULL
);

-- The history the capacity reports read (usp_Telrinia_GetReports 'RCC' and 'RCT'): the resources of each role
-- by state at one moment, as the resource usage summary counts them from Resources (offline, manually
-- disabled, available, disconnected, in use, total). SyncDAS's scheduled history roll-up
-- (usp_telrinia_RollupHistory) adds one row per role each time it runs while HistoryEnabled is 1, and
-- removes the rows older than the days it keeps.
CREATE TABLE RoleHistory (
    HistoryID    INT          NOT NULL AUTO_INCREMENT PRIMARY KEY,
    RID          VARCHAR(255) NOT NULL,
    HistoryDate  DATETIME     NOT NULL,
    Off_line     INT          NOT NULL DEFAULT 0,
    Disabled     INT          NOT NULL DEFAULT 0,
    Available    INT          NOT NULL DEFAULT 0,
    Disconnected INT          NOT NULL DEFAULT 0,
    In_Use       INT          NOT NULL DEFAULT 0,
    Total        INT          NOT NULL DEFAULT 0,
    KEY (HistoryDate)
);

-- The power the enclosures' management processors report (kW at a moment), which the power consumption report
-- (usp_Telrinia_ReportPowerConsumption) sums up per data center or rack; EnclosureID is that of Enclosures
-- (schema-manage-datacenters.sql).
CREATE TABLE PowerConsumption (
    ReadingID   INT           NOT NULL AUTO_INCREMENT PRIMARY KEY,
    EnclosureID INT           NOT NULL,
    ReadingDate DATETIME      NOT NULL,
    Power       DECIMAL(10,3) NOT NULL,
    KEY (ReadingDate)
);
