-- Takes a dedicated resource from a user.
DROP PROCEDURE IF EXISTS usp_sam_DeleteUserResources;
DELIMITER //
CREATE PROCEDURE usp_sam_DeleteUserResources(
    IN p_chrUserID     VARCHAR(450),
    IN p_chrResourceID VARCHAR(128),
    IN p_chrUpdater    VARCHAR(450),
    IN p_intLang       INT)
BEGIN
    DELETE FROM UserResources WHERE UserID = p_chrUserID AND ResourceID = p_chrResourceID;
END//
DELIMITER ;
