-- The policies a role can be given (DisplayName, PolicyID; p_intPolicyID 0 or NULL every one, after a blank one
-- with PolicyID 0, none, the choice of a role without a policy), then the administrator settings a new role
-- starts from (FieldName, FieldValue: RoleEnabled, RolePublic). p_intLang is taken and not used.
DROP PROCEDURE IF EXISTS usp_Telrinia_SearchPolicies;
DELIMITER //
CREATE PROCEDURE usp_Telrinia_SearchPolicies(
    IN p_intLang     INT,
    IN p_intPolicyID INT)
BEGIN
    SELECT '' AS DisplayName, 0 AS PolicyID FROM DUAL WHERE IFNULL(p_intPolicyID, 0) = 0
    UNION ALL
    SELECT p.DisplayName, p.PolicyID
    FROM policies p
    WHERE IFNULL(p_intPolicyID, 0) = 0 OR p.PolicyID = p_intPolicyID
    ORDER BY DisplayName;

    SELECT FieldName, FieldValue FROM Configuration WHERE FieldName IN ('RoleEnabled', 'RolePublic') ORDER BY FieldName;
END//
DELIMITER ;
