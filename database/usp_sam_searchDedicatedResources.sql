-- The resources dedicated to a user: ResourceID with its InternalHostName, FriendlyName, the backup (BkID and
-- its BackupName), IsResourceAssignment 'true' and PrimaryRole '1' (a dedication, not a role's resource).
-- p_chrAdminRole is taken and not used.
DROP PROCEDURE IF EXISTS usp_sam_searchDedicatedResources;
DELIMITER //
CREATE PROCEDURE usp_sam_searchDedicatedResources(
    IN p_chrUserID    VARCHAR(450),
    IN p_chrAdminRole VARCHAR(4000))
BEGIN
    SELECT d.ResourceID, IFNULL(r.InternalHostName, d.ResourceID) AS InternalHostName,
           IFNULL(d.FriendlyName, '') AS FriendlyName, IFNULL(d.BackupResourceID, '') AS BkID,
           IFNULL(IFNULL(b.InternalHostName, d.BackupResourceID), '') AS BackupName,
           'true' AS IsResourceAssignment, '1' AS PrimaryRole
    FROM UserResources d
    LEFT JOIN Resources r ON r.ResourceID = d.ResourceID
    LEFT JOIN Resources b ON b.ResourceID = d.BackupResourceID
    WHERE d.UserID = p_chrUserID
    ORDER BY d.ResourceID;
END//
DELIMITER ;
