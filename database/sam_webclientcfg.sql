-- The newer web client's settings (004 GetWCConfigExV3): its interface flags, default domain, banner,
-- smart card certificate field and language (LCID when isLcidForced, else the configured one), then
-- the smart card providers it lists, then the display sizes and colour depths it offers.
DROP PROCEDURE IF EXISTS sam_webclientcfg;
DELIMITER //
CREATE PROCEDURE sam_webclientcfg(
    IN LCID         INT,
    IN isLcidForced TINYINT)
BEGIN
    DECLARE certField, language INT;

    SELECT MAX(CASE FieldName WHEN 'WebclientSmartCardCertificateUID' THEN FieldValue END),
           MAX(CASE FieldName WHEN 'WebClientDefaultLanguage' THEN FieldValue END)
    INTO certField, language
    FROM Configuration;
    IF IFNULL(isLcidForced, 0) <> 0 THEN
        SET language = LCID;
    END IF;

    SELECT (SELECT FieldValue FROM Configuration WHERE FieldName = 'WebClientConfigurationFlags') AS WebClientConfigurationFlags,
           (SELECT FieldValue FROM Configuration WHERE FieldName = 'WebClientDefaultDomain') AS WebClientDefaultDomain,
           (SELECT FieldValue FROM Configuration WHERE FieldName = 'motd') AS WebClientBannerText,
           certField AS WebclientSmartCardCertificateField,
           language AS WebClientDefaultLanguage;

    SELECT CSP FROM WebClientCSP ORDER BY CSP;

    -- The display sizes and colour depths the web client offers, as "text|value|default" (0x0 = full screen).
    SELECT 'Full screen|0x0|1' AS ScreenResolution UNION ALL SELECT '640 x 480|640x480|0' UNION ALL
    SELECT '800 x 600|800x600|0' UNION ALL SELECT '1024 x 768|1024x768|0' UNION ALL SELECT '1280 x 1024|1280x1024|0';
    SELECT '256 colors|8|0' AS ColorDepth UNION ALL SELECT 'High color (16 bit)|16|1' UNION ALL
    SELECT 'True color (24 bit)|24|0';
END//
DELIMITER ;
