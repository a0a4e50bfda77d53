-- The administrative features and their permissions (the names AdminVerification and the menu read), and
-- the seed operators' role (seed-directory.sql) given the right to view resources and reports.
INSERT INTO SecurityFeatures (SecurityConstant, RefConstant, TaskDescription, Permission) VALUES
    (101, 1, 'Users', 'View'), (102, 1, 'Users', 'Add'), (103, 1, 'Users', 'Modify'), (104, 1, 'Users', 'Delete'),
    (105, 1, 'Users', 'Assign Roles'),
    (201, 2, 'Roles', 'View'), (202, 2, 'Roles', 'Add'), (203, 2, 'Roles', 'Modify'), (204, 2, 'Roles', 'Delete'),
    (301, 3, 'Resources', 'View'), (302, 3, 'Resources', 'Add'), (303, 3, 'Resources', 'Modify'),
    (304, 3, 'Resources', 'Delete'), (305, 3, 'Resources', 'Disable'), (306, 3, 'Resources', 'Enable'),
    (307, 3, 'Resources', 'Logoff user'), (308, 3, 'Resources', 'Restart'), (309, 3, 'Resources', 'Send message'),
    (310, 3, 'Resources', 'Shutdown'), (311, 3, 'Resources', 'Synchronize'), (312, 3, 'Resources', 'Assign Asset Groups'),
    (401, 4, 'Policies', 'View'), (402, 4, 'Policies', 'Add'), (403, 4, 'Policies', 'Modify'), (404, 4, 'Policies', 'Delete'),
    (501, 5, 'System Settings', 'View'), (502, 5, 'System Settings', 'Add'), (503, 5, 'System Settings', 'Modify'),
    (504, 5, 'System Settings', 'Delete'),
    (601, 6, 'Reports', 'View'), (602, 6, 'Reports', 'Add'),
    (701, 7, 'Log', 'View'), (704, 7, 'Log', 'Delete'),
    (801, 8, 'Asset Group', 'View'), (802, 8, 'Asset Group', 'Add'), (803, 8, 'Asset Group', 'Modify'), (804, 8, 'Asset Group', 'Delete');

SET FOREIGN_KEY_CHECKS = 0;
INSERT INTO RoleSecurity (RID, SecurityConstant, PermissionBit) VALUES
    ('Operators', 301, 1), ('Operators', 601, 1);
SET FOREIGN_KEY_CHECKS = 1;
