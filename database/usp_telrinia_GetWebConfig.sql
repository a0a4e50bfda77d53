-- One web client setting by name (004 GetWCConfigItem, e.g. "motd"): the one for language LCID, else the
-- one for every language.
DROP PROCEDURE IF EXISTS usp_telrinia_GetWebConfig;
DELIMITER //
CREATE PROCEDURE usp_telrinia_GetWebConfig(
    IN LCID INT,
    IN Name VARCHAR(100))
BEGIN
    SELECT IFNULL(FieldValue, '') AS FieldValue FROM Configuration WHERE FieldName = Name
    AND Configuration.LCID IN (0, LCID) ORDER BY Configuration.LCID DESC LIMIT 1;
END//
DELIMITER ;
