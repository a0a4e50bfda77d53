-- Removes a resource (asset) group and takes it from everything put in it. p_chrUpdater and p_intLang are
-- taken and not used.
DROP PROCEDURE IF EXISTS usp_SAM_DeleteResourceGroup;
DELIMITER //
CREATE PROCEDURE usp_SAM_DeleteResourceGroup(
    IN p_chrResourceGroupID VARCHAR(255),
    IN p_chrUpdater         VARCHAR(450),
    IN p_intLang            INT)
BEGIN
    DELETE FROM RoleResourceGroups WHERE ResourceGroupID = TRIM(p_chrResourceGroupID);
    DELETE FROM UserResourceGroups WHERE ResourceGroupID = TRIM(p_chrResourceGroupID);
    DELETE FROM PolicyResourceGroups WHERE ResourceGroupID = TRIM(p_chrResourceGroupID);
    DELETE FROM ResourceGroups WHERE ResourceGroupID = TRIM(p_chrResourceGroupID);
END//
DELIMITER ;
