-- The resource groups of a role (ResourceGroupID, and its Description from the resource groups).
DROP PROCEDURE IF EXISTS usp_telrinia_SearchRoleResourceGroups;
DELIMITER //
CREATE PROCEDURE usp_telrinia_SearchRoleResourceGroups(
    IN p_chrRole VARCHAR(255))
BEGIN
    SELECT g.ResourceGroupID, IFNULL(rg.Description, g.ResourceGroupID) AS Description
    FROM RoleResourceGroups g LEFT JOIN ResourceGroups rg ON rg.ResourceGroupID = g.ResourceGroupID
    WHERE g.RID = p_chrRole
    ORDER BY g.ResourceGroupID;
END//
DELIMITER ;
