-- Seed rows that name the directory stand-in's seed domain (stubs/directory/seed.py, domain samdom.test):
-- the administrator samadmin holds the Administrator role itself; the group SAM Operators (which holds the
-- group SAM Helpdesk, so its members through nesting) and the OU SAM Users are configured, the group with
-- an administrative role of its own. The Administrator role comes from seed.sql, which may load after
-- this file: the session checks no foreign keys while it loads.
SET FOREIGN_KEY_CHECKS = 0;
INSERT INTO Users (UserID, TypeInt, DisplayName, UPN) VALUES
    ('SAMDOM:samadmin', 0, 'Sam Admin', 'samadmin@samdom.test'),
    ('cn=sam operators,ou=sam users,dc=samdom,dc=test', 1, 'SAM Operators', NULL),
    ('ou=sam users,dc=samdom,dc=test', 2, 'SAM Users', NULL);

INSERT INTO Roles (RID, RoleType, Description) VALUES
    ('Operators', 1, 'Console operators');

INSERT INTO UserRoles (UserID, RID) VALUES
    ('SAMDOM:samadmin', 'Administrator'),
    ('cn=sam operators,ou=sam users,dc=samdom,dc=test', 'Operators');
