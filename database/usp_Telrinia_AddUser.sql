-- Imports (or updates) a directory user (p_intType 0: UserID its principal name), group (1) or OU (2: UserID
-- its distinguished name) with what the directory told of it, and gives it the roles of p_chrRoles
-- (U+0003-separated; the administrative role first): its other roles are taken away, its administrative roles
-- only when p_intCopyAdministrator is 0 (with 1 the importing administrator may not choose one, and the
-- ones held stay). Names that are no role are skipped. The resource assignment (p_chrTemplate, p_chrFrom,
-- p_txtUserXML) is made afterwards by usp_SAM_DedicatedResourceFrom; p_intLang is not used.
DROP PROCEDURE IF EXISTS usp_Telrinia_AddUser;
DELIMITER //
CREATE PROCEDURE usp_Telrinia_AddUser(
    IN p_chrUserID            VARCHAR(450),
    IN p_chrFirstName         VARCHAR(255),
    IN p_chrLastName          VARCHAR(255),
    IN p_chrDisplayName       VARCHAR(255),
    IN p_chrEmail             VARCHAR(255),
    IN p_chrPhone             VARCHAR(64),
    IN p_intCopyAdministrator INT,
    IN p_chrCity              VARCHAR(255),
    IN p_chrCountry           VARCHAR(255),
    IN p_chrDomainUserName    VARCHAR(450),
    IN p_chrRoles             VARCHAR(4000),
    IN p_intType              INT,
    IN p_chrUpdater           VARCHAR(450),
    IN p_intLang              INT,
    IN p_chrTemplate          VARCHAR(450),
    IN p_chrFrom              VARCHAR(100),
    IN p_txtUserXML           LONGTEXT)
BEGIN
    DECLARE roles VARCHAR(4000) DEFAULT REPLACE(IFNULL(p_chrRoles, ''), '|', CHAR(3));
    DECLARE role VARCHAR(255);

    INSERT INTO Users (UserID, TypeInt, DisplayName, FirstName, LastName, Email, Phone, City, Country, DomainUserName,
                       Updater, LastUpdate)
    VALUES (p_chrUserID, IFNULL(p_intType, 0), p_chrDisplayName, p_chrFirstName, p_chrLastName, p_chrEmail, p_chrPhone,
            p_chrCity, p_chrCountry, p_chrDomainUserName, p_chrUpdater, NOW())
    ON DUPLICATE KEY UPDATE TypeInt = VALUES(TypeInt), DisplayName = VALUES(DisplayName), FirstName = VALUES(FirstName),
        LastName = VALUES(LastName), Email = VALUES(Email), Phone = VALUES(Phone), City = VALUES(City),
        Country = VALUES(Country), DomainUserName = VALUES(DomainUserName), Updater = VALUES(Updater),
        LastUpdate = VALUES(LastUpdate);

    DELETE ur FROM UserRoles ur JOIN Roles r ON r.RID = ur.RID
    WHERE ur.UserID = p_chrUserID AND (r.RoleType <> 1 OR IFNULL(p_intCopyAdministrator, 0) = 0);

    WHILE roles <> '' DO
        SET role = TRIM(SUBSTRING_INDEX(roles, CHAR(3), 1));
        SET roles = IF(LOCATE(CHAR(3), roles) > 0, SUBSTRING(roles, LOCATE(CHAR(3), roles) + 1), '');
        IF role <> '' THEN
            INSERT IGNORE INTO UserRoles (UserID, RID) SELECT p_chrUserID, RID FROM Roles WHERE RID = role;
        END IF;
    END WHILE;
END//
DELIMITER ;
