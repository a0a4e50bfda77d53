-- Saves one administrator setting (008 adconfigs.aspx: the general and directory search settings, and
-- HistoryKeepDays): the row FieldName of Configuration, which the services read, gets FieldValue (added
-- when there is none). p_chrUpdater and p_intLang are taken and not used.
DROP PROCEDURE IF EXISTS usp_Telrinia_UpdateAdminConfigs;
DELIMITER //
CREATE PROCEDURE usp_Telrinia_UpdateAdminConfigs(
    IN p_chrFieldName  VARCHAR(100),
    IN p_chrFieldValue VARCHAR(4000),
    IN p_chrUpdater    VARCHAR(450),
    IN p_intLang       INT)
BEGIN
    INSERT INTO Configuration (FieldName, FieldValue) VALUES (p_chrFieldName, p_chrFieldValue)
    ON DUPLICATE KEY UPDATE FieldValue = VALUES(FieldValue);
END//
DELIMITER ;
