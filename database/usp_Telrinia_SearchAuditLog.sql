-- Audit log entries, newest first (008 Log.aspx; 012 SyncDAS before its scheduled log clean-up). Filters, each
-- left out when NULL or empty: category (0 = all), types (comma-separated severities 1 error, 2 warning,
-- 3 information; -1 = all), a text the message, its parameters or the user contain, the days From and To
-- (yyyy/mm/dd, both included) and KeepDays (only entries older than that many days). Called without
-- parameters it returns every entry. Description is the message text of the entry's message id with {1} to
-- {4} filled in from the '|'-separated MsgParameters (a {n} past the last value stays), as the console's
-- ReplaceStringParams fills them, or the entry's own text when the id has none. At most 1000
-- entries come back; the second result's LimitExceed is then 1000, else 0. p_intLang is taken and not used.
-- Type, Source, UserID, DateTime and Description come in the order SyncDAS's export writes its rows.
DROP PROCEDURE IF EXISTS usp_Telrinia_SearchAuditLog;
DELIMITER //
CREATE PROCEDURE usp_Telrinia_SearchAuditLog(
    IN p_intCategory    INT,
    IN p_chrTypes       VARCHAR(100),
    IN p_chrDescription VARCHAR(4000),
    IN p_chrTo          VARCHAR(50),
    IN p_chrFrom        VARCHAR(50),
    IN p_intLang        INT,
    IN p_intKeepDays    INT)
BEGIN
    DECLARE v_limit INT DEFAULT 1000;
    DECLARE v_count INT;

    DROP TEMPORARY TABLE IF EXISTS tmp_AuditLog;
    CREATE TEMPORARY TABLE tmp_AuditLog AS
        SELECT l.LogID, l.LogDate, l.SeverityID, l.CategoryID, l.UserID,
               IFNULL(m.Message, IFNULL(l.Description, '')) AS Description,
               IF(m.Message IS NULL, '', IFNULL(l.Description, '')) AS MsgParameters
        FROM AuditLog l
        LEFT JOIN AuditMessages m ON m.MessageID = l.MessageID
        WHERE (IFNULL(p_intCategory, 0) = 0 OR l.CategoryID = p_intCategory)
          AND (IFNULL(p_chrTypes, '') IN ('', '-1') OR FIND_IN_SET(l.SeverityID, REPLACE(p_chrTypes, ' ', '')) > 0)
          AND (IFNULL(p_chrDescription, '') = ''
               OR LOCATE(p_chrDescription, CONCAT_WS(' ', m.Message, l.Description, l.UserID)) > 0)
          AND (IFNULL(p_chrFrom, '') = '' OR l.LogDate >= CAST(p_chrFrom AS DATE))
          AND (IFNULL(p_chrTo, '') = '' OR l.LogDate < CAST(p_chrTo AS DATE) + INTERVAL 1 DAY)
          AND (p_intKeepDays IS NULL OR l.LogDate < NOW() - INTERVAL p_intKeepDays DAY);

    UPDATE tmp_AuditLog SET Description = REPLACE(REPLACE(REPLACE(REPLACE(Description,
        '{1}', SUBSTRING_INDEX(MsgParameters, '|', 1)),
        '{2}', IF(LENGTH(MsgParameters) - LENGTH(REPLACE(MsgParameters, '|', '')) < 1, '{2}',
                  SUBSTRING_INDEX(SUBSTRING_INDEX(MsgParameters, '|', 2), '|', -1))),
        '{3}', IF(LENGTH(MsgParameters) - LENGTH(REPLACE(MsgParameters, '|', '')) < 2, '{3}',
                  SUBSTRING_INDEX(SUBSTRING_INDEX(MsgParameters, '|', 3), '|', -1))),
        '{4}', IF(LENGTH(MsgParameters) - LENGTH(REPLACE(MsgParameters, '|', '')) < 3, '{4}',
                  SUBSTRING_INDEX(SUBSTRING_INDEX(MsgParameters, '|', 4), '|', -1)));

    SELECT COUNT(*) INTO v_count FROM tmp_AuditLog;

    SELECT LogID AS ID, MsgParameters,
           CASE SeverityID WHEN 1 THEN 'Error' WHEN 2 THEN 'Warning' WHEN 3 THEN 'Information' ELSE '' END AS Type,
           CASE SeverityID WHEN 1 THEN 'Error' WHEN 2 THEN 'Warning' WHEN 3 THEN 'Information' ELSE '' END AS TypeDescription,
           CASE CategoryID WHEN 1 THEN 'Directory connection' WHEN 2 THEN 'Directory service'
                           WHEN 3 THEN 'Management service' ELSE '' END AS Source,
           IFNULL(UserID, '') AS UserID,
           DATE_FORMAT(LogDate, '%Y/%m/%d') AS Date,
           DATE_FORMAT(LogDate, '%H:%i:%s') AS Time,
           DATE_FORMAT(LogDate, '%Y/%m/%d %H:%i:%s') AS DateTime, Description
    FROM tmp_AuditLog
    ORDER BY LogDate DESC, LogID DESC
    LIMIT v_limit;

    SELECT IF(v_count > v_limit, v_limit, 0) AS LimitExceed;

    DROP TEMPORARY TABLE tmp_AuditLog;
END//
DELIMITER ;
