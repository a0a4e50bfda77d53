-- Puts an access device (by serial number) in a resource (asset) group. p_chrUpdater and p_intLang are taken
-- and not used.
DROP PROCEDURE IF EXISTS usp_sam_AddAccessDeviceResourceGroups;
DELIMITER //
CREATE PROCEDURE usp_sam_AddAccessDeviceResourceGroups(
    IN p_chrAccessDeviceID  VARCHAR(64),
    IN p_chrResourceGroupID VARCHAR(255),
    IN p_chrUpdater         VARCHAR(450),
    IN p_intLang            INT)
BEGIN
    INSERT IGNORE INTO AccessDeviceResourceGroups (SerialNumber, ResourceGroupID)
    VALUES (TRIM(p_chrAccessDeviceID), TRIM(p_chrResourceGroupID));
END//
DELIMITER ;
