-- Takes every resource group from a policy (by its name, as the policy editor gives it). p_chrUpdater and
-- p_intLang are taken and not used.
DROP PROCEDURE IF EXISTS usp_sam_DeletePolicyResourceGroups;
DELIMITER //
CREATE PROCEDURE usp_sam_DeletePolicyResourceGroups(
    IN p_chrPolicyID VARCHAR(255),
    IN p_chrUpdater  VARCHAR(450),
    IN p_intLang     INT)
BEGIN
    DELETE rg FROM PolicyResourceGroups rg JOIN policies p ON p.PolicyID = rg.PolicyID
    WHERE p.DisplayName = TRIM(p_chrPolicyID);
END//
DELIMITER ;
