-- Writes an audit entry (008 admin login): the message's parameters, resource, user, category,
-- severity and message id. p_intLang is taken and not used.
-- Nothing is written while the setting LogEnabled is 0.
DROP PROCEDURE IF EXISTS usp_Telrinia_InsertAuditLog;
DELIMITER //
CREATE PROCEDURE usp_Telrinia_InsertAuditLog(
    IN p_chrParas    VARCHAR(4000),
    IN p_chrResource VARCHAR(450),
    IN p_chrUser     VARCHAR(450),
    IN p_intCategory INT,
    IN p_intSeverity INT,
    IN p_intMsgID    INT,
    IN p_intLang     INT)
BEGIN
    INSERT INTO AuditLog (LogDate, CategoryID, SeverityID, MessageID, Source, UserID, Description)
    SELECT NOW(), p_intCategory, p_intSeverity, p_intMsgID, p_chrResource, p_chrUser, p_chrParas
    FROM Configuration WHERE FieldName = 'LogEnabled' AND FieldValue <> '0';
END//
DELIMITER ;
