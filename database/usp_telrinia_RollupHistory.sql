-- SyncDAS's scheduled history roll-up (012, at the time the admin console's general settings schedule):
-- adds to RoleHistory one row per non-administrative role with its resources by state now, counted as the
-- resource usage summary counts them (usp_Telrinia_GetReports 'RUS'), and removes the rows older than
-- p_intKeepDays days. p_chrUpdater and p_intLang are taken and not used.
DROP PROCEDURE IF EXISTS usp_telrinia_RollupHistory;
DELIMITER //
CREATE PROCEDURE usp_telrinia_RollupHistory(
    IN p_chrUpdater  VARCHAR(450),
    IN p_intKeepDays INT,
    IN p_intLang     INT)
BEGIN
    INSERT INTO RoleHistory (RID, HistoryDate, Off_line, Disabled, Available, Disconnected, In_Use, Total)
    SELECT r.RID, NOW(),
           SUM(CASE WHEN res.ResourceID IS NOT NULL AND IFNULL(res.Event, 0) = 2 THEN 1 ELSE 0 END),
           SUM(CASE WHEN IFNULL(res.Event, 0) <> 2 AND res.Enabled = 0 THEN 1 ELSE 0 END),
           SUM(CASE WHEN IFNULL(res.Event, 0) <> 2 AND res.Enabled = 1 AND IFNULL(res.UserName, '') = '' THEN 1 ELSE 0 END),
           SUM(CASE WHEN IFNULL(res.Event, 0) <> 2 AND res.Enabled = 1 AND IFNULL(res.UserName, '') <> '' AND res.SessionState = 3 THEN 1 ELSE 0 END),
           SUM(CASE WHEN IFNULL(res.Event, 0) <> 2 AND res.Enabled = 1 AND IFNULL(res.UserName, '') <> '' AND IFNULL(res.SessionState, 0) <> 3 THEN 1 ELSE 0 END),
           COUNT(res.ResourceID)
    FROM Roles r
    LEFT JOIN Resources res ON LOCATE(CONCAT(';', r.RID, ';'), CONCAT(';', IFNULL(res.Roles, ''))) > 0
    WHERE r.RoleType <> 1
    GROUP BY r.RID;

    DELETE FROM RoleHistory WHERE HistoryDate < NOW() - INTERVAL p_intKeepDays DAY;
END//
DELIMITER ;
