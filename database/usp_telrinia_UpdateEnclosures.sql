-- Puts the enclosures of p_chrEnclosureIDs ("id;id;") into data center p_intDataCenterID (0: into none).
DROP PROCEDURE IF EXISTS usp_telrinia_UpdateEnclosures;
DELIMITER //
CREATE PROCEDURE usp_telrinia_UpdateEnclosures(
    IN p_intDataCenterID  INT,
    IN p_chrEnclosureIDs  VARCHAR(4000))
BEGIN
    UPDATE Enclosures SET DataCenterID = IFNULL(p_intDataCenterID, 0)
    WHERE LOCATE(CONCAT(';', EnclosureID, ';'), CONCAT(';', IFNULL(p_chrEnclosureIDs, ''))) > 0;
END//
DELIMITER ;
