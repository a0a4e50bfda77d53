-- Gives a user, group or OU exactly the roles of p_chrRoles (U+0003- or "|"-separated; names that are no
-- role are skipped) and the policy p_intPolicyID (0: none); with p_chrResourceGroups given (U+0003-separated)
-- its resource groups become those.
DROP PROCEDURE IF EXISTS usp_Telrinia_UpdateUserRoles;
DELIMITER //
CREATE PROCEDURE usp_Telrinia_UpdateUserRoles(
    IN p_chrUserID          VARCHAR(450),
    IN p_chrRoles           VARCHAR(4000),
    IN p_intPolicyID        INT,
    IN p_chrUpdater         VARCHAR(450),
    IN p_intLang            INT,
    IN p_chrResourceGroups  VARCHAR(4000))
BEGIN
    DECLARE roles VARCHAR(4000) DEFAULT REPLACE(IFNULL(p_chrRoles, ''), '|', CHAR(3));
    DECLARE groups VARCHAR(4000) DEFAULT IFNULL(p_chrResourceGroups, '');
    DECLARE item VARCHAR(255);

    UPDATE Users SET PolicyID = IFNULL(p_intPolicyID, 0), Updater = p_chrUpdater, LastUpdate = NOW() WHERE UserID = p_chrUserID;
    DELETE FROM UserRoles WHERE UserID = p_chrUserID;
    WHILE roles <> '' DO
        SET item = TRIM(SUBSTRING_INDEX(roles, CHAR(3), 1));
        SET roles = IF(LOCATE(CHAR(3), roles) > 0, SUBSTRING(roles, LOCATE(CHAR(3), roles) + 1), '');
        IF item <> '' THEN
            INSERT IGNORE INTO UserRoles (UserID, RID) SELECT UserID, item FROM Users WHERE UserID = p_chrUserID AND item IN (SELECT RID FROM Roles);
        END IF;
    END WHILE;

    IF p_chrResourceGroups IS NOT NULL THEN
        DELETE FROM UserResourceGroups WHERE UserID = p_chrUserID;
        WHILE groups <> '' DO
            SET item = TRIM(SUBSTRING_INDEX(groups, CHAR(3), 1));
            SET groups = IF(LOCATE(CHAR(3), groups) > 0, SUBSTRING(groups, LOCATE(CHAR(3), groups) + 1), '');
            IF item <> '' THEN
                INSERT IGNORE INTO UserResourceGroups (UserID, ResourceGroupID) SELECT UserID, item FROM Users WHERE UserID = p_chrUserID;
            END IF;
        END WHILE;
    END IF;
END//
DELIMITER ;
