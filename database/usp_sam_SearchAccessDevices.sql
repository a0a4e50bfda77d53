-- The access devices: those recorded in the console and those that only saved a layout through the API service
-- (MonitorLayouts), or the one p_chrAccessDeviceID names (its serial number); filtered by p_chrSearchString
-- (contained in the serial number, friendly name, host name or address), by resource group (NULL, '' or 'All'
-- all, 'Unassigned' none) and by what the administrative roles p_chrAdminRole (comma list) manage
-- ('Administrator' or NULL everything, others the devices in no group or in a group of theirs). A device's
-- monitor layout is its default one in MonitorLayouts, '@@@UNMANAGED@@@' when it has none; Description is
-- that layout's. p_intLang is taken and not used.
DROP PROCEDURE IF EXISTS usp_sam_SearchAccessDevices;
DELIMITER //
CREATE PROCEDURE usp_sam_SearchAccessDevices(
    IN p_chrAccessDeviceID    VARCHAR(64),
    IN p_chrSearchString      VARCHAR(255),
    IN p_intLang              INT,
    IN p_chrResourceGroupFltr VARCHAR(255),
    IN p_chrAdminRole         VARCHAR(4000))
BEGIN
    SELECT d.SerialNumber AS AccessDeviceID, d.SerialNumber, IFNULL(d.FriendlyName, '') AS FriendlyName,
           IFNULL(d.HostName, '') AS HostName, IFNULL(d.NWAddress, '') AS NWAddress,
           IFNULL(d.HardwareAddress, '') AS HardwareAddress, IFNULL(d.AssetTag, '') AS AssetTag,
           IFNULL(d.OperatingSystem, '') AS OperatingSystem, IFNULL(d.OperatingSystemCSD, '') AS OperatingSystemCSD,
           IFNULL(d.OperatingSystemLocale, 0) AS OperatingSystemLocale,
           IFNULL(m.MonitorLayoutID, '@@@UNMANAGED@@@') AS MonitorLayoutID, IFNULL(o.Description, '') AS Description,
           IFNULL((SELECT GROUP_CONCAT(g.ResourceGroupID ORDER BY g.ResourceGroupID SEPARATOR ';')
                   FROM AccessDeviceResourceGroups g WHERE g.SerialNumber = d.SerialNumber), '') AS ResourceGroupIDs,
           d.SerialNumber AS DetailsImg
    FROM (SELECT a.SerialNumber, a.FriendlyName, a.HostName, a.NWAddress, a.HardwareAddress, a.AssetTag,
                 a.OperatingSystem, a.OperatingSystemCSD, a.OperatingSystemLocale
          FROM AccessDevices a
          UNION
          SELECT DISTINCT l.SerialNumber, NULL, NULL, NULL, NULL, NULL, NULL, NULL, 0
          FROM MonitorLayouts l
          WHERE NOT EXISTS (SELECT 1 FROM AccessDevices a WHERE a.SerialNumber = l.SerialNumber)) d
    LEFT JOIN MonitorLayouts m ON m.SerialNumber = d.SerialNumber AND m.IsDefault = 1
    LEFT JOIN MLOs o ON o.MonitorLayoutID = IFNULL(m.MonitorLayoutID, '@@@UNMANAGED@@@')
    WHERE (IFNULL(p_chrAccessDeviceID, '') = '' OR d.SerialNumber = TRIM(p_chrAccessDeviceID))
      AND (IFNULL(p_chrSearchString, '') = '' OR d.SerialNumber LIKE CONCAT('%', p_chrSearchString, '%')
           OR d.FriendlyName LIKE CONCAT('%', p_chrSearchString, '%') OR d.HostName LIKE CONCAT('%', p_chrSearchString, '%')
           OR d.NWAddress LIKE CONCAT('%', p_chrSearchString, '%'))
      AND (IFNULL(p_chrResourceGroupFltr, '') IN ('', 'All')
           OR p_chrResourceGroupFltr = 'Unassigned'
              AND NOT EXISTS (SELECT 1 FROM AccessDeviceResourceGroups g WHERE g.SerialNumber = d.SerialNumber)
           OR EXISTS (SELECT 1 FROM AccessDeviceResourceGroups g
                      WHERE g.SerialNumber = d.SerialNumber AND g.ResourceGroupID = p_chrResourceGroupFltr))
      AND (p_chrAdminRole IS NULL OR FIND_IN_SET('Administrator', p_chrAdminRole) > 0
           OR NOT EXISTS (SELECT 1 FROM AccessDeviceResourceGroups g WHERE g.SerialNumber = d.SerialNumber)
           OR EXISTS (SELECT 1 FROM AccessDeviceResourceGroups g JOIN RoleResourceGroups rg ON rg.ResourceGroupID = g.ResourceGroupID
                      WHERE g.SerialNumber = d.SerialNumber AND FIND_IN_SET(rg.RID, p_chrAdminRole) > 0))
    ORDER BY d.SerialNumber;
END//
DELIMITER ;
