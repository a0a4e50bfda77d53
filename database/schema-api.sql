-- Tables of the API web service (010, /api): the monitor layouts an access device (by serial number) has
-- saved, the first one saved being its default, and each user's static assignments under a layout (the
-- resources or connections in it, in order, with their place and size on the device's monitors).
CREATE TABLE MonitorLayouts (
    SerialNumber    VARCHAR(64)  NOT NULL,
    MonitorLayoutID VARCHAR(255) NOT NULL,
    IsDefault       INT          NOT NULL DEFAULT 0,
    PRIMARY KEY (SerialNumber, MonitorLayoutID)
);

CREATE TABLE UserStaticAssignments (
    UserID                VARCHAR(450) NOT NULL,
    MonitorLayoutID       VARCHAR(255) NOT NULL,
    OrderID               INT          NOT NULL,
    SerialNumber          VARCHAR(64)  NOT NULL,
    IsResource            INT          NOT NULL DEFAULT 0,
    Name                  VARCHAR(255) NULL,
    FriendlyName          VARCHAR(255) NULL,
    IsUsbDefault          SMALLINT     NOT NULL DEFAULT 0,
    IsCommonPolicyDefault SMALLINT     NOT NULL DEFAULT 0,
    X                     INT          NOT NULL DEFAULT 0,
    Y                     INT          NOT NULL DEFAULT 0,
    Width                 INT          NOT NULL DEFAULT 0,
    Height                INT          NOT NULL DEFAULT 0,
    PRIMARY KEY (UserID, MonitorLayoutID, OrderID)
);
