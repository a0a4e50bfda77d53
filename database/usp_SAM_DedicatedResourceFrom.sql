-- Dedicates resources to the users of p_txtUserXML (<Parameters><Users UserID=".."/>..</Parameters>) after a
-- template: p_chrFrom RsrsAssignedFromUser gives each user, for each resource dedicated to the template user
-- p_chrTemplate, a free resource serving the same roles; RsrsAssignedFromRole gives each one free resource
-- serving the role p_chrTemplate. Free: dedicated to nobody. When none is left the error NOT_ENOUGH_RESOURCE
-- ends the assignment (what was given stays).
DROP PROCEDURE IF EXISTS usp_SAM_DedicatedResourceFrom;
DELIMITER //
CREATE PROCEDURE usp_SAM_DedicatedResourceFrom(
    IN p_chrTemplate VARCHAR(450),
    IN p_chrFrom     VARCHAR(100),
    IN p_txtUserXML  LONGTEXT,
    IN p_chrUpdater  VARCHAR(450),
    IN p_intLang     INT)
BEGIN
    DECLARE n INT DEFAULT CAST(ExtractValue(p_txtUserXML, 'count(//Users)') AS UNSIGNED);
    DECLARE i INT DEFAULT 1;
    DECLARE t INT;
    DECLARE nTemplate INT;
    DECLARE uid VARCHAR(450);
    DECLARE wantRoles VARCHAR(4000);
    DECLARE picked VARCHAR(128);

    SELECT COUNT(*) INTO nTemplate FROM UserResources WHERE UserID = p_chrTemplate;
    WHILE i <= n DO
        SET uid = ExtractValue(p_txtUserXML, '//Users[$i]/@UserID');
        SET t = 0;
        WHILE (p_chrFrom = 'RsrsAssignedFromUser' AND t < nTemplate) OR (p_chrFrom = 'RsrsAssignedFromRole' AND t < 1) DO
            SET picked = NULL;
            IF p_chrFrom = 'RsrsAssignedFromUser' THEN
                SELECT IFNULL(r.Roles, '') INTO wantRoles
                FROM UserResources d JOIN Resources r ON r.ResourceID = d.ResourceID
                WHERE d.UserID = p_chrTemplate ORDER BY d.ResourceID LIMIT t, 1;
                SELECT c.ResourceID INTO picked FROM Resources c
                WHERE IFNULL(c.Roles, '') = wantRoles AND NOT EXISTS (SELECT 1 FROM UserResources d WHERE d.ResourceID = c.ResourceID)
                ORDER BY c.ResourceID LIMIT 1;
            ELSE
                SELECT c.ResourceID INTO picked FROM Resources c
                WHERE LOCATE(CONCAT(';', p_chrTemplate, ';'), CONCAT(';', IFNULL(c.Roles, ''))) > 0
                  AND NOT EXISTS (SELECT 1 FROM UserResources d WHERE d.ResourceID = c.ResourceID)
                ORDER BY c.ResourceID LIMIT 1;
            END IF;
            IF picked IS NULL THEN
                SIGNAL SQLSTATE '45000' SET MESSAGE_TEXT = 'NOT_ENOUGH_RESOURCE';
            END IF;
            INSERT INTO UserResources (UserID, ResourceID, Updater, LastUpdate) VALUES (uid, picked, p_chrUpdater, NOW());
            SET t = t + 1;
        END WHILE;
        SET i = i + 1;
    END WHILE;
END//
DELIMITER ;
