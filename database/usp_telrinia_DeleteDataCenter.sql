-- Deletes a data center; its enclosures are left in no data center.
DROP PROCEDURE IF EXISTS usp_telrinia_DeleteDataCenter;
DELIMITER //
CREATE PROCEDURE usp_telrinia_DeleteDataCenter(
    IN p_intDataCenterID INT)
BEGIN
    UPDATE Enclosures SET DataCenterID = 0 WHERE DataCenterID = p_intDataCenterID;
    DELETE FROM DataCenters WHERE DataCenterID = p_intDataCenterID;
END//
DELIMITER ;
