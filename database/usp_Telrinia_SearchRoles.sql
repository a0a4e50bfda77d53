-- The roles, in two result sets: the roles users get resources through (RoleType 0), with their description,
-- policy, flags ('true'/'false' in enabled and publics), how many users, groups and OUs hold them, whether
-- monitor layouts connect to them (IsLinkedToMlo), the old name the roles page keeps for a rename and
-- Text/Value for the pickers; then the administrative roles (RoleType 1) with their holders and the features
-- and permissions they grant. p_chrRole picks one role, p_chrDescription matches a part of the description,
-- p_intStatus and p_intPublics (1 or 0; -1 or NULL any) the flags of the first set. p_intLang is not used.
DROP PROCEDURE IF EXISTS usp_Telrinia_SearchRoles;
DELIMITER //
CREATE PROCEDURE usp_Telrinia_SearchRoles(
    IN p_chrRole        VARCHAR(255),
    IN p_chrDescription VARCHAR(1000),
    IN p_intStatus      INT,
    IN p_intPublics     INT,
    IN p_intLang        INT)
BEGIN
    SELECT r.RID AS Role, r.RID AS OldRole, IFNULL(r.Description, '') AS Description, r.PolicyID,
           IFNULL((SELECT p.DisplayName FROM policies p WHERE p.PolicyID = r.PolicyID), '') AS PolicyName,
           IF(r.Enabled = 1, 'true', 'false') AS enabled, IF(r.Publics = 1, 'true', 'false') AS publics,
           (SELECT COUNT(*) FROM UserRoles ur WHERE ur.RID = r.RID) AS UserCount,
           IF(EXISTS (SELECT 1 FROM UserStaticAssignments a WHERE a.IsResource = 0 AND a.Name = r.RID), 'true', 'false') AS IsLinkedToMlo,
           r.RID AS Text, r.RID AS Value
    FROM Roles r
    WHERE r.RoleType = 0
      AND (IFNULL(p_chrRole, '') = '' OR r.RID = p_chrRole)
      AND (IFNULL(p_chrDescription, '') = '' OR r.Description LIKE CONCAT('%', p_chrDescription, '%'))
      AND (IFNULL(p_intStatus, -1) = -1 OR r.Enabled = p_intStatus)
      AND (IFNULL(p_intPublics, -1) = -1 OR r.Publics = p_intPublics)
    ORDER BY r.RID;

    SELECT r.RID AS Role, r.RID AS AdminAccess, IFNULL(r.Description, '') AS Description,
           (SELECT COUNT(*) FROM UserRoles ur WHERE ur.RID = r.RID) AS UserCount,
           IF(r.RID = 'Administrator', 'All',
              IFNULL((SELECT GROUP_CONCAT(DISTINCT sf.TaskDescription ORDER BY sf.RefConstant SEPARATOR ', ')
                      FROM RoleSecurity rs JOIN SecurityFeatures sf ON sf.SecurityConstant = rs.SecurityConstant
                      WHERE rs.RID = r.RID AND rs.PermissionBit = 1), '')) AS Feature,
           IF(r.RID = 'Administrator', 'All',
              IFNULL((SELECT GROUP_CONCAT(CONCAT(sf.TaskDescription, ': ', sf.Permission) ORDER BY sf.SecurityConstant SEPARATOR ', ')
                      FROM RoleSecurity rs JOIN SecurityFeatures sf ON sf.SecurityConstant = rs.SecurityConstant
                      WHERE rs.RID = r.RID AND rs.PermissionBit = 1), '')) AS Permissions
    FROM Roles r
    WHERE r.RoleType = 1
      AND (IFNULL(p_chrRole, '') = '' OR r.RID = p_chrRole)
      AND (IFNULL(p_chrDescription, '') = '' OR r.Description LIKE CONCAT('%', p_chrDescription, '%'))
    ORDER BY r.RID;
END//
DELIMITER ;
