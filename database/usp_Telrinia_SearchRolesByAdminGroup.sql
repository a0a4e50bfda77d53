-- The roles an administrator may hand out, as usp_Telrinia_SearchRoles gives them (Role, and Text/Value for
-- the pickers), then the administrative roles (Role). p_chrAdminRole is the administrator's administrative
-- role, or several comma-separated: with Administrator among them every role is listed, otherwise those that
-- share a resource group with one of them. The other filters are those of usp_Telrinia_SearchRoles.
DROP PROCEDURE IF EXISTS usp_Telrinia_SearchRolesByAdminGroup;
DELIMITER //
CREATE PROCEDURE usp_Telrinia_SearchRolesByAdminGroup(
    IN p_chrRole        VARCHAR(255),
    IN p_chrDescription VARCHAR(1000),
    IN p_intStatus      INT,
    IN p_intPublics     INT,
    IN p_chrAdminRole   VARCHAR(4000),
    IN p_intLang        INT)
BEGIN
    DECLARE admins VARCHAR(4000) DEFAULT REPLACE(IFNULL(p_chrAdminRole, ''), ' ', '');

    SELECT r.RID AS Role, r.RID AS Text, r.RID AS Value, IFNULL(r.Description, '') AS Description
    FROM Roles r
    WHERE r.RoleType = 0
      AND (FIND_IN_SET('Administrator', admins) > 0
           OR EXISTS (SELECT 1 FROM RoleResourceGroups g JOIN RoleResourceGroups a ON a.ResourceGroupID = g.ResourceGroupID
                      WHERE g.RID = r.RID AND FIND_IN_SET(a.RID, admins) > 0))
      AND (IFNULL(p_chrRole, '') = '' OR r.RID = p_chrRole)
      AND (IFNULL(p_chrDescription, '') = '' OR r.Description LIKE CONCAT('%', p_chrDescription, '%'))
      AND (IFNULL(p_intStatus, -1) = -1 OR r.Enabled = p_intStatus)
      AND (IFNULL(p_intPublics, -1) = -1 OR r.Publics = p_intPublics)
    ORDER BY r.RID;

    SELECT r.RID AS Role
    FROM Roles r
    WHERE r.RoleType = 1
    ORDER BY r.RID;
END//
DELIMITER ;
