-- The roles of a user: those given to the user itself (Uid is "DOMAIN:USER" or a UPN, matching either form
-- the user is kept under) and those given to any group or OU in membership ("dn1|dn2|"). With
-- intAdmin_Included 0, administrative roles (RoleType 1, also as Type) are left out. Each administrative role comes once per permission it holds (the admin
-- console's TaskDescription, SecurityConstant and Permission; NULL for a role that holds none).
DROP PROCEDURE IF EXISTS usp_telrinia_listuserroles;
DELIMITER //
CREATE PROCEDURE usp_telrinia_listuserroles(
    IN Uid               VARCHAR(450),
    IN membership        LONGTEXT,
    IN intAdmin_Included INT)
BEGIN
    SELECT DISTINCT r.RID, r.RoleType AS Type, r.RoleType, sf.TaskDescription, sf.SecurityConstant, sf.Permission
    FROM UserRoles ur
    JOIN Roles r ON r.RID = ur.RID
    LEFT JOIN RoleSecurity rs ON rs.RID = r.RID AND rs.PermissionBit = 1
    LEFT JOIN SecurityFeatures sf ON sf.SecurityConstant = rs.SecurityConstant
    WHERE (ur.UserID IN (SELECT u.UserID FROM Users u WHERE TRIM(Uid) IN (u.UserID, u.UPN, REPLACE(u.DomainUserName, '\\', ':')))
           OR LOCATE(CONCAT('|', ur.UserID, '|'), CONCAT('|', IFNULL(membership, ''), '|')) > 0)
      AND (IFNULL(intAdmin_Included, 0) <> 0 OR r.RoleType <> 1)
    ORDER BY r.RID;
END//
DELIMITER ;
