-- Takes an access device out of all its resource (asset) groups (before they are given again). p_chrUpdater
-- and p_intLang are taken and not used.
DROP PROCEDURE IF EXISTS usp_sam_DeleteAccessDeviceResourceGroups;
DELIMITER //
CREATE PROCEDURE usp_sam_DeleteAccessDeviceResourceGroups(
    IN p_chrAccessDeviceID VARCHAR(64),
    IN p_chrUpdater        VARCHAR(450),
    IN p_intLang           INT)
BEGIN
    DELETE FROM AccessDeviceResourceGroups WHERE SerialNumber = TRIM(p_chrAccessDeviceID);
END//
DELIMITER ;
