-- Records a licence key as the licensing library reports it once it has accepted the key (008
-- LicenseVerification.CreateLicense): its version, software assurance, seats, expiry date and the library's
-- index of the key. A key already recorded (the sign-in's re-registration, p_intSynchronize 1) is updated.
-- p_intLang is taken and not used.
DROP PROCEDURE IF EXISTS usp_Telrinia_AddLicense;
DELIMITER //
CREATE PROCEDURE usp_Telrinia_AddLicense(
    IN p_chrKey            VARCHAR(255),
    IN p_chrUpdater        VARCHAR(450),
    IN p_chrVersion        VARCHAR(20),
    IN p_bitAssurance      TINYINT,
    IN p_intNumCal         INT,
    IN p_intLang           INT,
    IN p_dtExpirationDate  DATETIME,
    IN p_intKeyIndex       INT,
    IN p_intSynchronize    INT)
BEGIN
    IF EXISTS (SELECT 1 FROM Licenses WHERE `Key` = p_chrKey) THEN
        UPDATE Licenses
        SET Version = p_chrVersion, Assurance = IFNULL(p_bitAssurance, 0), NumCal = IFNULL(p_intNumCal, 0),
            ExpirationDate = p_dtExpirationDate, KeyIndex = IFNULL(p_intKeyIndex, 0),
            Synchronize = IFNULL(p_intSynchronize, 0), Updater = p_chrUpdater, LastUpdate = NOW()
        WHERE `Key` = p_chrKey;
    ELSE
        INSERT INTO Licenses (`Key`, Version, Assurance, NumCal, ExpirationDate, KeyIndex, Synchronize, Updater, LastUpdate)
        VALUES (p_chrKey, p_chrVersion, IFNULL(p_bitAssurance, 0), IFNULL(p_intNumCal, 0), p_dtExpirationDate,
                IFNULL(p_intKeyIndex, 0), IFNULL(p_intSynchronize, 0), p_chrUpdater, NOW());
    END IF;
END//
DELIMITER ;
