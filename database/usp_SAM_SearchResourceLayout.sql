-- A user's static assignments under the monitor layouts (what the API service's layout saving recorded):
-- per layout and place, the resource (InternalHostName) or connection (RoleID), whether it is the USB or
-- common policy default, its window size and offset on the access device's monitors.
DROP PROCEDURE IF EXISTS usp_SAM_SearchResourceLayout;
DELIMITER //
CREATE PROCEDURE usp_SAM_SearchResourceLayout(
    IN p_chrUserID VARCHAR(450))
BEGIN
    SELECT a.MonitorLayoutID, IF(a.IsResource = 0, IFNULL(a.Name, ''), '') AS RoleID,
           IF(a.IsResource = 1, IFNULL(a.Name, ''), '') AS InternalHostName,
           IF(a.IsUsbDefault = 1, 'Yes', '') AS UsbDefault, IF(a.IsCommonPolicyDefault = 1, 'Yes', '') AS CommonPolicyDefault,
           CONCAT(a.Width, ' x ', a.Height) AS WindowSize, CONCAT(a.X, ', ', a.Y) AS `Offset`
    FROM UserStaticAssignments a
    WHERE a.UserID = p_chrUserID
    ORDER BY a.MonitorLayoutID, a.OrderID;
END//
DELIMITER ;
