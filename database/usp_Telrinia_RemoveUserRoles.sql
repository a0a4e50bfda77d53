-- Takes one role (p_chrRemoveRoles) from a user, group or OU.
DROP PROCEDURE IF EXISTS usp_Telrinia_RemoveUserRoles;
DELIMITER //
CREATE PROCEDURE usp_Telrinia_RemoveUserRoles(
    IN p_chrUserID      VARCHAR(450),
    IN p_chrRemoveRoles VARCHAR(255),
    IN p_chrUpdater     VARCHAR(450),
    IN p_intLang        INT)
BEGIN
    DELETE FROM UserRoles WHERE UserID = p_chrUserID AND RID = p_chrRemoveRoles;
END//
DELIMITER ;
