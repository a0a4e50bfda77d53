-- The resource groups of a user, group or OU (ResourceGroupID, and its Description from the resource groups).
DROP PROCEDURE IF EXISTS usp_sam_SearchUserResourceGroups;
DELIMITER //
CREATE PROCEDURE usp_sam_SearchUserResourceGroups(
    IN p_chrUserID VARCHAR(450))
BEGIN
    SELECT g.ResourceGroupID, IFNULL(rg.Description, g.ResourceGroupID) AS Description
    FROM UserResourceGroups g LEFT JOIN ResourceGroups rg ON rg.ResourceGroupID = g.ResourceGroupID
    WHERE g.UserID = p_chrUserID
    ORDER BY g.ResourceGroupID;
END//
DELIMITER ;
