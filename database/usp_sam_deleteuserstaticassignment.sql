-- Removes a user's static assignments under a monitor layout (before the layout is saved again).
DROP PROCEDURE IF EXISTS usp_sam_deleteuserstaticassignment;
DELIMITER //
CREATE PROCEDURE usp_sam_deleteuserstaticassignment(
    IN p_chrUserID          VARCHAR(450),
    IN p_chrMonitorLayoutID VARCHAR(255))
BEGIN
    DELETE FROM UserStaticAssignments
    WHERE UserID = p_chrUserID AND MonitorLayoutID = p_chrMonitorLayoutID;
END//
DELIMITER ;
