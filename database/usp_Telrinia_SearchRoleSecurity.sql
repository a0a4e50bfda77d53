-- The permissions an administrative role holds (SecurityConstant, PermissionBit), each with the role's
-- Description.
DROP PROCEDURE IF EXISTS usp_Telrinia_SearchRoleSecurity;
DELIMITER //
CREATE PROCEDURE usp_Telrinia_SearchRoleSecurity(
    IN p_chrRole VARCHAR(255))
BEGIN
    SELECT rs.SecurityConstant, rs.PermissionBit, IFNULL(r.Description, '') AS Description
    FROM RoleSecurity rs JOIN Roles r ON r.RID = rs.RID
    WHERE rs.RID = p_chrRole
    ORDER BY rs.SecurityConstant;
END//
DELIMITER ;
