-- Saves a role's description, flags (1 or 0) and policy; with p_chrOldRole another name than p_chrRole the
-- role is renamed first, with everything given through it (its users, permissions, policy settings and
-- resource groups). A new name that is taken, or a role that does not exist, is refused.
DROP PROCEDURE IF EXISTS usp_Telrinia_UpdateRole;
DELIMITER //
CREATE PROCEDURE usp_Telrinia_UpdateRole(
    IN p_chrRole        VARCHAR(255),
    IN p_chrDescription VARCHAR(1000),
    IN p_intStatus      INT,
    IN p_intPublic      INT,
    IN p_chrUpdater     VARCHAR(450),
    IN p_chrOldRole     VARCHAR(255),
    IN p_intPolicyID    INT,
    IN p_intLang        INT)
BEGIN
    DECLARE oldRole VARCHAR(255) DEFAULT IF(IFNULL(p_chrOldRole, '') = '', p_chrRole, p_chrOldRole);

    IF NOT EXISTS (SELECT 1 FROM Roles WHERE RID = oldRole) THEN
        SIGNAL SQLSTATE '45000' SET MESSAGE_TEXT = 'The role does not exist.';
    END IF;
    IF oldRole <> p_chrRole THEN
        IF EXISTS (SELECT 1 FROM Roles WHERE RID = p_chrRole) THEN
            SIGNAL SQLSTATE '45000' SET MESSAGE_TEXT = 'A role of that name already exists.';
        END IF;
        INSERT INTO Roles (RID, RoleType, Description, Enabled, Publics, PolicyID)
            SELECT p_chrRole, RoleType, Description, Enabled, Publics, PolicyID FROM Roles WHERE RID = oldRole;
        UPDATE UserRoles SET RID = p_chrRole WHERE RID = oldRole;
        UPDATE RoleSecurity SET RID = p_chrRole WHERE RID = oldRole;
        UPDATE RolePolicies SET RID = p_chrRole WHERE RID = oldRole;
        UPDATE RoleResourceGroups SET RID = p_chrRole WHERE RID = oldRole;
        DELETE FROM Roles WHERE RID = oldRole;
    END IF;
    UPDATE Roles
    SET Description = p_chrDescription, Enabled = IFNULL(p_intStatus, Enabled), Publics = IFNULL(p_intPublic, Publics),
        PolicyID = IFNULL(p_intPolicyID, PolicyID), Updater = p_chrUpdater, LastUpdate = NOW()
    WHERE RID = p_chrRole;
END//
DELIMITER ;
