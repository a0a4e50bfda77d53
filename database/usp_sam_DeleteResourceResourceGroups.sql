-- Takes a resource out of all its resource (asset) groups (before they are given again). p_chrUpdater and
-- p_intLang are taken and not used.
DROP PROCEDURE IF EXISTS usp_sam_DeleteResourceResourceGroups;
DELIMITER //
CREATE PROCEDURE usp_sam_DeleteResourceResourceGroups(
    IN p_chrResourceID VARCHAR(128),
    IN p_chrUpdater    VARCHAR(450),
    IN p_intLang       INT)
BEGIN
    DELETE FROM ResourceResourceGroups WHERE ResourceID = TRIM(p_chrResourceID);
END//
DELIMITER ;
