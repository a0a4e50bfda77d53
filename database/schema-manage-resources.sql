-- Tables of the admin console's resources screens (008: manageresources, ResourceView, ManageResourceGroups,
-- manageaccessdevices, managemlos and their popups): the resource (asset) groups and what is put in them, the
-- access devices, the monitor layouts (MLOs) the console defines, and the columns the resource list can show.
-- An access device's monitor layout is its default layout in MonitorLayouts (schema-api.sql, the API service's
-- table); layouts and devices the API service records there are listed beside those made here.

-- Resource (asset) groups.
CREATE TABLE ResourceGroups (
    ResourceGroupID VARCHAR(255)  NOT NULL PRIMARY KEY,
    Description     VARCHAR(1000) NULL
);

-- The groups of a resource (Resources of schema-client.sql).
CREATE TABLE ResourceResourceGroups (
    ResourceID      VARCHAR(128) NOT NULL,
    ResourceGroupID VARCHAR(255) NOT NULL,
    PRIMARY KEY (ResourceID, ResourceGroupID),
    FOREIGN KEY (ResourceID) REFERENCES Resources (ResourceID) ON DELETE CASCADE,
    FOREIGN KEY (ResourceGroupID) REFERENCES ResourceGroups (ResourceGroupID) ON DELETE CASCADE ON UPDATE CASCADE
);

-- Access devices (thin clients), by serial number, as the console records them and their devices report them.
CREATE TABLE AccessDevices (
    SerialNumber          VARCHAR(64)  NOT NULL PRIMARY KEY,
    FriendlyName          VARCHAR(255) NULL,
    HostName              VARCHAR(64)  NULL,
    NWAddress             VARCHAR(255) NULL,
    HardwareAddress       VARCHAR(255) NULL,
    AssetTag              VARCHAR(30)  NULL,
    OperatingSystem       VARCHAR(255) NULL,
    OperatingSystemCSD    VARCHAR(255) NULL,
    OperatingSystemLocale INT          NOT NULL DEFAULT 0
);

CREATE TABLE AccessDeviceResourceGroups (
    SerialNumber    VARCHAR(64)  NOT NULL,
    ResourceGroupID VARCHAR(255) NOT NULL,
    PRIMARY KEY (SerialNumber, ResourceGroupID),
    FOREIGN KEY (SerialNumber) REFERENCES AccessDevices (SerialNumber) ON DELETE CASCADE ON UPDATE CASCADE,
    FOREIGN KEY (ResourceGroupID) REFERENCES ResourceGroups (ResourceGroupID) ON DELETE CASCADE ON UPDATE CASCADE
);

-- Monitor layouts defined in the console; '@@@UNMANAGED@@@' (seed) is the layout of a device given none.
CREATE TABLE MLOs (
    MonitorLayoutID VARCHAR(255)  NOT NULL PRIMARY KEY,
    Description     VARCHAR(1000) NULL
);

CREATE TABLE MloResourceGroups (
    MonitorLayoutID VARCHAR(255) NOT NULL,
    ResourceGroupID VARCHAR(255) NOT NULL,
    PRIMARY KEY (MonitorLayoutID, ResourceGroupID),
    FOREIGN KEY (MonitorLayoutID) REFERENCES MLOs (MonitorLayoutID) ON DELETE CASCADE ON UPDATE CASCADE,
    FOREIGN KEY (ResourceGroupID) REFERENCES ResourceGroups (ResourceGroupID) ON DELETE CASCADE ON UPDATE CASCADE
);

-- The columns an administrator can choose for the resource list (ResourceView.aspx; the second result of
-- usp_Telrinia_SearchAdminConfigs): Value is the list's field, Text its caption.
CREATE TABLE ResourceListColumns (
    Value VARCHAR(64)  NOT NULL PRIMARY KEY,
    Text  VARCHAR(255) NOT NULL
);
