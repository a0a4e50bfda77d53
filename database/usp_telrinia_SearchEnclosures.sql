-- The enclosures (EnclosureID, Name, DataCenterID, Rack, SerialNumber, NetworkAddress, Timeslice), after
-- taking over those the registered blades report (Resources: enclosure serial, name, rack and address).
-- Called with one of three parameter sets, the others NULL: p_intEnclosureID (not 0) for one enclosure;
-- p_intDataCenterID for those in that data center, with p_chrRack (not empty) in that rack; or the search
-- p_chrRack / p_chrEnclosureName (rack or name containing it), p_chrSerialNumber, p_chrNetworkAddress
-- (containing them; empty matches all), p_intUnassignedOnly 1 for those in no data center.
-- p_intDisplayLevel is taken and not used.
DROP PROCEDURE IF EXISTS usp_telrinia_SearchEnclosures;
DELIMITER //
CREATE PROCEDURE usp_telrinia_SearchEnclosures(
    IN p_intEnclosureID     INT,
    IN p_chrRack            VARCHAR(64),
    IN p_intDataCenterID    INT,
    IN p_intDisplayLevel    INT,
    IN p_chrEnclosureName   VARCHAR(64),
    IN p_chrSerialNumber    VARCHAR(64),
    IN p_chrNetworkAddress  VARCHAR(255),
    IN p_intUnassignedOnly  TINYINT(1))
BEGIN
    INSERT INTO Enclosures (SerialNumber, Name, Rack, NetworkAddress)
    SELECT TRIM(r.EnclosureSerial), MAX(r.Enclosure), MAX(r.Rack), MAX(r.EnclosureNWAddress)
    FROM Resources r
    WHERE IFNULL(TRIM(r.EnclosureSerial), '') <> ''
    GROUP BY TRIM(r.EnclosureSerial)
    ON DUPLICATE KEY UPDATE Name = VALUES(Name), Rack = VALUES(Rack), NetworkAddress = VALUES(NetworkAddress);

    SELECT e.EnclosureID, IFNULL(e.Name, '') AS Name, e.DataCenterID, IFNULL(e.Rack, '') AS Rack, e.SerialNumber,
           IFNULL(e.NetworkAddress, '') AS NetworkAddress, e.Timeslice
    FROM Enclosures e
    WHERE (IFNULL(p_intEnclosureID, 0) = 0 OR e.EnclosureID = p_intEnclosureID)
      AND (p_intDataCenterID IS NULL OR e.DataCenterID = p_intDataCenterID)
      AND ((IFNULL(p_chrRack, '') = '' AND IFNULL(p_chrEnclosureName, '') = '')
           OR (p_chrEnclosureName IS NULL AND e.Rack = p_chrRack)
           OR (p_chrEnclosureName IS NOT NULL
               AND (e.Rack LIKE CONCAT('%', p_chrRack, '%') OR e.Name LIKE CONCAT('%', p_chrEnclosureName, '%'))))
      AND (IFNULL(p_chrSerialNumber, '') = '' OR e.SerialNumber LIKE CONCAT('%', p_chrSerialNumber, '%'))
      AND (IFNULL(p_chrNetworkAddress, '') = '' OR e.NetworkAddress LIKE CONCAT('%', p_chrNetworkAddress, '%'))
      AND (IFNULL(p_intUnassignedOnly, 0) = 0 OR e.DataCenterID = 0)
    ORDER BY e.Rack, e.Name, e.SerialNumber;
END//
DELIMITER ;
