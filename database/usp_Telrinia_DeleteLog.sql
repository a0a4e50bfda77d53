-- Deletes audit log entries: the entry p_intID (008 Log.aspx, once per selected entry; p_chrLastID marks the
-- last of them), or with no or a zero p_intID every entry (Log.aspx "delete all"), or only those of the
-- comma-separated severities p_chrTypes older than p_intKeepDays days (012 SyncDAS's scheduled clean-up).
-- p_chrUpdater, p_chrLastID and p_intLang are taken and not used.
DROP PROCEDURE IF EXISTS usp_Telrinia_DeleteLog;
DELIMITER //
CREATE PROCEDURE usp_Telrinia_DeleteLog(
    IN p_intID       INT,
    IN p_chrUpdater  VARCHAR(450),
    IN p_intLang     INT,
    IN p_chrLastID   VARCHAR(50),
    IN p_chrTypes    VARCHAR(100),
    IN p_intKeepDays INT)
BEGIN
    IF IFNULL(p_intID, 0) <> 0 THEN
        DELETE FROM AuditLog WHERE LogID = p_intID;
    ELSE
        DELETE FROM AuditLog
        WHERE (IFNULL(p_chrTypes, '') IN ('', '-1') OR FIND_IN_SET(SeverityID, REPLACE(p_chrTypes, ' ', '')) > 0)
          AND (p_intKeepDays IS NULL OR LogDate < NOW() - INTERVAL p_intKeepDays DAY);
    END IF;
END//
DELIMITER ;
