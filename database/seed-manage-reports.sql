-- Seed rows of the audit log and reports (schema-manage-reports.sql): the texts of the audit messages the
-- admin console's sign-in (164-172) and schedule settings (319-335) and the API service's relayed commands
-- (1000) write, and a small sample for the reports: the roles ReportsLab and ReportsKiosk, four lab machines
-- serving them in every state, and their history for January 2020.
INSERT INTO AuditMessages (MessageID, Message) VALUES
    (164, 'Sign-in of {1} to the administrative console refused: the user name or password is incorrect.'),
    (166, 'Sign-in to the administrative console refused: the user {1} was not found in the directory.'),
    (167, 'Sign-in to the administrative console refused: the account {1} is disabled.'),
    (168, 'Sign-in to the administrative console refused: the account {1} is locked out.'),
    (169, 'Sign-in to the administrative console refused: the password of the account {1} has expired.'),
    (170, 'Sign-in to the administrative console refused: the account {1} has expired.'),
    (171, 'Sign-in to the administrative console refused: {1} is neither a local administrator nor a member of an administrative role.'),
    (172, '{1} signed in to the administrative console.'),
    (319, 'The frequency (daily or weekly) of the audit log clean-up schedule was changed.'),
    (320, 'The recurrence of the audit log clean-up schedule was changed.'),
    (321, 'The days of the week of the audit log clean-up schedule were changed.'),
    (322, 'The audit log clean-up schedule was enabled or disabled.'),
    (323, 'The times of day of the audit log clean-up schedule were changed.'),
    (324, 'The start date of the audit log clean-up schedule was changed.'),
    (325, 'The days of entries the audit log clean-up keeps were changed.'),
    (326, 'The entry types the audit log clean-up handles were changed.'),
    (327, 'The audit log clean-up option (clear only, or save to file then clear) was changed.'),
    (328, 'The folder the audit log clean-up saves to was changed.'),
    (329, 'The frequency (daily or weekly) of the resource synchronization schedule was changed.'),
    (331, 'The recurrence of the resource synchronization schedule was changed.'),
    (332, 'The days of the week of the resource synchronization schedule were changed.'),
    (333, 'The resource synchronization or history roll-up schedule was enabled or disabled.'),
    (334, 'The times of day of the resource synchronization schedule were changed.'),
    (335, 'The start date of the resource synchronization or history roll-up schedule was changed.'),
    (1000, '{2} of {3} asked by {1} failed: {4}');

INSERT INTO Roles (RID, RoleType, Description) VALUES
    ('ReportsLab', 0, 'Lab machines (report sample)'),
    ('ReportsKiosk', 0, 'Kiosk machines (report sample)');

INSERT INTO Resources (ResourceID, Hostname, Address, InternalHostName, Roles, Event, Enabled, UserName, SessionState, LastUpdate) VALUES
    ('rptlab01', 'rptlab01', '10.7.0.1', 'rptlab01', 'ReportsLab;', 1, 1, NULL, NULL, '2020-01-31 12:00:00'),
    ('rptlab02', 'rptlab02', '10.7.0.2', 'rptlab02', 'ReportsLab;ReportsKiosk;', 1, 1, 'labuser2', 0, '2020-01-31 12:00:00'),
    ('rptlab03', 'rptlab03', '10.7.0.3', 'rptlab03', 'ReportsKiosk;ReportsLab;', 1, 1, 'labuser3', 3, '2020-01-31 12:00:00'),
    ('rptlab04', 'rptlab04', '10.7.0.4', 'rptlab04', 'ReportsLab;', 2, 1, NULL, NULL, '2020-01-31 12:00:00');

INSERT INTO RoleHistory (RID, HistoryDate, Off_line, Disabled, Available, Disconnected, In_Use, Total) VALUES
    ('ReportsLab', '2020-01-10 09:00:00', 0, 0, 3, 0, 1, 4),
    ('ReportsLab', '2020-01-10 10:00:00', 0, 0, 0, 1, 3, 4),
    ('ReportsLab', '2020-01-11 09:00:00', 0, 0, 2, 0, 2, 4),
    ('ReportsKiosk', '2020-01-10 09:00:00', 0, 0, 2, 0, 0, 2),
    ('ReportsKiosk', '2020-01-11 09:00:00', 0, 0, 1, 0, 1, 2);

-- A data center with two enclosures in two racks and their power readings of 10 January 2020.
INSERT INTO DataCenters (DataCenter) VALUES ('Reports DC');
INSERT INTO Enclosures (SerialNumber, Name, Rack, DataCenterID)
SELECT 'RPTENC01', 'rpt-enc-01', 'R1', DataCenterID FROM DataCenters WHERE DataCenter = 'Reports DC'
UNION ALL
SELECT 'RPTENC02', 'rpt-enc-02', 'R2', DataCenterID FROM DataCenters WHERE DataCenter = 'Reports DC';
INSERT INTO PowerConsumption (EnclosureID, ReadingDate, Power)
SELECT e.EnclosureID, r.ReadingDate, r.Power
FROM Enclosures e
JOIN (SELECT 'RPTENC01' AS SerialNumber, '2020-01-10 09:00:00' AS ReadingDate, 2.5 AS Power
      UNION ALL SELECT 'RPTENC01', '2020-01-10 09:30:00', 3.5
      UNION ALL SELECT 'RPTENC02', '2020-01-10 09:00:00', 1.5
      UNION ALL SELECT 'RPTENC02', '2020-01-10 09:30:00', 2.5
      UNION ALL SELECT 'RPTENC01', '2020-01-10 10:00:00', 4.0) r ON r.SerialNumber = e.SerialNumber;
