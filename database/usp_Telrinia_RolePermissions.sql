-- Creates (p_chrOldRole empty) or saves an administrative role: its name (a rename carries what was given
-- through it along), its description and the permissions it holds, p_chrSecurityConstant "101|102|" (every
-- other permission is taken away). A name that is taken by another role is refused.
DROP PROCEDURE IF EXISTS usp_Telrinia_RolePermissions;
DELIMITER //
CREATE PROCEDURE usp_Telrinia_RolePermissions(
    IN p_chrOldRole          VARCHAR(255),
    IN p_chrRole             VARCHAR(255),
    IN p_chrDescription      VARCHAR(1000),
    IN p_chrSecurityConstant VARCHAR(4000),
    IN p_chrUpdater          VARCHAR(450),
    IN p_intLang             INT)
BEGIN
    DECLARE oldRole VARCHAR(255) DEFAULT IFNULL(p_chrOldRole, '');

    IF oldRole = '' THEN
        IF EXISTS (SELECT 1 FROM Roles WHERE RID = p_chrRole) THEN
            SIGNAL SQLSTATE '45000' SET MESSAGE_TEXT = 'A role of that name already exists.';
        END IF;
        INSERT INTO Roles (RID, RoleType, Description, Updater, LastUpdate) VALUES (p_chrRole, 1, p_chrDescription, p_chrUpdater, NOW());
    ELSE
        -- the rename and the description as the roles page saves them (flags and policy stay)
        CALL usp_Telrinia_UpdateRole(p_chrRole, p_chrDescription, NULL, NULL, p_chrUpdater, oldRole, NULL, p_intLang);
    END IF;

    DELETE FROM RoleSecurity WHERE RID = p_chrRole;
    INSERT INTO RoleSecurity (RID, SecurityConstant, PermissionBit)
        SELECT p_chrRole, sf.SecurityConstant, 1
        FROM SecurityFeatures sf
        WHERE LOCATE(CONCAT('|', sf.SecurityConstant, '|'), CONCAT('|', IFNULL(p_chrSecurityConstant, ''))) > 0;
END//
DELIMITER ;
