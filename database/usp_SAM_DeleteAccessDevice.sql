-- Removes an access device (by serial number) with its groups and the layouts the API service saved for it.
-- p_chrUpdater and p_intLang are taken and not used.
DROP PROCEDURE IF EXISTS usp_SAM_DeleteAccessDevice;
DELIMITER //
CREATE PROCEDURE usp_SAM_DeleteAccessDevice(
    IN p_chrAccessDeviceID VARCHAR(64),
    IN p_chrUpdater        VARCHAR(450),
    IN p_intLang           INT)
BEGIN
    DELETE FROM UserStaticAssignments WHERE SerialNumber = TRIM(p_chrAccessDeviceID);
    DELETE FROM MonitorLayouts WHERE SerialNumber = TRIM(p_chrAccessDeviceID);
    DELETE FROM AccessDevices WHERE SerialNumber = TRIM(p_chrAccessDeviceID);
END//
DELIMITER ;
