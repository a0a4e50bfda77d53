-- Puts a resource in a resource (asset) group. p_chrUpdater and p_intLang are taken and not used.
DROP PROCEDURE IF EXISTS usp_sam_AddResourceResourceGroups;
DELIMITER //
CREATE PROCEDURE usp_sam_AddResourceResourceGroups(
    IN p_chrResourceID      VARCHAR(128),
    IN p_chrResourceGroupID VARCHAR(255),
    IN p_chrUpdater         VARCHAR(450),
    IN p_intLang            INT)
BEGIN
    INSERT IGNORE INTO ResourceResourceGroups (ResourceID, ResourceGroupID)
    VALUES (TRIM(p_chrResourceID), TRIM(p_chrResourceGroupID));
END//
DELIMITER ;
