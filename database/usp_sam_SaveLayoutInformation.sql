-- Saves one entry (OrderID) of a user's layout on an access device and records the layout for the device;
-- the first layout a device saves becomes its default.
DROP PROCEDURE IF EXISTS usp_sam_SaveLayoutInformation;
DELIMITER //
CREATE PROCEDURE usp_sam_SaveLayoutInformation(
    IN p_chrUserID                VARCHAR(450),
    IN p_chrSerialNumber          VARCHAR(64),
    IN p_chrMonitorLayoutID       VARCHAR(255),
    IN p_intIsResource            INT,
    IN p_chrName                  VARCHAR(255),
    IN p_chrFriendlyName          VARCHAR(255),
    IN p_intIsUsbDefault          SMALLINT,
    IN p_intIsCommonPolicyDefault SMALLINT,
    IN p_intX                     INT,
    IN p_intY                     INT,
    IN p_intWidth                 INT,
    IN p_intHeight                INT,
    IN p_intOrderID               INT)
BEGIN
    INSERT IGNORE INTO MonitorLayouts (SerialNumber, MonitorLayoutID, IsDefault)
    SELECT p_chrSerialNumber, p_chrMonitorLayoutID,
           NOT EXISTS (SELECT 1 FROM MonitorLayouts WHERE SerialNumber = p_chrSerialNumber);
    REPLACE INTO UserStaticAssignments (UserID, MonitorLayoutID, OrderID, SerialNumber, IsResource, Name,
        FriendlyName, IsUsbDefault, IsCommonPolicyDefault, X, Y, Width, Height)
    VALUES (p_chrUserID, p_chrMonitorLayoutID, p_intOrderID, p_chrSerialNumber, IFNULL(p_intIsResource, 0),
        p_chrName, p_chrFriendlyName, IFNULL(p_intIsUsbDefault, 0), IFNULL(p_intIsCommonPolicyDefault, 0),
        IFNULL(p_intX, 0), IFNULL(p_intY, 0), IFNULL(p_intWidth, 0), IFNULL(p_intHeight, 0));
END//
DELIMITER ;
