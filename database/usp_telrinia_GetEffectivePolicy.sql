-- The merged policy of a user (p_chrUserID), its groups and OUs (p_chrOUGroups, "dn1|dn2") and a role
-- (p_chrRole, '' none), as usp_telrinia_MergePolicies merges it. Results: every setting (FieldName the
-- setting's name in code) with the effective value ('' the client's default); the policies (GroupName:
-- through what); their values (Selected: the one in effect). p_intLang is taken and not used.
DROP PROCEDURE IF EXISTS usp_telrinia_GetEffectivePolicy;
DELIMITER //
CREATE PROCEDURE usp_telrinia_GetEffectivePolicy(
    IN p_chrUserID   VARCHAR(450),
    IN p_chrOUGroups LONGTEXT,
    IN p_intLang     INT,
    IN p_chrRole     VARCHAR(255))
BEGIN
    CALL usp_telrinia_MergePolicies(p_chrUserID, p_chrOUGroups, p_chrRole);

    SELECT f.FieldID, f.EngFieldName AS FieldName, f.FieldName AS TranslatedName,
           IFNULL(mv.TranslatedValue, '') AS TranslatedValue
    FROM PolicyFields f
    LEFT JOIN merged_values mv ON mv.FieldID = f.FieldID AND mv.Selected = 1
    ORDER BY (SELECT MIN(g.FieldID) FROM PolicyFields g WHERE g.GroupName = f.GroupName), f.SortOrder;

    SELECT m.PolicyID, p.DisplayName AS PolicyName, m.GroupName
    FROM merged_policies m JOIN policies p ON p.PolicyID = m.PolicyID ORDER BY m.Seq;

    SELECT FieldID, PolicyID, GroupName, FieldName, TranslatedValue, Selected, NoOverride FROM merged_values;

    DROP TEMPORARY TABLE IF EXISTS merged_policies;
    DROP TEMPORARY TABLE IF EXISTS merged_values;
END//
DELIMITER ;
