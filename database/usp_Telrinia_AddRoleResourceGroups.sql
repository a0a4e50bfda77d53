-- Gives a role one resource group.
DROP PROCEDURE IF EXISTS usp_Telrinia_AddRoleResourceGroups;
DELIMITER //
CREATE PROCEDURE usp_Telrinia_AddRoleResourceGroups(
    IN p_chrRole            VARCHAR(255),
    IN p_chrResourceGroupID VARCHAR(255),
    IN p_chrUpdater         VARCHAR(450),
    IN p_intLang            INT)
BEGIN
    INSERT IGNORE INTO RoleResourceGroups (RID, ResourceGroupID) VALUES (p_chrRole, p_chrResourceGroupID);
END//
DELIMITER ;
