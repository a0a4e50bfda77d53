-- The groups and OUs known to the product: UserID (distinguished name) and Type.
DROP PROCEDURE IF EXISTS usp_Telrinia_GroupAndOU;
DELIMITER //
CREATE PROCEDURE usp_Telrinia_GroupAndOU()
BEGIN
    SELECT UserID, TypeInt AS Type
    FROM Users
    WHERE TypeInt IN (1, 2)
    ORDER BY UserID;
END//
DELIMITER ;
