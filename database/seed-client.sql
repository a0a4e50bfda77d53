-- Seed rows of the client web service: the web client settings seed.sql lacks, and one resource
-- (desktop01, registered as its agent would at startup: RDP on 3389, no user logged on) serving the
-- role Desktops, given to the seed domain's plainuser (stubs/directory/seed.py), with a policy that
-- leaves every setting to the client. The pre-connect check (ClientPreconnectCheck in seed.sql) stays
-- off: it asks SyncDAS.
SET FOREIGN_KEY_CHECKS = 0;
INSERT INTO Configuration (FieldName, FieldValue) VALUES
    ('WebclientAutoDisconnect', '0'),
    ('WebClientConfigurationFlags', '32789'),
    ('WebClientDefaultLanguage', '1033');

INSERT INTO Roles (RID, RoleType, Description) VALUES
    ('Desktops', 0, 'Desktop users');

INSERT INTO Users (UserID, TypeInt, DisplayName, UPN) VALUES
    ('SAMDOM:plainuser', 0, 'Plain User', 'plainuser@samdom.test');

INSERT INTO UserRoles (UserID, RID) VALUES
    ('SAMDOM:plainuser', 'Desktops');

INSERT INTO Resources (ResourceID, Hostname, Address, Event, Description, InternalHostName, InternalNWAddress, Roles,
        ProtocolsList, LastUpdate) VALUES
    ('desktop01', 'desktop01.samdom.test', '127.0.0.1', 1, 'Desktop 01', 'desktop01.samdom.test', '127.0.0.1', 'Desktops;',
        '1:3389$0;', NOW());

INSERT INTO RolePolicies (RID) VALUES
    ('Desktops');
