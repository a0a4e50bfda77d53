-- Data centers and the blade enclosures in them (admin console 008: managedatacenters.aspx and its popups).
-- A data center holds the login (user name and password) the API service (010) uses on its enclosures'
-- power management to power-cycle a blade; Timezone is the index of the zone in the console's time zone list.
CREATE TABLE DataCenters (
    DataCenterID INT          NOT NULL AUTO_INCREMENT PRIMARY KEY,
    DataCenter   VARCHAR(255) NOT NULL,
    Timezone     INT          NOT NULL DEFAULT 0,
    Username     VARCHAR(255) NULL,
    Password     VARCHAR(255) NULL
);

-- The enclosures the blades report when they register (Resources.EnclosureSerial, Enclosure, Rack,
-- EnclosureNWAddress), one per serial number, taken over by usp_telrinia_SearchEnclosures; DataCenterID 0
-- is an enclosure in no data center. Timeslice is the enclosure's power regulator time slice.
CREATE TABLE Enclosures (
    EnclosureID    INT          NOT NULL AUTO_INCREMENT PRIMARY KEY,
    SerialNumber   VARCHAR(64)  NOT NULL UNIQUE,
    Name           VARCHAR(64)  NULL,
    Rack           VARCHAR(64)  NULL,
    NetworkAddress VARCHAR(255) NULL,
    DataCenterID   INT          NOT NULL DEFAULT 0,
    Timeslice      INT          NOT NULL DEFAULT 0
);
