-- Records a resynchronisation asked of a resource address: who asked, why, and whether it is hard.
DROP PROCEDURE IF EXISTS usp_telrinia_setSyncInfo;
DELIMITER //
CREATE PROCEDURE usp_telrinia_setSyncInfo(
    IN IP     VARCHAR(255),
    IN UserID VARCHAR(450),
    IN Reason VARCHAR(4000),
    IN Hard   TINYINT(1))
BEGIN
    INSERT INTO SyncInfo (Address, SyncUser, SyncReason, HardSync, SyncDate)
    VALUES (TRIM(IP), UserID, Reason, Hard, NOW())
    ON DUPLICATE KEY UPDATE SyncUser = VALUES(SyncUser), SyncReason = VALUES(SyncReason),
                            HardSync = VALUES(HardSync), SyncDate = VALUES(SyncDate);
END//
DELIMITER ;
