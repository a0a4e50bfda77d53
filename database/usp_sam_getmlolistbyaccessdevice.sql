-- The monitor layouts an access device (by serial number) has saved, IsDefault '1' for its default one.
DROP PROCEDURE IF EXISTS usp_sam_getmlolistbyaccessdevice;
DELIMITER //
CREATE PROCEDURE usp_sam_getmlolistbyaccessdevice(
    IN p_chrSerialNumber VARCHAR(64))
BEGIN
    SELECT MonitorLayoutID, IsDefault
    FROM MonitorLayouts
    WHERE SerialNumber = TRIM(p_chrSerialNumber)
    ORDER BY MonitorLayoutID;
END//
DELIMITER ;
