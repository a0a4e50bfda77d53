-- The newer web client's settings (004 GetWCConfigExV3): its interface flags, default domain, banner,
-- smart card certificate field and language (LCID when isLcidForced, else the configured one), then
-- the smart card providers it lists (in the console's order), then the display sizes and colour depths it
-- offers.
DROP PROCEDURE IF EXISTS sam_webclientcfg;
DELIMITER //
CREATE PROCEDURE sam_webclientcfg(
    IN LCID         INT,
    IN isLcidForced TINYINT)
BEGIN
    DECLARE certField, language INT;
    DECLARE banner VARCHAR(4000);

    SELECT MAX(CASE FieldName WHEN 'WebclientSmartCardCertificateUID' THEN FieldValue END),
           MAX(CASE FieldName WHEN 'WebClientDefaultLanguage' THEN FieldValue END)
    INTO certField, language
    FROM Configuration;
    IF IFNULL(isLcidForced, 0) <> 0 THEN
        SET language = LCID;
    END IF;
    -- The message of the day in that language, else the one for every language.
    SELECT FieldValue INTO banner FROM Configuration WHERE FieldName = 'motd' AND Configuration.LCID IN (0, language)
    ORDER BY Configuration.LCID DESC LIMIT 1;

    -- The interface flags (WebClientConfigFlagsV3) follow the console's settings; the language list, colour
    -- schemes and crash details, which the console does not set, come from WebClientConfigurationFlags.
    SELECT (IFNULL((SELECT FieldValue FROM Configuration WHERE FieldName = 'WebClientConfigurationFlags'), 0)
            & (8 | 16 | 8192))
           | IF(MAX(CASE FieldName WHEN 'EnableWebClient' THEN FieldValue END) <> '0', 32768, 0)
           | CASE MAX(CASE FieldName WHEN 'WebclientLoginMode' THEN FieldValue END) WHEN '1' THEN 3 WHEN '2' THEN 2
             ELSE 1 END
           | IF(MAX(CASE FieldName WHEN 'WebclientShowOptions' THEN FieldValue END) <> '0', 4, 0)
           | IF(MAX(CASE FieldName WHEN 'WebclientShowDomain' THEN FieldValue END) <> '0', 32, 0)
           | IF(MAX(CASE FieldName WHEN 'WebclientShowResolution' THEN FieldValue END) <> '0', 64, 0)
           | IF(MAX(CASE FieldName WHEN 'RememberUserInfo' THEN FieldValue END) <> '0', 256 | 512, 0)
           | IF(IFNULL(banner, '') <> '', 1024, 0)
           | IF(MAX(CASE FieldName WHEN 'WebclientAutoconnect' THEN FieldValue END) <> '0', 2048, 0)
           | IF(MAX(CASE FieldName WHEN 'WebclientAutoDisconnect' THEN FieldValue END) <> '0', 4096, 0)
           | IF(MAX(CASE FieldName WHEN 'ShowWebClientPW' THEN FieldValue END) <> '0', 16384, 0)
               AS WebClientConfigurationFlags,
           MAX(CASE FieldName WHEN 'WebClientDefaultDomain' THEN FieldValue END) AS WebClientDefaultDomain,
           banner AS WebClientBannerText,
           certField AS WebclientSmartCardCertificateField,
           language AS WebClientDefaultLanguage
    FROM Configuration WHERE Configuration.LCID = 0;

    SELECT CSP FROM WebClientCSP ORDER BY Position, CSP;

    -- The display sizes and colour depths the web client offers, as "text|value|default" (0x0 = full screen).
    SELECT 'Full screen|0x0|1' AS ScreenResolution UNION ALL SELECT '640 x 480|640x480|0' UNION ALL
    SELECT '800 x 600|800x600|0' UNION ALL SELECT '1024 x 768|1024x768|0' UNION ALL SELECT '1280 x 1024|1280x1024|0';
    SELECT '256 colors|8|0' AS ColorDepth UNION ALL SELECT 'High color (16 bit)|16|1' UNION ALL
    SELECT 'True color (24 bit)|24|0';
END//
DELIMITER ;
