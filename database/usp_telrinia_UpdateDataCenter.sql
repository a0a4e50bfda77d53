-- Creates a data center (p_intDataCenterID 0) or changes one: name, time zone index, and the login of its
-- enclosures; an empty password keeps the one stored. p_intLang is taken and not used.
DROP PROCEDURE IF EXISTS usp_telrinia_UpdateDataCenter;
DELIMITER //
CREATE PROCEDURE usp_telrinia_UpdateDataCenter(
    IN p_intDataCenterID INT,
    IN p_chrName         VARCHAR(255),
    IN p_intTimezone     INT,
    IN p_chrUserName     VARCHAR(255),
    IN p_chrPassword     VARCHAR(255),
    IN p_intLang         INT)
BEGIN
    IF IFNULL(p_intDataCenterID, 0) = 0 THEN
        INSERT INTO DataCenters (DataCenter, Timezone, Username, Password)
        VALUES (TRIM(p_chrName), IFNULL(p_intTimezone, 0), p_chrUserName, p_chrPassword);
    ELSE
        UPDATE DataCenters
        SET DataCenter = TRIM(p_chrName), Timezone = IFNULL(p_intTimezone, 0), Username = p_chrUserName,
            Password = IF(IFNULL(p_chrPassword, '') = '', Password, p_chrPassword)
        WHERE DataCenterID = p_intDataCenterID;
    END IF;
END//
DELIMITER ;
