-- Changes an access device (p_chrAccessDeviceID, its serial number; recorded if only the API service knew it):
-- its friendly name (NULL keeps it) and its monitor layout, which becomes its default layout in MonitorLayouts
-- ('@@@UNMANAGED@@@' or '' leaves it none; NULL keeps it). p_chrSerialNumber, p_chrUpdater and p_intLang are
-- taken and not used.
DROP PROCEDURE IF EXISTS usp_SAM_UpdateAccessDevice;
DELIMITER //
CREATE PROCEDURE usp_SAM_UpdateAccessDevice(
    IN p_chrAccessDeviceID  VARCHAR(64),
    IN p_chrSerialNumber    VARCHAR(64),
    IN p_chrFriendlyName    VARCHAR(255),
    IN p_chrUpdater         VARCHAR(450),
    IN p_intLang            INT,
    IN p_chrMonitorLayoutID VARCHAR(255))
BEGIN
    INSERT INTO AccessDevices (SerialNumber, FriendlyName) VALUES (TRIM(p_chrAccessDeviceID), p_chrFriendlyName)
    ON DUPLICATE KEY UPDATE FriendlyName = IFNULL(VALUES(FriendlyName), FriendlyName);
    IF p_chrMonitorLayoutID IS NOT NULL THEN
        UPDATE MonitorLayouts SET IsDefault = 0 WHERE SerialNumber = TRIM(p_chrAccessDeviceID);
        IF p_chrMonitorLayoutID NOT IN ('', '@@@UNMANAGED@@@') THEN
            INSERT INTO MonitorLayouts (SerialNumber, MonitorLayoutID, IsDefault)
            VALUES (TRIM(p_chrAccessDeviceID), p_chrMonitorLayoutID, 1)
            ON DUPLICATE KEY UPDATE IsDefault = 1;
        END IF;
    END IF;
END//
DELIMITER ;
