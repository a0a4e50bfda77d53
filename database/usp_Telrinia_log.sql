-- Writes an event entry with a plain description (008 telrinia pages); it has no message id.
-- Nothing is written while the setting LogEnabled is 0.
DROP PROCEDURE IF EXISTS usp_Telrinia_log;
DELIMITER //
CREATE PROCEDURE usp_Telrinia_log(
    IN event_desc VARCHAR(4000),
    IN resource   VARCHAR(450),
    IN user       VARCHAR(450),
    IN category   INT,
    IN severity   INT)
BEGIN
    INSERT INTO AuditLog (LogDate, CategoryID, SeverityID, MessageID, Source, UserID, Description)
    SELECT NOW(), category, severity, NULL, resource, user, event_desc
    FROM Configuration WHERE FieldName = 'LogEnabled' AND FieldValue <> '0';
END//
DELIMITER ;
