-- The resources free to be dedicated after a template: those dedicated to nobody that serve exactly the roles
-- of one of the template user's dedicated resources (p_chrUserID), or that serve the role p_chrRole. One row
-- (ResourceID, InternalHostName) per resource; the states filter and p_intLang are taken and not used.
DROP PROCEDURE IF EXISTS usp_SAM_SearchTemplateResource;
DELIMITER //
CREATE PROCEDURE usp_SAM_SearchTemplateResource(
    IN p_chrStates VARCHAR(255),
    IN p_intLang   INT,
    IN p_chrUserID VARCHAR(450),
    IN p_chrRole   VARCHAR(255))
BEGIN
    SELECT c.ResourceID, IFNULL(c.InternalHostName, c.ResourceID) AS InternalHostName
    FROM Resources c
    WHERE NOT EXISTS (SELECT 1 FROM UserResources d WHERE d.ResourceID = c.ResourceID)
      AND ((p_chrUserID IS NOT NULL AND EXISTS (SELECT 1 FROM UserResources d JOIN Resources t ON t.ResourceID = d.ResourceID
                                                WHERE d.UserID = p_chrUserID AND IFNULL(t.Roles, '') = IFNULL(c.Roles, '')))
           OR (p_chrRole IS NOT NULL AND LOCATE(CONCAT(';', p_chrRole, ';'), CONCAT(';', IFNULL(c.Roles, ''))) > 0))
    ORDER BY c.ResourceID;
END//
DELIMITER ;
