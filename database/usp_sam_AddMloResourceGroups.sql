-- Puts a monitor layout (defined in the console) in a resource (asset) group. p_chrUpdater and p_intLang are
-- taken and not used.
DROP PROCEDURE IF EXISTS usp_sam_AddMloResourceGroups;
DELIMITER //
CREATE PROCEDURE usp_sam_AddMloResourceGroups(
    IN p_chrMonitorLayoutId VARCHAR(255),
    IN p_chrResourceGroupID VARCHAR(255),
    IN p_chrUpdater         VARCHAR(450),
    IN p_intLang            INT)
BEGIN
    INSERT IGNORE INTO MloResourceGroups (MonitorLayoutID, ResourceGroupID)
    VALUES (TRIM(p_chrMonitorLayoutId), TRIM(p_chrResourceGroupID));
END//
DELIMITER ;
