-- The resynchronisation settings: interval (seconds), retry count and the agents' port.
DROP PROCEDURE IF EXISTS usp_Telrinia_getSyncInfo;
DELIMITER //
CREATE PROCEDURE usp_Telrinia_getSyncInfo(
    OUT ISync INT,
    OUT RSync INT,
    OUT Port  INT)
BEGIN
    SELECT CAST(FieldValue AS SIGNED) INTO ISync FROM Configuration WHERE FieldName = 'IntervalSync';
    SELECT CAST(FieldValue AS SIGNED) INTO RSync FROM Configuration WHERE FieldName = 'RetrySync';
    SELECT CAST(FieldValue AS SIGNED) INTO Port FROM Configuration WHERE FieldName = 'CommPort';
END//
DELIMITER ;
