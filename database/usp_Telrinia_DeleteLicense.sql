-- Deletes the licence key p_intLicenseID (008 ManageLicenses.aspx, once per selected key).
-- p_chrUpdater and p_intLang are taken and not used.
DROP PROCEDURE IF EXISTS usp_Telrinia_DeleteLicense;
DELIMITER //
CREATE PROCEDURE usp_Telrinia_DeleteLicense(
    IN p_intLicenseID INT,
    IN p_chrUpdater   VARCHAR(450),
    IN p_intLang      INT)
BEGIN
    DELETE FROM Licenses WHERE LicenseID = p_intLicenseID;
END//
DELIMITER ;
