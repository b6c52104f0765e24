-- Stand-in for the host's SQL Server database: the tables the plug-in and the host stand-in read,
-- in SQLite. Identity ids are AUTOINCREMENT, so IDENT_CURRENT('T') reads sqlite_sequence.
-- Conventions:
--   PH.Type            the element type, as AttributeType: 1 Commercial, 2 Jingle, 3 Music, 4 Programm, 5 News.
--   PH sizes           in samples at PH.SampleRate (Hz): DataSize (whole file), RollIn, RollOut,
--                      StartThis, StartNext; runtime = (DataSize - RollIn - RollOut - StartThis - StartNext) / SampleRate.
--   PH.FileName        relative to the root folder.
--   PH.RotationLimit   last date the spot may be played (NULL: no date limit); IsInRotation 0 takes the
--                      spot out of rotation on every date while a limit is set.
--   PH.DayTimeRestriction  NULL or '' for none, else 7 groups separated by ';' (Monday .. Sunday), each
--                      24 characters '0'/'1' for hours 0..23; '1' means the spot must not be played then.
--   SCHEDULES.Path     the schedule's folder, relative to the root folder; MainScheduleId is the support
--                      (main) schedule's id, NULL for none.
--   PH_TO_ATTRVALS.SCH_ORDER  the schedule order (played count) of the spot for that value.

create table NETWORKS (
  Id INTEGER PRIMARY KEY AUTOINCREMENT,
  Name TEXT NOT NULL COLLATE NOCASE);

create table SCHEDULES (
  Id INTEGER PRIMARY KEY AUTOINCREMENT,
  Name TEXT NOT NULL COLLATE NOCASE,
  Path TEXT NOT NULL COLLATE NOCASE,
  Network_Id INTEGER NULL REFERENCES NETWORKS (Id),
  MainScheduleId INTEGER NULL REFERENCES SCHEDULES (Id));

create table ATTRIBS (
  Id INTEGER PRIMARY KEY AUTOINCREMENT,
  Name TEXT NOT NULL COLLATE NOCASE,
  Type INTEGER NOT NULL DEFAULT 0,
  NICK TEXT NULL COLLATE NOCASE,
  Deleted BIT NOT NULL DEFAULT 0);

create table ATTRIB_VALS (
  Id INTEGER PRIMARY KEY AUTOINCREMENT,
  Attr_Id INTEGER NULL REFERENCES ATTRIBS (Id),
  Name TEXT NOT NULL COLLATE NOCASE,
  Type INTEGER NOT NULL DEFAULT 0,
  Deleted BIT NOT NULL DEFAULT 0);

create table PH (
  Id INTEGER PRIMARY KEY AUTOINCREMENT,
  Name TEXT NOT NULL COLLATE NOCASE,
  FileName TEXT NOT NULL COLLATE NOCASE,
  Type INTEGER NOT NULL DEFAULT 0,
  SampleRate INTEGER NOT NULL DEFAULT 44100,
  DataSize INTEGER NOT NULL DEFAULT 0,
  RollIn INTEGER NOT NULL DEFAULT 0,
  RollOut INTEGER NOT NULL DEFAULT 0,
  StartThis INTEGER NOT NULL DEFAULT 0,
  StartNext INTEGER NOT NULL DEFAULT 0,
  MeltevanId TEXT NULL COLLATE NOCASE,
  Archive BIT NOT NULL DEFAULT 0,
  Deleted BIT NOT NULL DEFAULT 0,
  RotationLimit DATETIME NULL,
  IsInRotation BIT NOT NULL DEFAULT 1,
  DayTimeRestriction TEXT NULL);

create table PH_TO_ATTRVALS (
  Id INTEGER PRIMARY KEY AUTOINCREMENT,
  PH_Id INTEGER NOT NULL REFERENCES PH (Id),
  AttrVal_Id INTEGER NOT NULL REFERENCES ATTRIB_VALS (Id),
  SCH_ORDER INTEGER NOT NULL DEFAULT 0);

-- The category attribute is always id 1.
insert into ATTRIBS (Name, Type, NICK) values ('Category', 0, 'CATEGORY');

-- DEMO DATA
insert into NETWORKS (Name) values ('City FM'), ('Radio North');

insert into SCHEDULES (Name, Path, Network_Id, MainScheduleId) values
  ('Morning', 'Schedules\Morning', 1, NULL),
  ('Evening', 'Schedules\Evening', 1, NULL),
  ('North Day', 'Schedules\NorthDay', 2, 1);

insert into ATTRIB_VALS (Name, Type, Attr_Id) values
  ('Auto', 1, 1), ('Food', 1, 1), ('Retail', 1, 1),
  ('Station', 2, 1), ('Weather', 2, 1), ('Imaging', 2, 1),
  ('Pop', 3, 1), ('Jazz', 3, 1), ('Rock', 3, 1),
  ('Talk', 4, 1),
  ('Local', 5, 1), ('Sport', 5, 1);

-- The MELTEVAN attributes and values, as AddMeltevanAttributes makes them: one per type 1..5, each
-- with one value per DercoElemType.
insert into ATTRIBS (Name, Type, NICK) values
  ('Meltevan', 1, 'MELTEVAN'), ('Meltevan', 2, 'MELTEVAN'), ('Meltevan', 3, 'MELTEVAN'),
  ('Meltevan', 4, 'MELTEVAN'), ('Meltevan', 5, 'MELTEVAN');
insert into ATTRIB_VALS (Name, Type, Attr_Id)
  select e.Name, a.Type, a.Id
  from ATTRIBS a,
    (select 0 as n, 'Opener' as Name union all select 1, 'Promo' union all select 2, 'In'
     union all select 3, 'Traffic' union all select 4, 'Out' union all select 5, 'MeltevanSong'
     union all select 6, 'Torti' union all select 7, 'StationID' union all select 8, 'Closer') e
  where a.NICK = 'MELTEVAN'
  order by a.Id, e.n;

insert into PH (Name, FileName, Type, SampleRate, DataSize, RollIn, RollOut, StartThis, StartNext,
                MeltevanId, Archive, RotationLimit, IsInRotation, DayTimeRestriction) values
  ('Morning Opener', 'Media\Jingles\MorningOpener.wav', 2, 44100, 352800, 4410, 4410, 0, 0, 'OPEN-1', 0, NULL, 1, NULL),
  ('Station ID Short', 'Media\Jingles\StationIdShort.wav', 2, 44100, 176400, 0, 0, 0, 0, 'SID', 0, NULL, 1, NULL),
  ('Station ID Long', 'Media\Jingles\StationIdLong.wav', 2, 48000, 480000, 0, 9600, 0, 0, 'SID', 0, NULL, 1, NULL),
  ('Weather In', 'Media\Jingles\WeatherIn.wav', 2, 44100, 264600, 0, 0, 0, 0, 'WX-IN', 0, NULL, 1, NULL),
  ('Weather Out', 'Media\Jingles\WeatherOut.wav', 2, 44100, 220500, 0, 0, 0, 0, 'WX-OUT', 0, NULL, 1, NULL),
  ('Evening Closer', 'Media\Jingles\EveningCloser.wav', 2, 44100, 441000, 0, 0, 0, 0, NULL, 0, NULL, 1, NULL),
  ('Weekend Promo', 'Media\Promos\Weekend.wav', 2, 44100, 1323000, 0, 0, 0, 0, 'PROMO-WE', 0, '2030-12-31 00:00:00', 1, NULL),
  ('Auto Dealer 30s', 'Media\Ads\AutoDealer.wav', 1, 44100, 1323000, 22050, 22050, 0, 0, 'AD-AUTO', 0, NULL, 1, NULL),
  ('Pizza House 20s', 'Media\Ads\PizzaHouse.wav', 1, 44100, 882000, 0, 0, 0, 0, 'AD-PIZZA', 0, NULL, 1,
   '000000111100000000000000;000000111100000000000000;000000111100000000000000;000000111100000000000000;000000111100000000000000;000000000000000000000000;000000000000000000000000'),
  ('Supermarket 15s', 'Media\Ads\Supermarket.wav', 1, 48000, 720000, 0, 0, 0, 0, 'AD-MARKET', 0, NULL, 1,
   '000000000000000000000000;000000000000000000000000;000000000000000000000000;000000000000000000000000;000000000000000000000000;000000000000000000000000;111111111111111111111111'),
  ('Filler Song Pop', 'Media\Music\FillerPop.wav', 3, 44100, 2690100, 22050, 22050, 0, 0, 'SONG-POP', 0, NULL, 1, NULL),
  ('Filler Song Jazz', 'Media\Music\FillerJazz.wav', 3, 44100, 7938000, 0, 0, 0, 0, 'SONG-JAZZ', 0, '2020-01-01 00:00:00', 1, NULL),
  ('Old Promo', 'Media\Promos\Old.wav', 2, 44100, 441000, 0, 0, 0, 0, 'PROMO-OLD', 1, NULL, 1, NULL);

-- Links: spot, value, value type, attribute nick, SCH_ORDER.
create temp table L (Spot, Val, Type, Nick, Ord);
insert into L values
  ('Morning Opener', 'Station', 2, 'CATEGORY', 0), ('Morning Opener', 'Opener', 2, 'MELTEVAN', 2),
  ('Station ID Short', 'Station', 2, 'CATEGORY', 0), ('Station ID Short', 'StationID', 2, 'MELTEVAN', 5),
  ('Station ID Long', 'Station', 2, 'CATEGORY', 0), ('Station ID Long', 'StationID', 2, 'MELTEVAN', 3),
  ('Weather In', 'Weather', 2, 'CATEGORY', 0), ('Weather In', 'In', 2, 'MELTEVAN', 1),
  ('Weather Out', 'Weather', 2, 'CATEGORY', 0), ('Weather Out', 'Out', 2, 'MELTEVAN', 1),
  ('Evening Closer', 'Station', 2, 'CATEGORY', 0), ('Evening Closer', 'Closer', 2, 'MELTEVAN', 0),
  ('Weekend Promo', 'Imaging', 2, 'CATEGORY', 0), ('Weekend Promo', 'Promo', 2, 'MELTEVAN', 4),
  ('Auto Dealer 30s', 'Auto', 1, 'CATEGORY', 0), ('Auto Dealer 30s', 'Traffic', 1, 'MELTEVAN', 7),
  ('Pizza House 20s', 'Food', 1, 'CATEGORY', 0), ('Pizza House 20s', 'Traffic', 1, 'MELTEVAN', 2),
  ('Supermarket 15s', 'Retail', 1, 'CATEGORY', 0), ('Supermarket 15s', 'Traffic', 1, 'MELTEVAN', 4),
  ('Filler Song Pop', 'Pop', 3, 'CATEGORY', 0), ('Filler Song Pop', 'MeltevanSong', 3, 'MELTEVAN', 6),
  ('Filler Song Jazz', 'Jazz', 3, 'CATEGORY', 0), ('Filler Song Jazz', 'MeltevanSong', 3, 'MELTEVAN', 1),
  ('Old Promo', 'Imaging', 2, 'CATEGORY', 0), ('Old Promo', 'Promo', 2, 'MELTEVAN', 9);
insert into PH_TO_ATTRVALS (PH_Id, AttrVal_Id, SCH_ORDER)
  select p.Id, v.Id, L.Ord
  from L join PH p on p.Name = L.Spot
         join ATTRIBS a on a.NICK = L.Nick
         join ATTRIB_VALS v on v.Attr_Id = a.Id and v.Type = L.Type and v.Name = L.Val
  order by p.Id, a.Id;
drop table L;
