-- Creates a role users get resources through, with its description, flags (1 or 0) and policy; a name that
-- is taken is refused.
DROP PROCEDURE IF EXISTS usp_SAM_AddRole;
DELIMITER //
CREATE PROCEDURE usp_SAM_AddRole(
    IN p_chrRole        VARCHAR(255),
    IN p_chrDescription VARCHAR(1000),
    IN p_intStatus      INT,
    IN p_intPublic      INT,
    IN p_chrUpdater     VARCHAR(450),
    IN p_intPolicyID    INT,
    IN p_intLang        INT)
BEGIN
    IF EXISTS (SELECT 1 FROM Roles WHERE RID = p_chrRole) THEN
        SIGNAL SQLSTATE '45000' SET MESSAGE_TEXT = 'A role of that name already exists.';
    END IF;
    INSERT INTO Roles (RID, RoleType, Description, Enabled, Publics, PolicyID, Updater, LastUpdate)
    VALUES (p_chrRole, 0, p_chrDescription, IFNULL(p_intStatus, 1), IFNULL(p_intPublic, 0), IFNULL(p_intPolicyID, 0),
            p_chrUpdater, NOW());
END//
DELIMITER ;
