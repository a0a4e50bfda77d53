-- Removes a monitor layout: its definition and groups, the access devices' layouts of that ID and the users'
-- assignments under it. p_chrUpdater and p_intLang are taken and not used.
DROP PROCEDURE IF EXISTS usp_SAM_DeleteMLO;
DELIMITER //
CREATE PROCEDURE usp_SAM_DeleteMLO(
    IN p_chrMonitorLayoutID VARCHAR(255),
    IN p_chrUpdater         VARCHAR(450),
    IN p_intLang            INT)
BEGIN
    DELETE FROM UserStaticAssignments WHERE MonitorLayoutID = TRIM(p_chrMonitorLayoutID);
    DELETE FROM MonitorLayouts WHERE MonitorLayoutID = TRIM(p_chrMonitorLayoutID);
    DELETE FROM MLOs WHERE MonitorLayoutID = TRIM(p_chrMonitorLayoutID);
END//
DELIMITER ;
