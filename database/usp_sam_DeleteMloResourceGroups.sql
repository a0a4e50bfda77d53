-- Takes a monitor layout out of all its resource (asset) groups (before they are given again). p_chrUpdater
-- and p_intLang are taken and not used.
DROP PROCEDURE IF EXISTS usp_sam_DeleteMloResourceGroups;
DELIMITER //
CREATE PROCEDURE usp_sam_DeleteMloResourceGroups(
    IN p_chrMonitorLayoutId VARCHAR(255),
    IN p_chrUpdater         VARCHAR(450),
    IN p_intLang            INT)
BEGIN
    DELETE FROM MloResourceGroups WHERE MonitorLayoutID = TRIM(p_chrMonitorLayoutId);
END//
DELIMITER ;
