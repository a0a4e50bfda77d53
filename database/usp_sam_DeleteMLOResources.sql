-- Takes a user's static assignments under one monitor layout away.
DROP PROCEDURE IF EXISTS usp_sam_DeleteMLOResources;
DELIMITER //
CREATE PROCEDURE usp_sam_DeleteMLOResources(
    IN p_chrUserID          VARCHAR(450),
    IN p_chrMonitorLayoutID VARCHAR(255),
    IN p_chrUpdater         VARCHAR(450),
    IN p_intLang            INT)
BEGIN
    DELETE FROM UserStaticAssignments WHERE UserID = p_chrUserID AND MonitorLayoutID = p_chrMonitorLayoutID;
END//
DELIMITER ;
