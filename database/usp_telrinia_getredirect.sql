-- The redirect of a user (004 RequestRedirect*): the roles given to the user (uid is the UPN, LegacyName
-- "DOMAIN\user") or to a group or OU of membership ("dn1|dn2|"), administrative roles left out; with role
-- set, only that one. Several roles and Flags bit 0 set with no role given: the role list (RID, REXT,
-- PUBLIC). Otherwise a registered resource (Resources, as its agent reported it) that serves one of those
-- roles (its Roles "a;b;"), is enabled and not shut down (Event 2), has no other user logged on (the user's own first)
-- and offers one of Protocols ("RDP,RDP6,RGS,"; any when empty) in its ProtocolsList ("protocol:port$version;",
-- protocol as the SessionProtocol number): its assignment (address or host name as the administrator
-- settings ConnectionMethod, AddressType, NetworkAddress and NetworkMask say), the role's policy (RolePolicies
-- or its console policy) and the resource's matching protocols (ResourceName, Protocol as a SessionProtocol
-- name, ServicePort).
-- No role: ERRTAG_USER_NOROLE; no resource: ERRTAG_USER_OOR. The client's hardware parameters are not used.
DROP PROCEDURE IF EXISTS usp_telrinia_getredirect;
DELIMITER //
CREATE PROCEDURE usp_telrinia_getredirect(
    IN uid                    VARCHAR(450),
    IN role                   VARCHAR(255),
    IN membership             LONGTEXT,
    IN Agent                  VARCHAR(20),
    IN LCID                   INT,
    IN Protocols              VARCHAR(255),
    IN LegacyName             VARCHAR(450),
    IN Flags                  INT,
    IN NWAddress              VARCHAR(1024),
    IN HardwareAddress        VARCHAR(1024),
    IN SerialNumber           VARCHAR(64),
    IN AssetTag               VARCHAR(30),
    IN OperatingSystem        VARCHAR(255),
    IN OperatingSystemCSD     VARCHAR(255),
    IN OperatingSystemLocale  INT,
    IN ResourceGroups         VARCHAR(1024),
    IN DefaultMonitorLayoutID VARCHAR(255),
    IN ifv                    INT,
    IN Hostname               VARCHAR(64))
BEGIN
    DECLARE nRoles INT;
    DECLARE chosenRole VARCHAR(255);
    DECLARE chosenResource VARCHAR(128);
    DECLARE plist VARCHAR(4000);
    DECLARE entry VARCHAR(4000);
    DECLARE useHost INT;
    DECLARE detectNet INT;
    DECLARE wanted VARCHAR(300) DEFAULT CONCAT(',', IFNULL(Protocols, ''));

    DROP TEMPORARY TABLE IF EXISTS redirect_roles;
    CREATE TEMPORARY TABLE redirect_roles AS
        SELECT DISTINCT r.RID, r.Description
        FROM UserRoles ur
        JOIN Roles r ON r.RID = ur.RID
        WHERE r.RoleType <> 1
          AND (ur.UserID = TRIM(uid)
               OR ur.UserID = REPLACE(TRIM(LegacyName), '\\', ':')
               OR LOCATE(CONCAT('|', ur.UserID, '|'), CONCAT('|', IFNULL(membership, ''))) > 0)
          AND (role IS NULL OR r.RID = role);

    SELECT COUNT(*) INTO nRoles FROM redirect_roles;
    IF nRoles = 0 THEN
        DROP TEMPORARY TABLE IF EXISTS redirect_roles;
        SIGNAL SQLSTATE '45000' SET MESSAGE_TEXT = 'Stored Procedure Failed: ERRTAG_USER_NOROLE no role grants the user a resource';
    END IF;

    IF role IS NULL AND nRoles > 1 AND (IFNULL(Flags, 0) & 1) = 1 THEN
        SELECT RID, IFNULL(Description, '') AS REXT, '0' AS PUBLIC FROM redirect_roles ORDER BY RID;
    ELSE
        SELECT ro.RID, res.ResourceID INTO chosenRole, chosenResource
        FROM redirect_roles ro
        JOIN Resources res ON LOCATE(CONCAT(';', ro.RID, ';'), CONCAT(';', IFNULL(res.Roles, ''))) > 0
        WHERE IFNULL(res.Event, 0) <> 2 AND res.Enabled = 1
          AND (res.UserName IS NULL OR res.UPN = TRIM(uid)
               OR CONCAT(IFNULL(res.Domain, ''), '\\', res.UserName) = TRIM(LegacyName))
          AND (wanted = ','
               OR (LOCATE(',RDP,', wanted) > 0 AND LOCATE(';1:', CONCAT(';', IFNULL(res.ProtocolsList, ''))) > 0)
               OR (LOCATE(',RDP6,', wanted) > 0 AND LOCATE(';2:', CONCAT(';', IFNULL(res.ProtocolsList, ''))) > 0)
               OR (LOCATE(',RGS,', wanted) > 0 AND LOCATE(';3:', CONCAT(';', IFNULL(res.ProtocolsList, ''))) > 0))
        ORDER BY (res.UserName IS NULL), ro.RID, res.ResourceID
        LIMIT 1;
        DROP TEMPORARY TABLE IF EXISTS redirect_roles;

        IF chosenResource IS NULL THEN
            SIGNAL SQLSTATE '45000' SET MESSAGE_TEXT = 'Stored Procedure Failed: ERRTAG_USER_OOR no resource of the user''s roles is free';
        END IF;

        SELECT IFNULL(MAX(CASE FieldName WHEN 'ConnectionMethod' THEN FieldValue END), '0'),
               IFNULL(MAX(CASE FieldName WHEN 'AddressType' THEN FieldValue END), '0')
        INTO useHost, detectNet
        FROM Configuration;

        SELECT 0 AS Error, res.ResourceID AS ResourceName, chosenRole AS Role, res.Hostname,
               SUBSTRING_INDEX(TRIM(res.Address), ' ', 1) AS Address,
               useHost AS UseHostname, detectNet AS DetectNetwork,
               (SELECT FieldValue FROM Configuration WHERE FieldName = 'NetworkAddress') AS ClientNet,
               (SELECT FieldValue FROM Configuration WHERE FieldName = 'NetworkMask') AS ClientMask,
               res.Address AS AddressList
        FROM Resources res
        WHERE res.ResourceID = chosenResource;

        -- A role given a console policy (Roles.PolicyID) gets the policy the console shows in effect for the user
        -- and the role (usp_telrinia_GetEffectivePolicy) on RolePolicies' columns: a setting it gives sets its
        -- column or, "1" (the drive redirection: a drive filter), its bit of OverallBits; one left to the client
        -- ('') sets its bit of OverrideBits, as do the settings the console has none of (compression, connection
        -- bar, smart sizing, font smoothing, span, composition, update algorithm, hot key and stereo settings);
        -- a resolution given and no timer given set theirs.
        IF EXISTS (SELECT 1 FROM Roles r JOIN policies po ON po.PolicyID = r.PolicyID WHERE r.RID = chosenRole) THEN
            CALL usp_telrinia_MergePolicies(uid, membership, chosenRole);
            SELECT 530710816 + SUM(IF(e.v = '', CASE e.f WHEN 'REDIRECTPRINTERS' THEN 1024 WHEN 'REDIRECTPORTS' THEN 2048
                       WHEN 'RDP6REDIRECTDRIVES' THEN 4096 WHEN 'REDIRECTSMARTCARDS' THEN 8192
                       WHEN 'REDIRECTCLIPBOARD' THEN 536870912 WHEN 'ANIMATION' THEN 2 WHEN 'FULLDRAG' THEN 4
                       WHEN 'THEMES' THEN 8 WHEN 'WALLPAPER' THEN 16 WHEN 'CACHING' THEN 64 WHEN 'AUTORECONNECT' THEN 512
                       WHEN 'SOUNDLOCATION' THEN 262144 WHEN 'KEYSLOCATION' THEN 524288 ELSE 0 END,
                       IF(e.f = 'RESOLUTION', 128, 0)))
                   + IF(SUM(e.f LIKE '%TIMEOUT' AND e.v <> '') = 0, 1048576, 0) AS OverrideBits,
                   SUM(IF(e.v = '1' OR (e.f = 'RDP6REDIRECTDRIVES' AND e.v <> ''), CASE e.f
                       WHEN 'REDIRECTPRINTERS' THEN 1024 WHEN 'REDIRECTPORTS' THEN 2048 WHEN 'REDIRECTSMARTCARDS' THEN 4096
                       WHEN 'RDP6REDIRECTDRIVES' THEN 8192 WHEN 'REDIRECTCLIPBOARD' THEN 536870912
                       WHEN 'AUTORECONNECT' THEN 8 WHEN 'THEMES' THEN 32 WHEN 'ANIMATION' THEN 64 WHEN 'WALLPAPER' THEN 256
                       WHEN 'FULLDRAG' THEN 512 WHEN 'CACHING' THEN 16384 ELSE 0 END, 0)) AS OverallBits,
                   MAX(IF(e.f = 'SCREENDEPTH', NULLIF(e.v, ''), NULL)) AS ScreenDepth, NULL AS SmartSizing,
                   MAX(IF(e.f = 'RESOLUTION', e.v = 'FULLSCREEN', NULL)) AS FullScreen,
                   MAX(IF(e.f = 'RESOLUTION' AND e.v LIKE '%x%', SUBSTRING_INDEX(e.v, 'x', 1), NULL)) AS EffectiveX,
                   MAX(IF(e.f = 'RESOLUTION' AND e.v LIKE '%x%', SUBSTRING_INDEX(e.v, 'x', -1), NULL)) AS EffectiveY,
                   MAX(IF(e.f = 'CONNECTIONWARNINGCOLOR', e.v, NULL)) AS ConnWarningColor,
                   MAX(IF(e.f = 'IMAGECODECQUALITY', e.v, NULL)) AS ImageCodecQuality,
                   MAX(IF(e.f = 'SOUNDLOCATION', NULLIF(e.v, ''), NULL)) AS SoundLocation,
                   MAX(IF(e.f = 'AUDIOQUALITY', e.v, NULL)) AS AudioQuality,
                   MAX(IF(e.f = 'KEYSLOCATION', NULLIF(e.v, ''), NULL)) AS KeysLocation,
                   MAX(IF(e.f = 'HOTKEYSEQUENCE', e.v, NULL)) AS HotkeySequence,
                   MAX(IF(e.f = 'ERRORTIMEOUT', e.v, NULL)) AS ErrorTimeout,
                   MAX(IF(e.f = 'WARNINGTIMEOUT', e.v, NULL)) AS WarningTimeout,
                   MAX(IF(e.f = 'DIALOGTIMEOUT', e.v, NULL)) AS DialogTimeout,
                   MAX(IF(e.f = 'RDP6REDIRECTDRIVES', e.v, NULL)) AS DriveFilter,
                   NULL AS WindowBorders, NULL AS WindowSnapping, NULL AS LoggingEnabled, NULL AS LogLevel,
                   NULL AS LogFilename, NULL AS LogFileMaxSize, NULL AS LogNumBackups, NULL AS AudioFollowsFocus,
                   NULL AS ScreenUpdateAlgorithm, NULL AS PromptCredentials, NULL AS SendCadToSender,
                   NULL AS SendFirstKeyToSender, NULL AS SendCaeAsCad, NULL AS KeyRepeat, NULL AS UsbRemoteEnabled,
                   NULL AS Restart, NULL AS Logoff, NULL AS Powercycle, NULL AS Microphone, NULL AS MatchClientDisplays,
                   (SELECT Description FROM Resources WHERE ResourceID = chosenResource) AS FriendlyName
            FROM (SELECT f.EngFieldName AS f, IFNULL(mv.Value, '') AS v FROM PolicyFields f
                  LEFT JOIN merged_values mv ON mv.FieldID = f.FieldID AND mv.Selected = 1) e;
            DROP TEMPORARY TABLE IF EXISTS merged_policies;
            DROP TEMPORARY TABLE IF EXISTS merged_values;
        ELSE
            SELECT IFNULL(p.OverrideBits, 0) AS OverrideBits, IFNULL(p.OverallBits, 0) AS OverallBits,
                   p.ScreenDepth, p.SmartSizing, p.FullScreen, p.EffectiveX, p.EffectiveY, p.ConnWarningColor,
                   p.ImageCodecQuality, p.SoundLocation, p.AudioQuality, p.KeysLocation, p.HotkeySequence,
                   p.ErrorTimeout, p.WarningTimeout, p.DialogTimeout, p.DriveFilter, p.WindowBorders,
                   p.WindowSnapping, p.LoggingEnabled, p.LogLevel, p.LogFilename, p.LogFileMaxSize,
                   p.LogNumBackups, p.AudioFollowsFocus, p.ScreenUpdateAlgorithm, p.PromptCredentials,
                   p.SendCadToSender, p.SendFirstKeyToSender, p.SendCaeAsCad, p.KeyRepeat, p.UsbRemoteEnabled,
                   p.Restart, p.Logoff, p.Powercycle, p.Microphone, p.MatchClientDisplays,
                   res.Description AS FriendlyName
            FROM Resources res LEFT JOIN RolePolicies p ON p.RID = chosenRole
            WHERE res.ResourceID = chosenResource;
        END IF;

        -- The resource's protocols the client asked for, one row each.
        DROP TEMPORARY TABLE IF EXISTS redirect_protocols;
        CREATE TEMPORARY TABLE redirect_protocols (
            ResourceName VARCHAR(128), Protocol VARCHAR(20), ServicePort INT);
        SELECT IFNULL(ProtocolsList, '') INTO plist FROM Resources WHERE ResourceID = chosenResource;
        WHILE LOCATE(';', plist) > 0 DO
            SET entry = TRIM(SUBSTRING_INDEX(plist, ';', 1));
            SET plist = SUBSTRING(plist, LOCATE(';', plist) + 1);
            IF LOCATE(':', entry) > 0 THEN
                INSERT INTO redirect_protocols
                SELECT chosenResource, n.Name, CAST(SUBSTRING_INDEX(SUBSTRING_INDEX(entry, ':', -1), '$', 1) AS INT)
                FROM (SELECT '0' AS Code, 'Automatic' AS Name, '' AS Tag UNION ALL SELECT '1', 'MsRdp', 'RDP'
                      UNION ALL SELECT '2', 'MsRdp6', 'RDP6' UNION ALL SELECT '3', 'HpRgs', 'RGS'
                      UNION ALL SELECT '100', 'Console', '' UNION ALL SELECT '101', 'MsICA', '') n
                WHERE n.Code = SUBSTRING_INDEX(entry, ':', 1)
                  AND (wanted = ',' OR LOCATE(CONCAT(',', n.Tag, ','), wanted) > 0);
            END IF;
        END WHILE;
        SELECT ResourceName, Protocol, ServicePort FROM redirect_protocols;
        DROP TEMPORARY TABLE IF EXISTS redirect_protocols;
    END IF;
    DROP TEMPORARY TABLE IF EXISTS redirect_roles;
END//
DELIMITER ;
