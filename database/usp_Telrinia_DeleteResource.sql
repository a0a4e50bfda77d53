-- Removes a resource (008 resource list, which offers only the offline ones) with its group memberships and
-- its dedications to users. p_chrUpdater and p_intLang are taken and not used.
DROP PROCEDURE IF EXISTS usp_Telrinia_DeleteResource;
DELIMITER //
CREATE PROCEDURE usp_Telrinia_DeleteResource(
    IN p_chrResourceID VARCHAR(128),
    IN p_chrUpdater    VARCHAR(450),
    IN p_intLang       INT)
BEGIN
    DELETE FROM UserResources WHERE ResourceID = TRIM(p_chrResourceID);
    DELETE FROM Resources WHERE ResourceID = TRIM(p_chrResourceID);
END//
DELIMITER ;
