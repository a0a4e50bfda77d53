-- Moves a group or OU stored under its old ID (its name) to its distinguished name from the directory,
-- lowercased as groups and OUs are kept, with the roles given to it. Nothing happens when no row of that
-- type holds the old ID.
DROP PROCEDURE IF EXISTS usp_SAM_GroupOUUpgrade;
DELIMITER //
CREATE PROCEDURE usp_SAM_GroupOUUpgrade(
    IN p_chrOldID          VARCHAR(450),
    IN p_chrNewID          VARCHAR(450),
    IN p_intTypeInt        INT,
    IN p_chrEmail          VARCHAR(255),
    IN p_chrDomainUserName VARCHAR(255),
    IN p_chrUpdater        VARCHAR(450),
    IN p_intLang           INT)
BEGIN
    DECLARE n INT;
    SELECT COUNT(*) INTO n FROM Users WHERE UserID = p_chrOldID AND TypeInt = p_intTypeInt;
    IF n > 0 AND LOWER(p_chrNewID) <> p_chrOldID THEN
        INSERT IGNORE INTO Users (UserID, TypeInt, DisplayName)
            SELECT LOWER(p_chrNewID), TypeInt, DisplayName FROM Users WHERE UserID = p_chrOldID;
        INSERT IGNORE INTO UserRoles (UserID, RID)
            SELECT LOWER(p_chrNewID), RID FROM UserRoles WHERE UserID = p_chrOldID;
        DELETE FROM Users WHERE UserID = p_chrOldID;
    END IF;
END//
DELIMITER ;
