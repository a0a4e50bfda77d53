-- One web client setting by name (004 GetWCConfigItem, e.g. "motd"); the settings are not kept per
-- language, so LCID does not change the answer.
DROP PROCEDURE IF EXISTS usp_telrinia_GetWebConfig;
DELIMITER //
CREATE PROCEDURE usp_telrinia_GetWebConfig(
    IN LCID INT,
    IN Name VARCHAR(100))
BEGIN
    SELECT IFNULL(FieldValue, '') AS FieldValue FROM Configuration WHERE FieldName = Name;
END//
DELIMITER ;
