-- Enables (p_intStatus 1) or disables (0) a resource (008 resource list; 012 automatic synchronization). With
-- p_intSync 1 the resynchronization asked of its agent is recorded as usp_telrinia_setSyncInfo records one (the
-- caller then has SyncDAS send it). p_intLang and p_intInsertLog are taken and not used.
DROP PROCEDURE IF EXISTS usp_Telrinia_UpdateResource;
DELIMITER //
CREATE PROCEDURE usp_Telrinia_UpdateResource(
    IN p_chrResourceID VARCHAR(128),
    IN p_intStatus     INT,
    IN p_chrUpdater    VARCHAR(450),
    IN p_intSync       INT,
    IN p_intLang       INT,
    IN p_intInsertLog  INT)
BEGIN
    UPDATE Resources SET Enabled = IF(p_intStatus = 0, 0, 1) WHERE ResourceID = TRIM(p_chrResourceID);
    IF IFNULL(p_intSync, 0) = 1 THEN
        INSERT INTO SyncInfo (Address, SyncUser, SyncReason, HardSync, SyncDate)
        SELECT TRIM(ExternalNWAddress), p_chrUpdater, 'Synchronize', 0, NOW()
        FROM Resources WHERE ResourceID = TRIM(p_chrResourceID) AND ExternalNWAddress IS NOT NULL
        ON DUPLICATE KEY UPDATE SyncUser = VALUES(SyncUser), SyncReason = VALUES(SyncReason),
                                HardSync = VALUES(HardSync), SyncDate = VALUES(SyncDate);
    END IF;
END//
DELIMITER ;
