-- Reports of the admin console (008). p_chrReport 'RUS' (resource usage summary, the home page): per
-- non-administrative role, its resources (Resources.Roles holds "a;b;") by state - offline (shut down,
-- Event 2), manually disabled, available, disconnected (SessionState 4), in use - and their total; Role_Name
-- holds a link to the role's resource list.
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
    IN p_intLang         INT)
BEGIN
    IF p_chrReport = 'RUS' THEN
        SELECT r.RID AS Role,
               CONCAT('<a href="/manage/manageresources.aspx?nMode=1&Role=', r.RID, '">', r.RID, '</a>') AS Role_Name,
               SUM(CASE WHEN res.ResourceID IS NOT NULL AND IFNULL(res.Event, 0) = 2 THEN 1 ELSE 0 END) AS Off_line,
               SUM(CASE WHEN IFNULL(res.Event, 0) <> 2 AND res.Enabled = 0 THEN 1 ELSE 0 END) AS Manually_Disabled,
               SUM(CASE WHEN IFNULL(res.Event, 0) <> 2 AND res.Enabled = 1 AND IFNULL(res.UserName, '') = '' THEN 1 ELSE 0 END) AS Available,
               SUM(CASE WHEN IFNULL(res.Event, 0) <> 2 AND res.Enabled = 1 AND IFNULL(res.UserName, '') <> '' AND res.SessionState = 4 THEN 1 ELSE 0 END) AS Disconnected,
               SUM(CASE WHEN IFNULL(res.Event, 0) <> 2 AND res.Enabled = 1 AND IFNULL(res.UserName, '') <> '' AND IFNULL(res.SessionState, 0) <> 4 THEN 1 ELSE 0 END) AS In_Use,
               COUNT(res.ResourceID) AS Total
        FROM Roles r
        LEFT JOIN Resources res ON LOCATE(CONCAT(';', r.RID, ';'), CONCAT(';', IFNULL(res.Roles, ''))) > 0
        WHERE r.RoleType <> 1
        GROUP BY r.RID
        ORDER BY r.RID;
    END IF;
END//
DELIMITER ;
