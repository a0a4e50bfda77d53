-- The users whose dedicated resources may serve as the template of an assignment (with p_intPrimaryRole 1:
-- every user holding a dedicated resource).
DROP PROCEDURE IF EXISTS usp_sam_SearchTemplateUsers;
DELIMITER //
CREATE PROCEDURE usp_sam_SearchTemplateUsers(
    IN p_intPrimaryRole INT)
BEGIN
    SELECT DISTINCT UserID FROM UserResources ORDER BY UserID;
END//
DELIMITER ;
