-- The licence keys (hidden ones only with p_intIncludeHide 1), each with the number of resources online
-- (ResOnline: registered, not shut down), which the sign-in's licence check compares with the seats; the licence
-- page (ManageLicenses.aspx) shows the key as KeyLink and the software assurance as AssuranceName.
DROP PROCEDURE IF EXISTS usp_Telrinia_SearchLicenses;
DELIMITER //
CREATE PROCEDURE usp_Telrinia_SearchLicenses(
    IN p_intIncludeHide INT,
    IN p_intLCID        INT)
BEGIN
    SELECT l.LicenseID, l.`Key`, l.`Key` AS KeyLink, l.Version, l.Assurance,
           IF(l.Assurance = 1, 'Yes', 'No') AS AssuranceName, l.NumCal, l.ExpirationDate, l.KeyIndex,
           (SELECT COUNT(*) FROM Resources WHERE IFNULL(Event, 0) <> 2) AS ResOnline
    FROM Licenses l
    WHERE IFNULL(p_intIncludeHide, 0) = 1 OR l.Hidden = 0
    ORDER BY l.KeyIndex;
END//
DELIMITER ;
