-- Test data for the SQL Server stand-in, after the schema scripts of LibCommon and LibXccpCertManager.
INSERT INTO config ([key], [value]) VALUES
    ('OnlineBkuUrl', 'https://bku.example/online'),
    ('EstimatedTimeForPinSet', '30'),
    ('EstimatedTimeForCommand', 'soon'),
    ('TestSystem', 'YES'),
    ('FlagTrue', 'true'), ('WithSemicolon', 'a;b'), ('Flag1', '1'), ('FlagFalse', 'False'), ('FlagNo', 'no'), ('Flag0', '0'), ('FlagOther', 'maybe'),
    ('WebServiceRegistrierkasseChip', 'https://ws.example/rk'), ('WebServiceACOS', 'https://ws.example/acos'),
    ('WebServiceCardOS', 'https://ws.example/cardos'), ('WebServiceAcosId', 'https://ws.example/acosid'),
    ('WebServiceOnlineCrs', 'https://ws.example/crs'), ('NullValue', NULL);

INSERT INTO BKU (BkuName, MinVersion, portable, ATrustExt, G2, G3, G4, ACOS) VALUES
    ('MOCCA', '1.3', 1, 0, 1, 0, 0, 0),
    ('trustDesk', '4.2', 0, 1, 0, 1, 1, 0),
    ('trustDesk', '5.0', 0, 1, 0, 0, 0, 1);
