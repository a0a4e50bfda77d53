-- Records an access device by its serial number (p_chrAccessDeviceID is the same) with a friendly name and its
-- monitor layout ('@@@UNMANAGED@@@' none), made its default layout in MonitorLayouts; a serial number already
-- recorded is refused. p_chrUpdater and p_intLang are taken and not used.
DROP PROCEDURE IF EXISTS usp_SAM_CreateAccessDevice;
DELIMITER //
CREATE PROCEDURE usp_SAM_CreateAccessDevice(
    IN p_chrAccessDeviceID  VARCHAR(64),
    IN p_chrSerialNumber    VARCHAR(64),
    IN p_chrFriendlyName    VARCHAR(255),
    IN p_chrUpdater         VARCHAR(450),
    IN p_intLang            INT,
    IN p_chrMonitorLayoutID VARCHAR(255))
BEGIN
    IF EXISTS (SELECT 1 FROM AccessDevices WHERE SerialNumber = TRIM(p_chrSerialNumber)) THEN
        SIGNAL SQLSTATE '45000' SET MESSAGE_TEXT = 'Stored Procedure Failed|The access device already exists.';
    END IF;
    INSERT INTO AccessDevices (SerialNumber, FriendlyName) VALUES (TRIM(p_chrSerialNumber), p_chrFriendlyName);
    CALL usp_SAM_UpdateAccessDevice(p_chrSerialNumber, NULL, NULL, p_chrUpdater, p_intLang, p_chrMonitorLayoutID);
END//
DELIMITER ;
