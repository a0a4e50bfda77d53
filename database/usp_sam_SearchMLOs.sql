-- The monitor layouts: those defined in the console and those access devices saved through the API service
-- (MonitorLayouts), or the one p_chrMonitorLayoutID names, that the administrative roles p_chrAdminRole (comma
-- list) manage ('Administrator' or NULL everything, others the layouts in no group or in a group of theirs).
-- p_intLang is taken and not used.
DROP PROCEDURE IF EXISTS usp_sam_SearchMLOs;
DELIMITER //
CREATE PROCEDURE usp_sam_SearchMLOs(
    IN p_chrMonitorLayoutID VARCHAR(255),
    IN p_chrAdminRole       VARCHAR(4000),
    IN p_intLang            INT)
BEGIN
    SELECT l.MonitorLayoutID, IFNULL(l.Description, '') AS Description,
           IFNULL((SELECT GROUP_CONCAT(g.ResourceGroupID ORDER BY g.ResourceGroupID SEPARATOR ';')
                   FROM MloResourceGroups g WHERE g.MonitorLayoutID = l.MonitorLayoutID), '') AS ResourceGroupIDs
    FROM (SELECT MonitorLayoutID, Description FROM MLOs
          UNION
          SELECT DISTINCT m.MonitorLayoutID, NULL FROM MonitorLayouts m
          WHERE NOT EXISTS (SELECT 1 FROM MLOs o WHERE o.MonitorLayoutID = m.MonitorLayoutID)) l
    WHERE (IFNULL(p_chrMonitorLayoutID, '') = '' OR l.MonitorLayoutID = TRIM(p_chrMonitorLayoutID))
      AND (p_chrAdminRole IS NULL OR FIND_IN_SET('Administrator', p_chrAdminRole) > 0
           OR NOT EXISTS (SELECT 1 FROM MloResourceGroups g WHERE g.MonitorLayoutID = l.MonitorLayoutID)
           OR EXISTS (SELECT 1 FROM MloResourceGroups g JOIN RoleResourceGroups rg ON rg.ResourceGroupID = g.ResourceGroupID
                      WHERE g.MonitorLayoutID = l.MonitorLayoutID AND FIND_IN_SET(rg.RID, p_chrAdminRole) > 0))
    ORDER BY l.MonitorLayoutID;
END//
DELIMITER ;
