-- The resource groups of a policy; p_chrPolicyID is the policy's name, as the policy editor gives it.
DROP PROCEDURE IF EXISTS usp_sam_SearchPolicyResourceGroups;
DELIMITER //
CREATE PROCEDURE usp_sam_SearchPolicyResourceGroups(
    IN p_chrPolicyID VARCHAR(255))
BEGIN
    SELECT rg.ResourceGroupID, IFNULL(g.Description, '') AS Description
    FROM PolicyResourceGroups rg
    JOIN policies p ON p.PolicyID = rg.PolicyID
    LEFT JOIN ResourceGroups g ON g.ResourceGroupID = rg.ResourceGroupID
    WHERE p.DisplayName = TRIM(p_chrPolicyID)
    ORDER BY rg.ResourceGroupID;
END//
DELIMITER ;
