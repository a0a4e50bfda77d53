-- Seed rows of the resources screens: the layout of a device given none (the console shows it as
-- "Unmanaged"), and the columns the resource list can show.
INSERT INTO MLOs (MonitorLayoutID, Description) VALUES
    ('@@@UNMANAGED@@@', 'Default identifier');

INSERT INTO ResourceListColumns (Value, Text) VALUES
    ('ExternalNWAddress', 'Address'),
    ('InternalHostName', 'Host name'),
    ('Description', 'Description'),
    ('Enabled', 'Enabled'),
    ('Roles', 'Assigned roles'),
    ('InUsed', 'State'),
    ('REB', 'Rack-Enclosure-Bay');
