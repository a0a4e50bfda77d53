-- Seed rows of the admin console's policies and web client screens: the session protocols, the settings a
-- policy can hold (those the client service hands on, RolePolicies of schema-client.sql), the built-in
-- 'Global Policy', and an empty message of the day for each language of /Localization.xml.
INSERT INTO Protocols (ProtocolID, ProtocolName) VALUES
    (1, 'RDP'), (2, 'RDP6'), (3, 'RGS');

INSERT INTO PolicyFields (FieldID, FieldName, EngFieldName, ControlType, GroupName, SortOrder, HelpText) VALUES
    (1, 'Resolution', 'RESOLUTION', 1, 'Display', 1, ''),
    (2, 'Color depth', 'SCREENDEPTH', 1, 'Display', 2, ''),
    (3, 'Connection warning color', 'CONNECTIONWARNINGCOLOR', 2, 'Display', 3,
        CONCAT('(0xAARRGGBB) <a href="javascript:popupModal(''/manage/pop_ColorPicker.aspx'', ''ColorPicker'', ',
               '360, 320)">Pick a color</a>')),
    (4, 'Image quality', 'IMAGECODECQUALITY', 2, 'Display', 4, '(0-100)'),
    (5, 'Redirect printers', 'REDIRECTPRINTERS', 1, 'Local devices', 1, ''),
    (6, 'Redirect serial ports', 'REDIRECTPORTS', 1, 'Local devices', 2, ''),
    (7, 'Redirect smart cards', 'REDIRECTSMARTCARDS', 1, 'Local devices', 3, ''),
    (8, 'Redirect drives', 'RDP6REDIRECTDRIVES', 3, 'Local devices', 4,
        CONCAT('<a href="javascript:popupModal(''/manage/pop_DriveFilter.aspx'', ''DriveFilter'', 360, 640)">',
               'Drive Redirection</a>')),
    (9, 'Share the clipboard', 'REDIRECTCLIPBOARD', 1, 'Local devices', 5, ''),
    (10, 'Remote audio', 'SOUNDLOCATION', 1, 'Audio and keyboard', 1, ''),
    (11, 'Audio quality', 'AUDIOQUALITY', 1, 'Audio and keyboard', 2, ''),
    (12, 'Apply Windows key combinations', 'KEYSLOCATION', 1, 'Audio and keyboard', 3, ''),
    (13, 'Hot key sequence', 'HOTKEYSEQUENCE', 2, 'Audio and keyboard', 4, '(for example CTRL+ALT+F12)'),
    (14, 'Warning timeout', 'WARNINGTIMEOUT', 2, 'Timers', 1, '(seconds)'),
    (15, 'Error timeout', 'ERRORTIMEOUT', 2, 'Timers', 2, '(seconds)'),
    (16, 'Dialog timeout', 'DIALOGTIMEOUT', 2, 'Timers', 3, '(seconds)'),
    (17, 'Desktop background', 'WALLPAPER', 1, 'Miscellaneous', 1, ''),
    (18, 'Desktop theme', 'THEMES', 1, 'Miscellaneous', 2, ''),
    (19, 'Menu and window animation', 'ANIMATION', 1, 'Miscellaneous', 3, ''),
    (20, 'Show window contents while dragging', 'FULLDRAG', 1, 'Miscellaneous', 4, ''),
    (21, 'Bitmap caching', 'CACHING', 1, 'Miscellaneous', 5, ''),
    (22, 'Reconnect automatically', 'AUTORECONNECT', 1, 'Miscellaneous', 6, '');

INSERT INTO PolicyFieldOptions (FieldID, SortOrder, Value, EngValue) VALUES
    (1, 1, 'Client default', ''), (1, 2, 'Full screen', 'FULLSCREEN'), (1, 3, '800 x 600', '800x600'),
    (1, 4, '1024 x 768', '1024x768'), (1, 5, '1280 x 1024', '1280x1024'),
    (2, 1, 'Client default', ''), (2, 2, 'High color (16 bit)', '16'), (2, 3, 'True color (24 bit)', '24'),
    (2, 4, 'Highest quality (32 bit)', '32'),
    (10, 1, 'Client default', ''), (10, 2, 'On the local computer', '0'), (10, 3, 'On the remote computer', '1'),
    (10, 4, 'Do not play', '2'),
    (11, 1, 'Client default', ''), (11, 2, 'High', 'HIGH'), (11, 3, 'Medium', 'MEDIUM'), (11, 4, 'Low', 'LOW'),
    (12, 1, 'Client default', ''), (12, 2, 'On the local computer', '0'), (12, 3, 'On the remote computer', '1'),
    (12, 4, 'Full screen only', '2');

-- The on/off settings: the client's default, on or off.
INSERT INTO PolicyFieldOptions (FieldID, SortOrder, Value, EngValue)
    SELECT f.FieldID, o.SortOrder, o.Value, o.EngValue FROM PolicyFields f
    CROSS JOIN (SELECT 1 AS SortOrder, 'Client default' AS Value, '' AS EngValue UNION ALL SELECT 2, 'On', '1'
                UNION ALL SELECT 3, 'Off', '0') o
    WHERE f.FieldID IN (5, 6, 7, 9, 17, 18, 19, 20, 21, 22);

-- RGS has no drive, port or clipboard redirection and the RDP desktop settings; RDP has no image quality,
-- audio quality, hot keys or timers.
INSERT INTO PolicyFieldProtocols (FieldID, ProtocolID)
    SELECT f.FieldID, p.ProtocolID FROM PolicyFields f CROSS JOIN Protocols p
    WHERE (p.ProtocolID IN (1, 2) AND f.FieldID NOT IN (4, 11, 13, 14, 15, 16))
       OR (p.ProtocolID = 3 AND f.FieldID IN (1, 2, 3, 4, 5, 7, 10, 11, 12, 13, 14, 15, 16));

INSERT INTO policies (PolicyID, DisplayName) VALUES (1, 'Global Policy');

INSERT INTO Configuration (FieldName, FieldValue, LCID) VALUES
    ('motd', '', 1033), ('motd', '', 1036), ('motd', '', 1031), ('motd', '', 1043), ('motd', '', 1041),
    ('motd', '', 1042), ('motd', '', 2052);

