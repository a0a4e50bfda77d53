-- Gives a user, group or OU one resource group.
DROP PROCEDURE IF EXISTS usp_sam_AddUserResourceGroups;
DELIMITER //
CREATE PROCEDURE usp_sam_AddUserResourceGroups(
    IN p_chrUserID          VARCHAR(450),
    IN p_chrResourceGroupID VARCHAR(255),
    IN p_chrUpdater         VARCHAR(450),
    IN p_intLang            INT)
BEGIN
    INSERT IGNORE INTO UserResourceGroups (UserID, ResourceGroupID) VALUES (p_chrUserID, p_chrResourceGroupID);
END//
DELIMITER ;
