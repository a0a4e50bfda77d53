-- A user's dedicated resource: dedicates p_chrResourceID to p_chrUserID; with p_chrFriendlyName given, names
-- it instead; with p_chrBackupResourceID given, makes that its backup, or with p_intUpdating 1 dedicates that
-- resource in its place.
DROP PROCEDURE IF EXISTS usp_SAM_DedicatedResource;
DELIMITER //
CREATE PROCEDURE usp_SAM_DedicatedResource(
    IN p_chrUserID           VARCHAR(450),
    IN p_chrResourceID       VARCHAR(128),
    IN p_chrBackupResourceID VARCHAR(128),
    IN p_chrFriendlyName     VARCHAR(255),
    IN p_chrUpdater          VARCHAR(450),
    IN p_intLang             INT,
    IN p_intUpdating         INT)
BEGIN
    IF p_chrFriendlyName IS NOT NULL THEN
        UPDATE UserResources SET FriendlyName = p_chrFriendlyName, Updater = p_chrUpdater, LastUpdate = NOW()
        WHERE UserID = p_chrUserID AND ResourceID = p_chrResourceID;
    ELSEIF p_chrBackupResourceID IS NOT NULL AND IFNULL(p_intUpdating, 0) = 1 THEN
        UPDATE UserResources SET ResourceID = p_chrBackupResourceID, Updater = p_chrUpdater, LastUpdate = NOW()
        WHERE UserID = p_chrUserID AND ResourceID = p_chrResourceID;
    ELSEIF p_chrBackupResourceID IS NOT NULL THEN
        UPDATE UserResources SET BackupResourceID = NULLIF(p_chrBackupResourceID, ''), Updater = p_chrUpdater, LastUpdate = NOW()
        WHERE UserID = p_chrUserID AND ResourceID = p_chrResourceID;
    ELSE
        INSERT IGNORE INTO UserResources (UserID, ResourceID, Updater, LastUpdate)
        SELECT UserID, p_chrResourceID, p_chrUpdater, NOW() FROM Users WHERE UserID = p_chrUserID;
    END IF;
END//
DELIMITER ;
