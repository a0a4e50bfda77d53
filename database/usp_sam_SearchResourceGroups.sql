-- The resource (asset) groups, or the one p_chrResourceGroupID names (NULL or '' all), that the administrative
-- roles p_chrAdminRole (comma list) manage: 'Administrator' or NULL every group, others those of
-- RoleResourceGroups. p_intLang is taken and not used.
DROP PROCEDURE IF EXISTS usp_sam_SearchResourceGroups;
DELIMITER //
CREATE PROCEDURE usp_sam_SearchResourceGroups(
    IN p_chrResourceGroupID VARCHAR(255),
    IN p_chrAdminRole       VARCHAR(4000),
    IN p_intLang            INT)
BEGIN
    SELECT g.ResourceGroupID, IFNULL(g.Description, '') AS Description
    FROM ResourceGroups g
    WHERE (IFNULL(p_chrResourceGroupID, '') = '' OR g.ResourceGroupID = TRIM(p_chrResourceGroupID))
      AND (p_chrAdminRole IS NULL OR FIND_IN_SET('Administrator', p_chrAdminRole) > 0
           OR EXISTS (SELECT 1 FROM RoleResourceGroups rg
                      WHERE rg.ResourceGroupID = g.ResourceGroupID AND FIND_IN_SET(rg.RID, p_chrAdminRole) > 0))
    ORDER BY g.ResourceGroupID;
END//
DELIMITER ;
