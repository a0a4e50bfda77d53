-- The resource (asset) groups of an access device (by serial number).
DROP PROCEDURE IF EXISTS usp_sam_SearchAccessDeviceResourceGroups;
DELIMITER //
CREATE PROCEDURE usp_sam_SearchAccessDeviceResourceGroups(
    IN p_chrAccessDeviceID VARCHAR(64))
BEGIN
    SELECT g.ResourceGroupID, IFNULL(g.Description, '') AS Description
    FROM AccessDeviceResourceGroups ag JOIN ResourceGroups g ON g.ResourceGroupID = ag.ResourceGroupID
    WHERE ag.SerialNumber = TRIM(p_chrAccessDeviceID)
    ORDER BY g.ResourceGroupID;
END//
DELIMITER ;
