-- Writes an audit entry from the services (002, 004, 010, 008): the message's parameters, resource,
-- user, category, severity and message id.
-- Nothing is written while the setting LogEnabled is 0.
DROP PROCEDURE IF EXISTS usp_telrinia_logToken;
DELIMITER //
CREATE PROCEDURE usp_telrinia_logToken(
    IN parameters VARCHAR(4000),
    IN resource   VARCHAR(450),
    IN user       VARCHAR(450),
    IN category   INT,
    IN severity   INT,
    IN MsgID      INT)
BEGIN
    INSERT INTO AuditLog (LogDate, CategoryID, SeverityID, MessageID, Source, UserID, Description)
    SELECT NOW(), category, severity, MsgID, resource, user, parameters
    FROM Configuration WHERE FieldName = 'LogEnabled' AND FieldValue <> '0';
END//
DELIMITER ;
