-- Defines a monitor layout; an ID already defined is refused. p_chrOldID, p_chrUpdater and p_intLang are taken
-- and not used.
DROP PROCEDURE IF EXISTS usp_SAM_CreateMLO;
DELIMITER //
CREATE PROCEDURE usp_SAM_CreateMLO(
    IN p_chrMonitorLayoutID VARCHAR(255),
    IN p_chrDescription     VARCHAR(1000),
    IN p_chrOldID           VARCHAR(255),
    IN p_chrUpdater         VARCHAR(450),
    IN p_intLang            INT)
BEGIN
    IF EXISTS (SELECT 1 FROM MLOs WHERE MonitorLayoutID = TRIM(p_chrMonitorLayoutID)) THEN
        SIGNAL SQLSTATE '45000' SET MESSAGE_TEXT = 'Stored Procedure Failed|The monitor layout already exists.';
    END IF;
    INSERT INTO MLOs (MonitorLayoutID, Description) VALUES (TRIM(p_chrMonitorLayoutID), p_chrDescription);
END//
DELIMITER ;
