-- The roles a user reaches through the resources dedicated to it (UserResources): the roles those resources
-- serve (Resources.Roles "a;b;").
DROP PROCEDURE IF EXISTS usp_telrinia_liststaticassignmentroles;
DELIMITER //
CREATE PROCEDURE usp_telrinia_liststaticassignmentroles(
    IN p_chrUserId VARCHAR(450))
BEGIN
    SELECT DISTINCT r.RID
    FROM UserResources ur
    JOIN Resources res ON res.ResourceID = ur.ResourceID
    JOIN Roles r ON LOCATE(CONCAT(';', r.RID, ';'), CONCAT(';', IFNULL(res.Roles, ''))) > 0
    WHERE ur.UserID = TRIM(p_chrUserId)
    ORDER BY r.RID;
END//
DELIMITER ;
