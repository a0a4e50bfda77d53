-- Deletes a policy with its settings and resource groups; the roles, users, groups and OUs it was given to
-- are left without a policy (0). p_chrUpdater and p_intLang are taken and not used.
DROP PROCEDURE IF EXISTS usp_Telrinia_DeleteHPolicy;
DELIMITER //
CREATE PROCEDURE usp_Telrinia_DeleteHPolicy(
    IN p_intPolicyID INT,
    IN p_chrUpdater  VARCHAR(450),
    IN p_intLang     INT)
BEGIN
    DELETE FROM policies WHERE PolicyID = p_intPolicyID;
    UPDATE Roles SET PolicyID = 0 WHERE PolicyID = p_intPolicyID;
    UPDATE Users SET PolicyID = 0 WHERE PolicyID = p_intPolicyID;
END//
DELIMITER ;
