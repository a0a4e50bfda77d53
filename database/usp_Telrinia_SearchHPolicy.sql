-- The policies the administrative roles p_chrAdminRole (comma list) may see, or the one p_intPolicyID names
-- (NULL or 0 all): 'Administrator' or NULL sees every policy, others the policies without resource groups and
-- those with a group of RoleResourceGroups. With each, its resource groups and what it sets, one text per
-- group of settings ("Name: value, ..."). p_intLang is taken and not used.
DROP PROCEDURE IF EXISTS usp_Telrinia_SearchHPolicy;
DELIMITER //
CREATE PROCEDURE usp_Telrinia_SearchHPolicy(
    IN p_intLang      INT,
    IN p_chrAdminRole VARCHAR(4000),
    IN p_intPolicyID  INT)
BEGIN
    SELECT p.PolicyID, p.DisplayName,
           IFNULL(GROUP_CONCAT(IF(s.GroupName = 'Display', s.Setting, NULL) ORDER BY s.SortOrder SEPARATOR ', '), '')
               AS DisSettings,
           IFNULL(MAX(IF(s.EngFieldName = 'CONNECTIONWARNINGCOLOR', s.Value, NULL)), '') AS ConnectionColor,
           IFNULL((SELECT GROUP_CONCAT(rg.ResourceGroupID ORDER BY rg.ResourceGroupID SEPARATOR ', ')
                   FROM PolicyResourceGroups rg WHERE rg.PolicyID = p.PolicyID), '') AS ResourceGroupIDs,
           IFNULL(GROUP_CONCAT(IF(s.GroupName = 'Audio and keyboard', s.Setting, NULL) ORDER BY s.SortOrder SEPARATOR ', '), '')
               AS AudKeySettings,
           IFNULL(GROUP_CONCAT(IF(s.GroupName = 'Local devices', s.Setting, NULL) ORDER BY s.SortOrder SEPARATOR ', '), '')
               AS DevSettings,
           IFNULL(GROUP_CONCAT(IF(s.GroupName = 'Timers', s.Setting, NULL) ORDER BY s.SortOrder SEPARATOR ', '), '')
               AS TimSettings,
           IFNULL(GROUP_CONCAT(IF(s.GroupName = 'Miscellaneous', s.Setting, NULL) ORDER BY s.SortOrder SEPARATOR ', '), '')
               AS MisSettings
    FROM policies p
    LEFT JOIN (SELECT v.PolicyID, f.GroupName, f.SortOrder, f.EngFieldName, v.Value,
                      CONCAT(f.FieldName, ': ', IFNULL(o.Value, v.Value)) AS Setting
               FROM PolicyValues v
               JOIN PolicyFields f ON f.FieldID = v.FieldID
               LEFT JOIN PolicyFieldOptions o ON o.FieldID = v.FieldID AND o.EngValue = v.Value
               WHERE v.Value <> '') s ON s.PolicyID = p.PolicyID
    WHERE (IFNULL(p_intPolicyID, 0) = 0 OR p.PolicyID = p_intPolicyID)
      AND (p_chrAdminRole IS NULL OR FIND_IN_SET('Administrator', p_chrAdminRole) > 0
           OR NOT EXISTS (SELECT 1 FROM PolicyResourceGroups rg WHERE rg.PolicyID = p.PolicyID)
           OR EXISTS (SELECT 1 FROM PolicyResourceGroups rg
                      JOIN RoleResourceGroups r ON r.ResourceGroupID = rg.ResourceGroupID
                      WHERE rg.PolicyID = p.PolicyID AND FIND_IN_SET(r.RID, p_chrAdminRole) > 0))
    GROUP BY p.PolicyID, p.DisplayName
    ORDER BY p.DisplayName;
END//
DELIMITER ;
