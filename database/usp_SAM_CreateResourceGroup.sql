-- Creates a resource (asset) group; an existing ID is refused. p_chrOldID, p_chrUpdater, p_intLang and
-- p_chrDomainGroups (the creator's directory groups) are taken and not used.
DROP PROCEDURE IF EXISTS usp_SAM_CreateResourceGroup;
DELIMITER //
CREATE PROCEDURE usp_SAM_CreateResourceGroup(
    IN p_chrResourceGroupID VARCHAR(255),
    IN p_chrDescription     VARCHAR(1000),
    IN p_chrOldID           VARCHAR(255),
    IN p_chrUpdater         VARCHAR(450),
    IN p_intLang            INT,
    IN p_chrDomainGroups    VARCHAR(4000))
BEGIN
    IF EXISTS (SELECT 1 FROM ResourceGroups WHERE ResourceGroupID = TRIM(p_chrResourceGroupID)) THEN
        SIGNAL SQLSTATE '45000' SET MESSAGE_TEXT = 'Stored Procedure Failed|The asset group already exists.';
    END IF;
    INSERT INTO ResourceGroups (ResourceGroupID, Description) VALUES (TRIM(p_chrResourceGroupID), p_chrDescription);
END//
DELIMITER ;
