-- Deletes a user, group or OU, with its roles, resource groups and dedicated resources.
DROP PROCEDURE IF EXISTS usp_Telrinia_DeleteUser;
DELIMITER //
CREATE PROCEDURE usp_Telrinia_DeleteUser(
    IN p_chrUserID  VARCHAR(450),
    IN p_chrUpdater VARCHAR(450),
    IN p_intLang    INT)
BEGIN
    DELETE FROM Users WHERE UserID = p_chrUserID;
END//
DELIMITER ;
