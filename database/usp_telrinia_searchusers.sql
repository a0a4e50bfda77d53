-- The users, groups and OUs the product knows (TypeInt 0 user, 1 group, 2 OU), with what the console shows of
-- them: their roles (U+0003-separated in Roles, comma-separated in DisplayRoles), administrative role, policy,
-- dedicated resources ("<br>"-separated in Resources) and the resource a user is on now (ResourceID, InUsed).
-- p_chrUserID matches exactly with p_intQuickFind 1 or an administrative role given (the popups, the
-- console's own sign-in), otherwise as part of the ID or display name (the roles page's search); the name,
-- domain and city filters match as parts; p_chrRole keeps those holding the role; p_chrTypes keeps the types
-- listed ("1,2"). Empty or NULL filters match every row. SyncDAS's group/OU upgrade reads UserID and TypeInt.
DROP PROCEDURE IF EXISTS usp_telrinia_searchusers;
DELIMITER //
CREATE PROCEDURE usp_telrinia_searchusers(
    IN p_chrUserID    VARCHAR(450),
    IN p_chrFirstName VARCHAR(255),
    IN p_chrLastName  VARCHAR(255),
    IN p_chrDomain    VARCHAR(450),
    IN p_chrCity      VARCHAR(255),
    IN p_chrCountry   VARCHAR(255),
    IN p_chrRole      VARCHAR(255),
    IN p_chrTypes     VARCHAR(100),
    IN p_intLang      INT,
    IN p_intQuickFind INT,
    IN p_chrAdminRole VARCHAR(4000))
BEGIN
    DECLARE exactID INT DEFAULT (IFNULL(p_intQuickFind, 0) = 1 OR p_chrAdminRole IS NOT NULL);

    SELECT u.UserID, u.UserID AS UPNID, u.TypeInt,
           CASE u.TypeInt WHEN 1 THEN 'Group' WHEN 2 THEN 'Organizational Unit' ELSE 'User' END AS Type,
           IFNULL(u.DisplayName, '') AS DisplayName, IFNULL(u.FirstName, '') AS FirstName,
           IFNULL(u.LastName, '') AS LastName, IFNULL(u.Email, '') AS Email,
           IFNULL(u.DomainUserName, '') AS DomainUserName, IFNULL(u.City, '') AS City,
           IFNULL(u.Country, '') AS Country,
           IFNULL(REPLACE((SELECT GROUP_CONCAT(ur.RID ORDER BY r.RoleType DESC, ur.RID SEPARATOR '\t')
                   FROM UserRoles ur JOIN Roles r ON r.RID = ur.RID WHERE ur.UserID = u.UserID), '\t', CHAR(3)), '') AS Roles,
           IFNULL((SELECT GROUP_CONCAT(ur.RID ORDER BY r.RoleType DESC, ur.RID SEPARATOR ', ')
                   FROM UserRoles ur JOIN Roles r ON r.RID = ur.RID WHERE ur.UserID = u.UserID), '') AS DisplayRoles,
           u.PolicyID,
           IFNULL((SELECT p.DisplayName FROM policies p WHERE p.PolicyID = u.PolicyID), '') AS Policy,
           IFNULL((SELECT MIN(ur.RID) FROM UserRoles ur JOIN Roles r ON r.RID = ur.RID
                   WHERE ur.UserID = u.UserID AND r.RoleType = 1), '') AS AdminRole,
           IFNULL((SELECT GROUP_CONCAT(IFNULL(res.InternalHostName, d.ResourceID) ORDER BY d.ResourceID SEPARATOR '<br>')
                   FROM UserResources d LEFT JOIN Resources res ON res.ResourceID = d.ResourceID
                   WHERE d.UserID = u.UserID), '') AS Resources,
           IFNULL((SELECT MIN(res.ResourceID) FROM Resources res
                   WHERE res.UserName IS NOT NULL AND (res.UPN = u.UserID
                         OR CONCAT(IFNULL(res.Domain, ''), ':', res.UserName) = u.UserID)), '') AS ResourceID,
           IFNULL((SELECT MIN(IFNULL(res.InternalHostName, res.ResourceID)) FROM Resources res
                   WHERE res.UserName IS NOT NULL AND (res.UPN = u.UserID
                         OR CONCAT(IFNULL(res.Domain, ''), ':', res.UserName) = u.UserID)), '') AS InUsed
    FROM Users u
    WHERE (IFNULL(p_chrUserID, '') = '' OR u.UserID = p_chrUserID
           OR (exactID = 0 AND (u.UserID LIKE CONCAT('%', p_chrUserID, '%')
                                OR u.DisplayName LIKE CONCAT('%', p_chrUserID, '%'))))
      AND (IFNULL(p_chrFirstName, '') = '' OR u.FirstName LIKE CONCAT('%', p_chrFirstName, '%'))
      AND (IFNULL(p_chrLastName, '') = '' OR u.LastName LIKE CONCAT('%', p_chrLastName, '%'))
      AND (IFNULL(p_chrDomain, '') = '' OR u.DomainUserName LIKE CONCAT('%', p_chrDomain, '%'))
      AND (IFNULL(p_chrCity, '') = '' OR u.City LIKE CONCAT('%', p_chrCity, '%'))
      AND (IFNULL(p_chrCountry, '') = '' OR u.Country LIKE CONCAT('%', p_chrCountry, '%'))
      AND (IFNULL(p_chrRole, '') = '' OR EXISTS (SELECT 1 FROM UserRoles ur WHERE ur.UserID = u.UserID AND ur.RID = p_chrRole))
      AND (IFNULL(p_chrTypes, '') = '' OR FIND_IN_SET(u.TypeInt, REPLACE(p_chrTypes, ' ', '')) > 0)
    ORDER BY (u.UserID = IFNULL(p_chrUserID, '')) DESC, u.UserID;
END//
DELIMITER ;
