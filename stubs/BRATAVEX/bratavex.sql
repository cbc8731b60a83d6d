-- Stand-in BRATAVEX Image database (stubs/BRATAVEX/setup.sh loads it into a SQLite file that stubs/VistaDB.NET20 opens):
-- DrataLin's tables (112, DataAccessLayer.Create*Table) with its column types, schema 1.3, and one patient's exams;
-- its IDENTITY keys take the row's rowid when an insert names no key (the triggers below), and stay int, as DrataLin reads them.
CREATE TABLE System (SchemaMajorVersion int NOT NULL, SchemaMinorVersion int NOT NULL, LastBackupDate datetime NOT NULL, LastPackDate datetime NOT NULL,
  CustomerIdentifier nvarchar(450), GUID nvarchar(450), MachineIdentifier nvarchar(450), LastMachineIdentifierCheck datetime NOT NULL,
  ExamAcquisitionKey nvarchar(450), NetworkKey nvarchar(450));
CREATE TABLE Patients (PatientId int PRIMARY KEY, BridgeId nvarchar(450), NameLast nvarchar(450) NOT NULL, NameFirst nvarchar(450) NOT NULL,
  NameMiddle nvarchar(450), DateOfBirth datetime, GovernmentId nvarchar(450), Gender int DEFAULT '0' NOT NULL, StreetAddress1 nvarchar(450),
  StreetAddress2 nvarchar(450), City nvarchar(450), State nvarchar(450), PostalCode nvarchar(450), PhoneHome nvarchar(450), PhoneWork nvarchar(450),
  PhoneMobile nvarchar(450), EmailAddress nvarchar(450), CreatedDate datetime NOT NULL);
CREATE TABLE Exams (ExamId int PRIMARY KEY, PatientId int REFERENCES Patients (PatientId), ClioLayout nvarchar(4000) NOT NULL, CreatedDate datetime NOT NULL);
CREATE TABLE ClioImages (ClioImageId int PRIMARY KEY, PatientId int REFERENCES Patients (PatientId), ExamId int REFERENCES Exams (ExamId),
  Source nvarchar(450) NOT NULL, PlaceholderIndex int, PlaceholderType int NOT NULL, ToothNumbers nvarchar(450), CreatedDate datetime NOT NULL,
  UmPerPixel float DEFAULT '0' NOT NULL, Hash nvarchar(450), Rotation int DEFAULT '0' NOT NULL, Mirrored bit DEFAULT '0' NOT NULL,
  Inverted bit DEFAULT '0' NOT NULL, Gamma float DEFAULT '1.0' NOT NULL, Contrast int DEFAULT '0' NOT NULL, ColorizeGamma float DEFAULT '1.0' NOT NULL,
  ColorizeContrast int DEFAULT '0' NOT NULL, ReliefGamma float DEFAULT '1.0' NOT NULL, ReliefContrast int DEFAULT '0' NOT NULL,
  Filter int DEFAULT '0' NOT NULL, Description nvarchar(450), AdvancedFilter nvarchar(128));
CREATE INDEX IX_Patients_BridgeId ON Patients (BridgeId);
CREATE TRIGGER Patients_Identity AFTER INSERT ON Patients WHEN NEW.PatientId IS NULL BEGIN UPDATE Patients SET PatientId = NEW.rowid WHERE rowid = NEW.rowid; END;
CREATE TRIGGER Exams_Identity AFTER INSERT ON Exams WHEN NEW.ExamId IS NULL BEGIN UPDATE Exams SET ExamId = NEW.rowid WHERE rowid = NEW.rowid; END;
CREATE TRIGGER ClioImages_Identity AFTER INSERT ON ClioImages WHEN NEW.ClioImageId IS NULL BEGIN UPDATE ClioImages SET ClioImageId = NEW.rowid WHERE rowid = NEW.rowid; END;
CREATE INDEX IX_Exams_PatientId_CreatedDate ON Exams (PatientId, CreatedDate DESC);

INSERT INTO System (SchemaMajorVersion, SchemaMinorVersion, LastBackupDate, LastPackDate, LastMachineIdentifierCheck)
  VALUES (1, 3, '1753-01-01 00:00:00', '1753-01-01 00:00:00', '1753-01-01 00:00:00');
-- BridgeId is the practice's patient id, which the connector sends as its Patient.Guid.
INSERT INTO Patients (PatientId, BridgeId, NameLast, NameFirst, NameMiddle, DateOfBirth, Gender, CreatedDate)
  VALUES (1, '1001', 'Lee', 'Ann', '', '1980-02-03 00:00:00', 2, '2026-11-02 09:00:00');
-- ClioLayout: a header, then one "X,Y,cable,set,type,zoom" entry per placeholder, '|' between them.
INSERT INTO Exams (ExamId, PatientId, ClioLayout, CreatedDate) VALUES
  (1, 1, 'Bitewings|0.3,0.5,CableDown,True,XraySize1,1|0.7,0.5,CableUp,True,XraySize1,1', '2026-11-02 09:10:00'),
  (2, 1, 'Single|0.5,0.5,CableDown,True,XrayTwain,1', '2026-11-20 14:30:00');
INSERT INTO ClioImages (ClioImageId, PatientId, ExamId, Source, PlaceholderIndex, PlaceholderType, ToothNumbers, CreatedDate, Rotation, Mirrored, Inverted, Gamma, Contrast, Filter) VALUES
  (1, 1, 1, 'Sensor', 0, 1, '2,3', '2026-11-02 09:11:00', 0, 0, 0, 1.0, 0, 0),
  (2, 1, 1, 'Sensor', 1, 1, '30', '2026-11-02 09:12:00', 0, 1, 0, 1.2, 10, 0),
  (3, 1, 2, 'Sensor', 0, 8, NULL, '2026-11-20 14:31:00', 2, 0, 1, 1.0, 0, 1);
