-- The data centers (DataCenterID, DataCenter, Timezone, Username, Password): the one of p_intDataCenterID,
-- or with p_intDataCenterID 0 those whose name is like p_chrText ('%' for all).
DROP PROCEDURE IF EXISTS usp_telrinia_searchdatacenters;
DELIMITER //
CREATE PROCEDURE usp_telrinia_searchdatacenters(
    IN p_chrText         VARCHAR(255),
    IN p_intDataCenterID INT)
BEGIN
    SELECT DataCenterID, DataCenter, Timezone, IFNULL(Username, '') AS Username, IFNULL(Password, '') AS Password
    FROM DataCenters
    WHERE (IFNULL(p_intDataCenterID, 0) = 0 AND DataCenter LIKE IFNULL(p_chrText, '%'))
       OR DataCenterID = p_intDataCenterID
    ORDER BY DataCenter;
END//
DELIMITER ;
