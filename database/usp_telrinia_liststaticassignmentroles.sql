-- The roles a user (either form of its name) reaches through the resources dedicated to it (UserResources): the
-- roles those resources serve (Resources.Roles "a;b;").
DROP PROCEDURE IF EXISTS usp_telrinia_liststaticassignmentroles;
DELIMITER //
CREATE PROCEDURE usp_telrinia_liststaticassignmentroles(
    IN p_chrUserId VARCHAR(450))
BEGIN
    SELECT DISTINCT r.RID
    FROM UserResources ur
    JOIN Resources res ON res.ResourceID = ur.ResourceID
    JOIN Roles r ON LOCATE(CONCAT(';', r.RID, ';'), CONCAT(';', IFNULL(res.Roles, ''))) > 0
    WHERE ur.UserID IN (SELECT u.UserID FROM Users u WHERE TRIM(p_chrUserId) IN (u.UserID, u.UPN, REPLACE(u.DomainUserName, '\\', ':')))
    ORDER BY r.RID;
END//
DELIMITER ;
