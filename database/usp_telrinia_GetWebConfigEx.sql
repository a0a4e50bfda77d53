-- The web client's settings in one row (004 GetWCConfigEx), read from the administrator settings (the
-- message of the day in language LCID, else the one for every language); switches and numbers as INT, texts
-- never NULL.
DROP PROCEDURE IF EXISTS usp_telrinia_GetWebConfigEx;
DELIMITER //
CREATE PROCEDURE usp_telrinia_GetWebConfigEx(
    IN LCID INT)
BEGIN
    DECLARE cookies, enable, autoConnect, autoDisconnect, loginMode, userField, showDomain, showPassword,
            showOptions, showResolutions INT;

    SELECT IFNULL(MAX(CASE FieldName WHEN 'RememberUserInfo' THEN FieldValue END), '0'),
           IFNULL(MAX(CASE FieldName WHEN 'EnableWebClient' THEN FieldValue END), '0'),
           IFNULL(MAX(CASE FieldName WHEN 'WebclientAutoconnect' THEN FieldValue END), '0'),
           IFNULL(MAX(CASE FieldName WHEN 'WebclientAutoDisconnect' THEN FieldValue END), '0'),
           IFNULL(MAX(CASE FieldName WHEN 'WebclientLoginMode' THEN FieldValue END), '0'),
           IFNULL(MAX(CASE FieldName WHEN 'WebclientSmartCardCertificateUID' THEN FieldValue END), '0'),
           IFNULL(MAX(CASE FieldName WHEN 'WebclientShowDomain' THEN FieldValue END), '0'),
           IFNULL(MAX(CASE FieldName WHEN 'ShowWebClientPW' THEN FieldValue END), '0'),
           IFNULL(MAX(CASE FieldName WHEN 'WebclientShowOptions' THEN FieldValue END), '0'),
           IFNULL(MAX(CASE FieldName WHEN 'WebclientShowResolution' THEN FieldValue END), '0')
    INTO cookies, enable, autoConnect, autoDisconnect, loginMode, userField, showDomain, showPassword,
         showOptions, showResolutions
    FROM Configuration;

    SELECT cookies AS WCCookies, enable AS WCEnable, autoConnect AS WCSCAutoConnect,
           autoDisconnect AS WCSCAutoDisconnect, loginMode AS WCLoginMode, userField AS WCSCUserField,
           showDomain AS WCDomain, showPassword AS WCPassword, showOptions AS WCOptions,
           showResolutions AS WCResolutions,
           IFNULL((SELECT FieldValue FROM Configuration
                   WHERE FieldName = 'motd' AND Configuration.LCID IN (0, LCID)
                   ORDER BY Configuration.LCID DESC LIMIT 1), '') AS WCMotd,
           IFNULL((SELECT FieldValue FROM Configuration WHERE FieldName = 'WebClientDefaultDomain'), '') AS WCDefaultDomain;
END//
DELIMITER ;
