-- The users, groups and OUs of the given types ("1,2": groups and OUs), optionally one UserID; SyncDAS's
-- one-time group/OU upgrade reads UserID and TypeInt.
DROP PROCEDURE IF EXISTS usp_telrinia_searchusers;
DELIMITER //
CREATE PROCEDURE usp_telrinia_searchusers(
    IN p_chrUserID VARCHAR(450),
    IN p_chrTypes  VARCHAR(100),
    IN p_intLang   INT)
BEGIN
    SELECT UserID, TypeInt, DisplayName
    FROM Users
    WHERE (IFNULL(p_chrUserID, '') = '' OR UserID = p_chrUserID)
      AND (IFNULL(p_chrTypes, '') = '' OR FIND_IN_SET(TypeInt, REPLACE(p_chrTypes, ' ', '')) > 0)
    ORDER BY UserID;
END//
DELIMITER ;
