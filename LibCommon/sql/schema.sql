-- Tables that LibCommon reads: configuration values (ConfigValues) and the known citizen-card environments (UserAgent).
CREATE TABLE config (
    [key] NVARCHAR(64) NOT NULL PRIMARY KEY,
    [value] NVARCHAR(MAX) NULL
);

CREATE TABLE BKU (
    BkuName NVARCHAR(128) NOT NULL,
    MinVersion NVARCHAR(32) NOT NULL,
    portable BIT NOT NULL,
    ATrustExt BIT NOT NULL,
    G2 BIT NOT NULL,
    G3 BIT NOT NULL,
    G4 BIT NOT NULL,
    ACOS BIT NOT NULL
);
