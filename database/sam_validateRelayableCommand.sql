-- Whether the API service (010 DoCommandLogoff, DoCommandReboot, DoCommandPowercycle) may relay a command
-- (Operation: 1 reboot, 2 power cycle, 3 logoff) to a resource for a user. ReturnCode 0: it may; 10: no
-- registered resource has that resource ID or address; 11: the resource serves no role given to the user
-- (Uid, its user principal name, or "DOMAIN:user" with the domain's first name part, as 003 ldapRoles names
-- a domain) or to a group or OU of Membership ("dn1|dn2|"), administrative roles left out; 12: the policy
-- of each such role switches the command off (Restart, Powercycle or Logoff '0' or 'false'). A power cycle
-- also needs the blade's bay and its enclosure in a data center (else 13), whose login is set (else 14);
-- the enclosure's address as the blade reports it, that login and the bay come back. FriendlyName and
-- LangID are taken and not used.
DROP PROCEDURE IF EXISTS sam_validateRelayableCommand;
DELIMITER //
CREATE PROCEDURE sam_validateRelayableCommand(
    IN  Uid                VARCHAR(450),
    IN  ResourceNWAddress  VARCHAR(255),
    IN  Operation          INT,
    IN  Membership         LONGTEXT,
    IN  FriendlyName       VARCHAR(255),
    IN  LangID             INT,
    OUT ReturnCode         INT,
    OUT EnclosureNWAddress VARCHAR(255),
    OUT EnclosureUsername  VARCHAR(255),
    OUT EnclosurePassword  VARCHAR(255),
    OUT Bay                VARCHAR(255))
validate: BEGIN
    DECLARE resourceRoles VARCHAR(4000);
    DECLARE resourceFound INT DEFAULT 0;
    DECLARE nRoles INT;
    DECLARE nAllowed INT;
    DECLARE enclosureSerial VARCHAR(64);
    DECLARE dataCenter INT;

    SELECT 1, res.Roles, res.EnclosureSerial, res.EnclosureNWAddress, res.Bay
    INTO resourceFound, resourceRoles, enclosureSerial, EnclosureNWAddress, Bay
    FROM Resources res
    WHERE res.ResourceID = TRIM(ResourceNWAddress) OR res.InternalNWAddress = TRIM(ResourceNWAddress)
    LIMIT 1;
    IF resourceFound = 0 THEN
        SET ReturnCode = 10;
        LEAVE validate;
    END IF;

    SELECT COUNT(*), IFNULL(SUM(LOWER(IFNULL(CASE Operation WHEN 1 THEN p.Restart WHEN 2 THEN p.Powercycle
                                                             WHEN 3 THEN p.Logoff END, '')) NOT IN ('0', 'false')), 0)
    INTO nRoles, nAllowed
    FROM UserRoles ur
    JOIN Roles r ON r.RID = ur.RID
    LEFT JOIN RolePolicies p ON p.RID = r.RID
    WHERE r.RoleType <> 1
      AND (ur.UserID = TRIM(Uid)
           OR ur.UserID = CONCAT(SUBSTRING_INDEX(SUBSTRING_INDEX(TRIM(Uid), '@', -1), '.', 1), ':', SUBSTRING_INDEX(TRIM(Uid), '@', 1))
           OR LOCATE(CONCAT('|', ur.UserID, '|'), CONCAT('|', IFNULL(Membership, ''))) > 0)
      AND LOCATE(CONCAT(';', r.RID, ';'), CONCAT(';', IFNULL(resourceRoles, ''))) > 0;
    IF nRoles = 0 THEN
        SET ReturnCode = 11;
        LEAVE validate;
    END IF;
    IF nAllowed = 0 THEN
        SET ReturnCode = 12;
        LEAVE validate;
    END IF;

    IF Operation = 2 THEN
        SELECT e.DataCenterID, dc.Username, dc.Password INTO dataCenter, EnclosureUsername, EnclosurePassword
        FROM Enclosures e JOIN DataCenters dc ON dc.DataCenterID = e.DataCenterID
        WHERE e.SerialNumber = TRIM(enclosureSerial);
        IF dataCenter IS NULL OR IFNULL(EnclosureNWAddress, '') = '' OR IFNULL(Bay, '') = '' THEN
            SET ReturnCode = 13;
            LEAVE validate;
        END IF;
        IF IFNULL(EnclosureUsername, '') = '' OR IFNULL(EnclosurePassword, '') = '' THEN
            SET ReturnCode = 14;
            LEAVE validate;
        END IF;
    END IF;
    SET ReturnCode = 0;
END//
DELIMITER ;
