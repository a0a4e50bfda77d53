-- Changes the resource (asset) group p_chrOldID: its description and, when p_chrResourceGroupID differs, its ID
-- (carried to everything put in it); an ID another group has is refused. p_chrUpdater, p_intLang and
-- p_chrDomainGroups are taken and not used.
DROP PROCEDURE IF EXISTS usp_SAM_UpdateResourceGroup;
DELIMITER //
CREATE PROCEDURE usp_SAM_UpdateResourceGroup(
    IN p_chrResourceGroupID VARCHAR(255),
    IN p_chrDescription     VARCHAR(1000),
    IN p_chrOldID           VARCHAR(255),
    IN p_chrUpdater         VARCHAR(450),
    IN p_intLang            INT,
    IN p_chrDomainGroups    VARCHAR(4000))
BEGIN
    IF TRIM(p_chrResourceGroupID) <> TRIM(p_chrOldID)
       AND EXISTS (SELECT 1 FROM ResourceGroups WHERE ResourceGroupID = TRIM(p_chrResourceGroupID)) THEN
        SIGNAL SQLSTATE '45000' SET MESSAGE_TEXT = 'Stored Procedure Failed|The asset group already exists.';
    END IF;
    UPDATE ResourceGroups SET ResourceGroupID = TRIM(p_chrResourceGroupID), Description = p_chrDescription
    WHERE ResourceGroupID = TRIM(p_chrOldID);
    UPDATE RoleResourceGroups SET ResourceGroupID = TRIM(p_chrResourceGroupID) WHERE ResourceGroupID = TRIM(p_chrOldID);
    UPDATE UserResourceGroups SET ResourceGroupID = TRIM(p_chrResourceGroupID) WHERE ResourceGroupID = TRIM(p_chrOldID);
    UPDATE PolicyResourceGroups SET ResourceGroupID = TRIM(p_chrResourceGroupID) WHERE ResourceGroupID = TRIM(p_chrOldID);
END//
DELIMITER ;
