-- Deletes a role, and with it the users' hold of it, its permissions, policy settings, resource groups and the
-- users' monitor layout places that connect to it.
-- The built-in Administrator role is refused.
DROP PROCEDURE IF EXISTS usp_Telrinia_DeleteRole;
DELIMITER //
CREATE PROCEDURE usp_Telrinia_DeleteRole(
    IN p_chrRole    VARCHAR(255),
    IN p_chrUpdater VARCHAR(450),
    IN p_intLang    INT)
BEGIN
    IF p_chrRole = 'Administrator' THEN
        SIGNAL SQLSTATE '45000' SET MESSAGE_TEXT = 'The Administrator role cannot be deleted.';
    END IF;
    DELETE FROM UserStaticAssignments WHERE IsResource = 0 AND Name = p_chrRole;
    DELETE FROM Roles WHERE RID = p_chrRole;
END//
DELIMITER ;
