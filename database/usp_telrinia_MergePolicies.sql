-- The merged policy of a user (p_chrUserID, either form of its name), its groups and OUs (p_chrOUGroups,
-- "dn1|dn2") and a role (p_chrRole, '' none), left in temporary tables for usp_telrinia_GetEffectivePolicy and
-- usp_telrinia_getredirect: merged_policies, the policies that apply, weakest first: 'Global Policy', those
-- given to the groups and OUs, the user's own, the role's; merged_values, their values (Value as stored,
-- TranslatedValue as the editor shows it). A setting takes its value from the strongest policy that sets it,
-- unless a weaker one sets it with no override: that value is Selected.
DROP PROCEDURE IF EXISTS usp_telrinia_MergePolicies;
DELIMITER //
CREATE PROCEDURE usp_telrinia_MergePolicies(
    IN p_chrUserID   VARCHAR(450),
    IN p_chrOUGroups LONGTEXT,
    IN p_chrRole     VARCHAR(255))
BEGIN
    DROP TEMPORARY TABLE IF EXISTS merged_policies;
    CREATE TEMPORARY TABLE merged_policies (Seq INT AUTO_INCREMENT PRIMARY KEY, PolicyID INT, GroupName VARCHAR(450));
    INSERT INTO merged_policies (PolicyID, GroupName)
        SELECT PolicyID, 'Global' FROM policies WHERE DisplayName = 'Global Policy';
    INSERT INTO merged_policies (PolicyID, GroupName)
        SELECT u.PolicyID, IFNULL(u.DisplayName, u.UserID) FROM Users u
        WHERE u.PolicyID <> 0 AND u.TypeInt <> 0
          AND LOCATE(CONCAT('|', u.UserID, '|'), CONCAT('|', IFNULL(p_chrOUGroups, ''), '|')) > 0
        ORDER BY u.TypeInt DESC, u.UserID;
    INSERT INTO merged_policies (PolicyID, GroupName)
        SELECT u.PolicyID, IFNULL(u.DisplayName, u.UserID) FROM Users u
        WHERE u.PolicyID <> 0 AND u.TypeInt = 0 AND TRIM(p_chrUserID) IN (u.UserID, u.UPN, REPLACE(u.DomainUserName, '\\', ':'));
    INSERT INTO merged_policies (PolicyID, GroupName)
        SELECT r.PolicyID, r.RID FROM Roles r WHERE r.PolicyID <> 0 AND r.RID = TRIM(p_chrRole);

    DROP TEMPORARY TABLE IF EXISTS merged_values;
    CREATE TEMPORARY TABLE merged_values (Seq INT, FieldID INT, PolicyID INT, GroupName VARCHAR(450),
        FieldName VARCHAR(100), Value VARCHAR(1000), TranslatedValue VARCHAR(1000), Selected TINYINT(1) NOT NULL DEFAULT 0,
        NoOverride TINYINT(1));
    INSERT INTO merged_values (Seq, FieldID, PolicyID, GroupName, FieldName, Value, TranslatedValue, NoOverride)
        SELECT m.Seq, v.FieldID, v.PolicyID, m.GroupName, f.EngFieldName, v.Value, IFNULL(o.Value, v.Value), v.NoOverride
        FROM merged_policies m
        JOIN PolicyValues v ON v.PolicyID = m.PolicyID AND v.Value <> ''
        JOIN PolicyFields f ON f.FieldID = v.FieldID
        LEFT JOIN PolicyFieldOptions o ON o.FieldID = v.FieldID AND o.EngValue = v.Value;
    UPDATE merged_values mv
    JOIN (SELECT FieldID, IFNULL(MIN(IF(NoOverride = 1, Seq, NULL)), MAX(Seq)) AS Seq
          FROM merged_values GROUP BY FieldID) e ON e.FieldID = mv.FieldID AND e.Seq = mv.Seq
    SET mv.Selected = 1;
END//
DELIMITER ;
