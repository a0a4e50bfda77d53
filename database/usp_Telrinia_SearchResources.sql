-- The resources (008 resource list, details popup, resource picker; 012 automatic synchronization), filtered
-- by: host name or description (contains), role, enabled status (-1 both), states (a list of Available, In-Use,
-- Disconnected, Offline; NULL all), address (contains); with p_intQuickFind 1 by resource ID (or host name or
-- description containing p_chrDescription) instead; by resource group (NULL, '' or 'All' all, 'Unassigned' none);
-- and by what the administrative roles p_chrAdminRole (comma list) manage: 'Administrator' or NULL everything,
-- others the resources in no group or in a group of theirs (RoleResourceGroups). A resource is offline when its
-- agent reported a shutdown (Event 2) or no address, else in use or disconnected (SessionState 3) while a user
-- is logged on, else available. Second result: the agents' port, the retry interval and count (012 reads them
-- in that order). p_intLang, p_chrColumns and p_intDedicatedResource are taken and not used.
DROP PROCEDURE IF EXISTS usp_Telrinia_SearchResources;
DELIMITER //
CREATE PROCEDURE usp_Telrinia_SearchResources(
    IN p_chrResourceID        VARCHAR(128),
    IN p_chrDescription       VARCHAR(255),
    IN p_chrRole              VARCHAR(255),
    IN p_intStatus            INT,
    IN p_chrStates            VARCHAR(255),
    IN p_chrAddress           VARCHAR(255),
    IN p_intLang              INT,
    IN p_intQuickFind         INT,
    IN p_chrResourceGroupFltr VARCHAR(255),
    IN p_chrAdminRole         VARCHAR(4000),
    IN p_chrColumns           VARCHAR(4000),
    IN p_intDedicatedResource INT)
BEGIN
    SELECT r.ResourceID, r.InternalHostName, r.ExternalHostName, r.InternalNWAddress, r.ExternalNWAddress,
           r.Description, r.SubnetMasks, r.Gateways, r.HardwareAddress, r.AssetTag, r.SerialNumber,
           IFNULL(r.Roles, '') AS Roles, IFNULL(r.Roles, '') AS CfgRoles,
           CONCAT_WS('-', r.Rack, r.Enclosure, r.Bay) AS REB,
           CONCAT('<img src=''img/', LOWER(REPLACE(r.StateName, '-', '')), '_15.jpg'' title=''', r.StateName, ''' border=''0''>') AS InUsed,
           r.Enabled AS enabled, CAST(r.Enabled AS SIGNED) AS StatusID,
           IF(r.UserName IS NULL, '', CONCAT(IFNULL(CONCAT(r.Domain, '\\'), ''), r.UserName)) AS ActiveUser,
           IF(r.UserName IS NULL, 0, 1) AS State, r.SessionState,
           IFNULL(NULLIF(TRIM(r.SerialNumber), ''), r.ResourceID) AS ResourceImg,
           r.LastUpdate, IFNULL(r.ClientName, '') AS AccessDevice, r.Agent AS AgentVersion,
           SUBSTRING_INDEX(SUBSTRING_INDEX(r.ProtocolsList, '$', 1), ':', -1) AS ProtocolPort,
           r.OSName AS OperatingSystem, r.OSServicePack, r.OSBootTime, r.OSInstallTime,
           IFNULL(r.OSLCID, 0) AS OSLocale,
           IFNULL((SELECT GROUP_CONCAT(g.ResourceGroupID ORDER BY g.ResourceGroupID SEPARATOR ';')
                   FROM ResourceResourceGroups g WHERE g.ResourceID = r.ResourceID), '') AS ResourceGroupIDs,
           IFNULL((SELECT MIN(u.UserID) FROM UserResources u WHERE u.ResourceID = r.ResourceID), '') AS ReservedUser
    FROM (SELECT res.*, res.OSCSD AS OSServicePack,
                 CASE WHEN IFNULL(res.Event, 0) = 2 OR res.InternalNWAddress = 'offline' THEN 'Offline'
                      WHEN res.UserName IS NOT NULL AND res.SessionState = 3 THEN 'Disconnected'
                      WHEN res.UserName IS NOT NULL THEN 'In-Use'
                      ELSE 'Available' END AS StateName
          FROM Resources res) r
    WHERE (IFNULL(p_intQuickFind, 0) = 1
            AND (IFNULL(p_chrResourceID, '') = '' OR r.ResourceID = p_chrResourceID
                 OR r.InternalHostName LIKE CONCAT('%', p_chrDescription, '%')
                 OR r.Description LIKE CONCAT('%', p_chrDescription, '%'))
           OR IFNULL(p_intQuickFind, 0) <> 1
            AND (IFNULL(p_chrDescription, '') = '' OR r.InternalHostName LIKE CONCAT('%', p_chrDescription, '%')
                 OR r.Description LIKE CONCAT('%', p_chrDescription, '%'))
            AND (p_chrStates IS NULL OR FIND_IN_SET(r.StateName, p_chrStates) > 0)
            AND (IFNULL(p_chrAddress, '') = '' OR r.ExternalNWAddress LIKE CONCAT('%', p_chrAddress, '%')
                 OR r.InternalNWAddress LIKE CONCAT('%', p_chrAddress, '%')))
      AND (IFNULL(p_chrRole, '') = '' OR LOCATE(CONCAT(';', p_chrRole, ';'), CONCAT(';', IFNULL(r.Roles, ''))) > 0)
      AND (IFNULL(p_intStatus, -1) = -1 OR r.Enabled = p_intStatus)
      AND (IFNULL(p_chrResourceGroupFltr, '') IN ('', 'All')
           OR p_chrResourceGroupFltr = 'Unassigned'
              AND NOT EXISTS (SELECT 1 FROM ResourceResourceGroups g WHERE g.ResourceID = r.ResourceID)
           OR EXISTS (SELECT 1 FROM ResourceResourceGroups g
                      WHERE g.ResourceID = r.ResourceID AND g.ResourceGroupID = p_chrResourceGroupFltr))
      AND (p_chrAdminRole IS NULL OR FIND_IN_SET('Administrator', p_chrAdminRole) > 0
           OR NOT EXISTS (SELECT 1 FROM ResourceResourceGroups g WHERE g.ResourceID = r.ResourceID)
           OR EXISTS (SELECT 1 FROM ResourceResourceGroups g JOIN RoleResourceGroups rg ON rg.ResourceGroupID = g.ResourceGroupID
                      WHERE g.ResourceID = r.ResourceID AND FIND_IN_SET(rg.RID, p_chrAdminRole) > 0))
    ORDER BY r.InternalHostName, r.ResourceID;

    SELECT FieldName, FieldValue
    FROM Configuration
    WHERE FieldName IN ('CommPort', 'IntervalSync', 'RetrySync')
    ORDER BY FIELD(FieldName, 'CommPort', 'IntervalSync', 'RetrySync');
END//
DELIMITER ;
