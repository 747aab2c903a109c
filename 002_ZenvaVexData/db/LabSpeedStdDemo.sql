-- The SQL Server demo database (LabSpeedStdDemo), as SQLite: sqlite3 LabSpeedStdDemo.db < LabSpeedStdDemo.sql
CREATE TABLE _SampleTypes (Id INT PRIMARY KEY, Label TEXT);
INSERT INTO _SampleTypes VALUES (1, 'Unknown'), (2, 'QC'), (3, 'FullFrame'), (4, 'CalStandard'), (5, 'TimeScan');
CREATE TABLE Users (Id INT PRIMARY KEY, Name TEXT);
INSERT INTO Users VALUES (1, 'analyst'), (2, 'supervisor');
CREATE TABLE Library (Id INT PRIMARY KEY, Name TEXT);
INSERT INTO Library VALUES (1, 'Routine'), (2, 'Research');
CREATE TABLE Instruments (Id INT PRIMARY KEY, Name TEXT);
INSERT INTO Instruments VALUES (1, 'ICP-1'), (2, 'ICP-2');
CREATE TABLE Methods (Id INT PRIMARY KEY, Name TEXT, Version INT, DateCreated DATETIME, DateModified DATETIME,
  DateDeleted DATETIME, Description TEXT, Creator TEXT, ModifiedBy TEXT, Locked BIT, InstrumentId INT);
INSERT INTO Methods VALUES
  (1, 'Metals', 1, datetime('now', '-60 days'), datetime('now', '-30 days'), NULL, 'Trace metals', 'analyst', 'supervisor', 1, 1),
  (2, 'Water', 2, datetime('now', '-50 days'), datetime('now', '-20 days'), NULL, 'Drinking water', 'supervisor', 'supervisor', 0, 2);
CREATE TABLE Samples (Id INT PRIMARY KEY, Name TEXT, SampleTypeId INT, AcquireDate DATETIME, StorageDate DATETIME,
  Comment TEXT, MethodId INT, UserId INT, LibraryId INT, InstrumentId INT,
  CorrectionFactor REAL, SampleWeight REAL, InitialVolume REAL, FinalVolume REAL, Active BIT DEFAULT 1);
INSERT INTO Samples (Id, Name, SampleTypeId, AcquireDate, StorageDate, Comment, MethodId, UserId, LibraryId, InstrumentId,
  CorrectionFactor, SampleWeight, InitialVolume, FinalVolume) VALUES
  (1, 'Cal Std 1', 4, datetime('now', '-5 days'), datetime('now', '-5 days', '+5 minutes'), 'Calibration', 1, 1, 1, 1, 1.0, 0.5, 10, 50),
  (2, 'QC Check 1', 2, datetime('now', '-5 days', '+1 hours'), datetime('now', '-5 days', '+65 minutes'), 'Check standard', 1, 1, 1, 1, 1.0, 0.5, 10, 50),
  (3, 'River 12', 1, datetime('now', '-4 days'), datetime('now', '-4 days', '+5 minutes'), 'Site A', 1, 1, 1, 1, 1.1, 0.6, 10, 50),
  (4, 'River 13', 1, datetime('now', '-4 days', '+1 hours'), datetime('now', '-4 days', '+65 minutes'), 'Site B', 2, 2, 2, 2, 1.0, 0.4, 20, 50),
  (5, 'Cal Std 2', 4, datetime('now', '-3 days'), datetime('now', '-3 days', '+5 minutes'), 'Calibration', 2, 2, 2, 2, 1.0, 0.5, 10, 50),
  (6, 'Tap 7', 1, datetime('now', '-3 days', '+1 hours'), datetime('now', '-3 days', '+65 minutes'), 'Kitchen', 2, 2, 1, 2, 1.0, 0.5, 25, 50),
  (7, 'QC Check 2', 2, datetime('now', '-2 days'), datetime('now', '-2 days', '+5 minutes'), 'Check standard', 2, 1, 2, 1, 1.0, 0.5, 10, 50),
  (8, 'Well 3', 1, datetime('now', '-1 days'), datetime('now', '-1 days', '+5 minutes'), 'Farm', 1, 2, 1, 1, 0.9, 0.7, 10, 50),
  (9, 'Spectrum 1', 3, datetime('now', '-1 days', '+1 hours'), datetime('now', '-1 days', '+65 minutes'), 'Full frame', 1, 1, 1, 1, 1.0, 0.5, 10, 50);
CREATE TABLE ElementLines (Id INT PRIMARY KEY, SampleId INT, LineIndex SMALLINT, Element TEXT, Wavelength REAL,
  Intensity REAL, Concentration REAL, Units TEXT);
INSERT INTO ElementLines
  SELECT S.Id * 10 + L.LineIndex, S.Id, L.LineIndex, L.Element, L.Wavelength, 1000.0 * S.Id + L.LineIndex, 0.25 * S.Id * L.LineIndex, 'mg/L'
  FROM Samples S, (SELECT 1 AS LineIndex, 'Cu' AS Element, 324.754 AS Wavelength UNION ALL SELECT 2, 'Zn', 213.857) L;
CREATE TABLE ResultRepeats (Id INT PRIMARY KEY, SampleId INT, LineIndex SMALLINT, RepeatIndex SMALLINT,
  Intensity REAL, Concentration REAL);
INSERT INTO ResultRepeats
  SELECT E.Id * 10 + R.RepeatIndex, E.SampleId, E.LineIndex, R.RepeatIndex, E.Intensity + R.RepeatIndex, E.Concentration * (0.99 + 0.01 * R.RepeatIndex)
  FROM ElementLines E, (SELECT 1 AS RepeatIndex UNION ALL SELECT 2 UNION ALL SELECT 3) R;
CREATE TABLE Journal (Id INT PRIMARY KEY, DateTime DATETIME, Severity TEXT, Description TEXT, Details TEXT, UserId INT);
INSERT INTO Journal VALUES
  (1, datetime('now', '-5 days'), 'Info', 'Calibration started', 'Metals', 1),
  (2, datetime('now', '-5 days', '+1 hours'), 'Alert', 'QC near limit', 'Cu 324.754', 1),
  (3, datetime('now', '-4 days'), 'Info', 'Sample stored', 'River 12', 1),
  (4, datetime('now', '-3 days'), 'Error', 'Plasma off', 'ICP-2', 2),
  (5, datetime('now', '-2 days'), 'Info', 'Method changed', 'Water', 2),
  (6, datetime('now', '-1 days'), 'Debug', 'Detector read', 'ICP-1', 2);
