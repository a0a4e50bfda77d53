-- Takes every resource group from a role (before its new ones are added one by one).
DROP PROCEDURE IF EXISTS usp_Telrinia_DeleteRoleResourceGroups;
DELIMITER //
CREATE PROCEDURE usp_Telrinia_DeleteRoleResourceGroups(
    IN p_chrRole    VARCHAR(255),
    IN p_chrUpdater VARCHAR(450),
    IN p_intLang    INT)
BEGIN
    DELETE FROM RoleResourceGroups WHERE RID = p_chrRole;
END//
DELIMITER ;
