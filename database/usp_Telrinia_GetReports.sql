-- Reports of the admin console (008: the home page, Reports.aspx's output pages formReportGrid and
-- formReportChart), per non-administrative role, for the roles p_txtRoleXML names
-- ('<Parameters ><Roles Role=".." />...</Parameters>', HTML-encoded; none = every role) that are enabled
-- (p_intStatus 1) or not (0) and public (p_intRoleType 1) or not (0); -1 or NULL = either. Role_Name holds a
-- link to the role's resource list.
-- 'RUS' (resource usage summary): the role's resources now (Resources.Roles holds "a;b;") by state - offline
-- (shut down, Event 2), manually disabled, available, disconnected (SessionState 3), in use - and their
-- total. p_intLogicalCount 1 counts a resource in every role it serves (logical), else in its first role
-- only (physical).
-- 'RCC' (role capacity summary) over the history (RoleHistory) from p_chrFrom to p_chrTo (yyyy/mm/dd, both
-- days included; no To = until now): the fewest available resources and that as a percentage of the role's
-- resources, the most consumed (in use or disconnected) and that percentage, and how many times none was
-- available. Only roles whose minimum available percentage is at or below p_chrMinThreshold or whose maximum
-- consumed percentage is at or above p_chrMaxThreshold are listed (both thresholds empty: every role).
-- 'RCT' (role capacity trend): the same figures for the same roles per p_chrTimeInterval (hour, day, week,
-- month) - the period's start in Date and its hour, day, week and month, the percentages also as fractions
-- (Min_AvailableP, Max_ConsumedP) - then a second result with the roles.
-- p_intRCType, p_intRawData, p_chrGraph and p_intLang are taken and not used.
DROP PROCEDURE IF EXISTS usp_Telrinia_GetReports;
DELIMITER //
CREATE PROCEDURE usp_Telrinia_GetReports(
    IN p_chrReport       VARCHAR(10),
    IN p_chrFrom         VARCHAR(50),
    IN p_chrTo           VARCHAR(50),
    IN p_intStatus       INT,
    IN p_intRoleType     INT,
    IN p_chrMinThreshold VARCHAR(20),
    IN p_chrMaxThreshold VARCHAR(20),
    IN p_intLogicalCount INT,
    IN p_txtRoleXML      LONGTEXT,
    IN p_intRCType       INT,
    IN p_chrTimeInterval VARCHAR(10),
    IN p_intRawData      INT,
    IN p_chrGraph        VARCHAR(50),
    IN p_intLang         INT)
BEGIN
    DECLARE v_roles INT;
    DECLARE i INT DEFAULT 1;
    DECLARE v_from DATETIME;
    DECLARE v_to DATETIME;
    DECLARE v_min INT;
    DECLARE v_max INT;

    DROP TEMPORARY TABLE IF EXISTS tmp_ReportRoles;
    CREATE TEMPORARY TABLE tmp_ReportRoles (RID VARCHAR(255) NOT NULL PRIMARY KEY);
    SET v_roles = IFNULL(ExtractValue(p_txtRoleXML, 'count(/Parameters/Roles)'), 0);
    WHILE i <= v_roles DO
        INSERT IGNORE INTO tmp_ReportRoles VALUES (REPLACE(REPLACE(REPLACE(REPLACE(REPLACE(
            ExtractValue(p_txtRoleXML, CONCAT('/Parameters/Roles[', i, ']/@Role')),
            '&lt;', '<'), '&gt;', '>'), '&quot;', '"'), '&#39;', ''''), '&amp;', '&'));
        SET i = i + 1;
    END WHILE;

    IF p_chrReport = 'RUS' THEN
        SELECT r.RID AS Role,
               CONCAT('<a href="/manage/manageresources.aspx?nMode=1&Role=', r.RID, '">', r.RID, '</a>') AS Role_Name,
               SUM(CASE WHEN res.ResourceID IS NOT NULL AND IFNULL(res.Event, 0) = 2 THEN 1 ELSE 0 END) AS Off_line,
               SUM(CASE WHEN IFNULL(res.Event, 0) <> 2 AND res.Enabled = 0 THEN 1 ELSE 0 END) AS Manually_Disabled,
               SUM(CASE WHEN IFNULL(res.Event, 0) <> 2 AND res.Enabled = 1 AND IFNULL(res.UserName, '') = '' THEN 1 ELSE 0 END) AS Available,
               SUM(CASE WHEN IFNULL(res.Event, 0) <> 2 AND res.Enabled = 1 AND IFNULL(res.UserName, '') <> '' AND res.SessionState = 3 THEN 1 ELSE 0 END) AS Disconnected,
               SUM(CASE WHEN IFNULL(res.Event, 0) <> 2 AND res.Enabled = 1 AND IFNULL(res.UserName, '') <> '' AND IFNULL(res.SessionState, 0) <> 3 THEN 1 ELSE 0 END) AS In_Use,
               COUNT(res.ResourceID) AS Total
        FROM Roles r
        LEFT JOIN Resources res ON IF(IFNULL(p_intLogicalCount, 0) <> 0,
            LOCATE(CONCAT(';', r.RID, ';'), CONCAT(';', IFNULL(res.Roles, ''))) > 0,
            SUBSTRING_INDEX(res.Roles, ';', 1) = r.RID)
        WHERE r.RoleType <> 1
          AND (IFNULL(p_intStatus, -1) = -1 OR r.Enabled = p_intStatus)
          AND (IFNULL(p_intRoleType, -1) = -1 OR r.Publics = p_intRoleType)
          AND (v_roles = 0 OR r.RID IN (SELECT RID FROM tmp_ReportRoles))
        GROUP BY r.RID
        ORDER BY r.RID;
    ELSEIF p_chrReport IN ('RCC', 'RCT') THEN
        SET v_from = CAST(NULLIF(p_chrFrom, '') AS DATE);
        SET v_to = IFNULL(CAST(NULLIF(p_chrTo, '') AS DATE) + INTERVAL 1 DAY, NOW());
        SET v_min = CAST(NULLIF(p_chrMinThreshold, '') AS SIGNED);
        SET v_max = CAST(NULLIF(p_chrMaxThreshold, '') AS SIGNED);

        DROP TEMPORARY TABLE IF EXISTS tmp_ReportRCC;
        CREATE TEMPORARY TABLE tmp_ReportRCC AS
            SELECT h.RID AS Role,
                   CONCAT('<a href="/manage/manageresources.aspx?nMode=1&Role=', h.RID, '">', h.RID, '</a>') AS Role_Name,
                   ROUND(MIN(h.Available * 100 / h.Total)) AS Min_Available_P,
                   MIN(h.Available) AS Min_Available,
                   ROUND(MAX((h.In_Use + h.Disconnected) * 100 / h.Total)) AS Max_Consumed_P,
                   MAX(h.In_Use + h.Disconnected) AS Max_Consumed,
                   SUM(h.Available = 0) AS Out_of_Resource
            FROM RoleHistory h
            JOIN Roles r ON r.RID = h.RID AND r.RoleType <> 1
            WHERE h.Total > 0
              AND (IFNULL(p_intStatus, -1) = -1 OR r.Enabled = p_intStatus)
              AND (IFNULL(p_intRoleType, -1) = -1 OR r.Publics = p_intRoleType)
              AND (v_from IS NULL OR h.HistoryDate >= v_from) AND h.HistoryDate < v_to
              AND (v_roles = 0 OR h.RID IN (SELECT RID FROM tmp_ReportRoles))
            GROUP BY h.RID
            HAVING (v_min IS NULL AND v_max IS NULL) OR Min_Available_P <= v_min OR Max_Consumed_P >= v_max;

        IF p_chrReport = 'RCC' THEN
            SELECT * FROM tmp_ReportRCC ORDER BY Role;
        ELSE
            SELECT HOUR(b.Bucket) AS hour, DAYOFMONTH(b.Bucket) AS day, WEEK(b.Bucket, 3) AS week, MONTH(b.Bucket) AS month,
                   DATE_FORMAT(b.Bucket, '%Y/%m/%d') AS Date, b.RID AS Role,
                   CONCAT('<a href="/manage/manageresources.aspx?nMode=1&Role=', b.RID, '">', b.RID, '</a>') AS Role_Name,
                   ROUND(MIN(b.Available / b.Total), 2) AS Min_AvailableP,
                   ROUND(MIN(b.Available * 100 / b.Total)) AS Min_Available_P,
                   MIN(b.Available) AS Min_Available,
                   ROUND(MAX((b.In_Use + b.Disconnected) / b.Total), 2) AS Max_ConsumedP,
                   ROUND(MAX((b.In_Use + b.Disconnected) * 100 / b.Total)) AS Max_Consumed_P,
                   MAX(b.In_Use + b.Disconnected) AS Max_Consumed,
                   SUM(b.Available = 0) AS Out_of_Resource
            FROM (SELECT h.*, CAST(CASE p_chrTimeInterval
                                       WHEN 'hour' THEN DATE_FORMAT(h.HistoryDate, '%Y-%m-%d %H:00:00')
                                       WHEN 'week' THEN DATE(h.HistoryDate) - INTERVAL WEEKDAY(h.HistoryDate) DAY
                                       WHEN 'month' THEN DATE_FORMAT(h.HistoryDate, '%Y-%m-01')
                                       ELSE DATE(h.HistoryDate) END AS DATETIME) AS Bucket
                  FROM RoleHistory h
                  WHERE h.Total > 0
                    AND (v_from IS NULL OR h.HistoryDate >= v_from) AND h.HistoryDate < v_to
                    AND h.RID IN (SELECT Role FROM tmp_ReportRCC)) b
            GROUP BY b.RID, b.Bucket
            ORDER BY b.RID, b.Bucket;

            SELECT Role FROM tmp_ReportRCC ORDER BY Role;
        END IF;
        DROP TEMPORARY TABLE tmp_ReportRCC;
    END IF;
    DROP TEMPORARY TABLE tmp_ReportRoles;
END//
DELIMITER ;
