-- The newer web client's settings (004 GetWCConfigExV3): its interface flags, default domain, banner,
-- smart card certificate field and language (LCID when isLcidForced, else the configured one), then
-- the smart card providers it lists.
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
END//
DELIMITER ;
