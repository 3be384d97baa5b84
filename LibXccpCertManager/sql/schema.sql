-- The table that LibXccpCertManager reads: XccpB64 and XccpPwd (the Xccp certificate as PKCS#12), XccpServer, XccpPort.
CREATE TABLE general_config (
    [key] NVARCHAR(64) NOT NULL PRIMARY KEY,
    [value] NVARCHAR(MAX) NULL
);
