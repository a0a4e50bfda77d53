-- The resource (asset) groups of a monitor layout.
DROP PROCEDURE IF EXISTS usp_sam_SearchMloResourceGroups;
DELIMITER //
CREATE PROCEDURE usp_sam_SearchMloResourceGroups(
    IN p_chrMonitorLayoutID VARCHAR(255))
BEGIN
    SELECT g.ResourceGroupID, IFNULL(g.Description, '') AS Description
    FROM MloResourceGroups mg JOIN ResourceGroups g ON g.ResourceGroupID = mg.ResourceGroupID
    WHERE mg.MonitorLayoutID = TRIM(p_chrMonitorLayoutID)
    ORDER BY g.ResourceGroupID;
END//
DELIMITER ;
