-- The resource (asset) groups of a resource.
DROP PROCEDURE IF EXISTS usp_sam_SearchResourceResourceGroups;
DELIMITER //
CREATE PROCEDURE usp_sam_SearchResourceResourceGroups(
    IN p_chrResourceID VARCHAR(128))
BEGIN
    SELECT g.ResourceGroupID, IFNULL(g.Description, '') AS Description
    FROM ResourceResourceGroups rg JOIN ResourceGroups g ON g.ResourceGroupID = rg.ResourceGroupID
    WHERE rg.ResourceID = TRIM(p_chrResourceID)
    ORDER BY g.ResourceGroupID;
END//
DELIMITER ;
