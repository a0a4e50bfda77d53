-- Gives a policy (by its name, as the policy editor gives it) a resource group. p_chrUpdater and p_intLang
-- are taken and not used.
DROP PROCEDURE IF EXISTS usp_sam_AddPolicyResourceGroups;
DELIMITER //
CREATE PROCEDURE usp_sam_AddPolicyResourceGroups(
    IN p_chrPolicyID        VARCHAR(255),
    IN p_chrResourceGroupID VARCHAR(255),
    IN p_chrUpdater         VARCHAR(450),
    IN p_intLang            INT)
BEGIN
    INSERT IGNORE INTO PolicyResourceGroups (PolicyID, ResourceGroupID)
    SELECT p.PolicyID, TRIM(p_chrResourceGroupID) FROM policies p
    WHERE p.DisplayName = TRIM(p_chrPolicyID);
END//
DELIMITER ;
