-- GARVEVAN song database for MariaDB: every table and column that the SQL in SongRead.cs names.
-- Load with: mariadb < schema.sql   (the connection string then names Database=garvevan)
-- The server must run with --lower-case-table-names=1 (also given to mariadb-install-db): the
-- type-0 song query in Read() names the table musicinfo and also Musicinfo.
-- Tables read with "select *" keep the column order the code indexes by position.
CREATE DATABASE IF NOT EXISTS garvevan CHARACTER SET utf8mb4;
USE garvevan;

-- Songs. Read() selects them by name, joined to singer (on singer or singerb) and songtype, so
-- every song needs its singer and its songtype row. Finders (SongFind.SF): pinyin = pinyin
-- initials, one letter a word (its length is the word count); musicname = title; LAnguageID =
-- language tab; songtype = type tab; count = plays; SetList = list: 0 none, 1/2/3 new-song tab
-- 0/1/2, 4 public play.
-- Read() selects path, pinyin, singer, .., musicname (row[5]): the pages show row[1] (pinyin) as
-- the title line and NextSong plays row[5] (musicname) as the file name.
CREATE TABLE IF NOT EXISTS musicinfo (
  Id INT AUTO_INCREMENT PRIMARY KEY,
  path VARCHAR(255),
  pinyin VARCHAR(50),
  musicname VARCHAR(100),
  singer VARCHAR(50),
  singerb VARCHAR(50),
  filmtype VARCHAR(20),
  songtype VARCHAR(20),
  language VARCHAR(20),
  LAnguageID INT,
  count INT DEFAULT 0,
  SetList VARCHAR(10) DEFAULT '0',
  lrc VARCHAR(255),
  volume INT,
  stroke INT,
  showname VARCHAR(100),
  tone INT,
  MusicA VARCHAR(50),
  MusicT VARCHAR(50)
);

-- Singers: row[1] (Name) is what the singer pages show. Setlist 0 = singer pages, 1 = the
-- combined search page. SingerType and Sex are the singer tabs' filters.
CREATE TABLE IF NOT EXISTS singer (
  Id INT AUTO_INCREMENT PRIMARY KEY,
  Name VARCHAR(50),
  PinYin VARCHAR(50),
  SingerType VARCHAR(20),
  Sex VARCHAR(10),
  Setlist VARCHAR(10) DEFAULT '0',
  IsActive INT DEFAULT 1,
  LanguageID INT,
  stroke INT
);

CREATE TABLE IF NOT EXISTS songtype (
  SongType VARCHAR(20) PRIMARY KEY,
  SongTypePinYin VARCHAR(20)
);

-- Film songs: the film page pages these rows like songs, so the columns sit where the song
-- readers look: [1] title, [2] singer, [5] file, [6] language, [9] musicinfo Id. FilmType = film tab,
-- Filmtypepinyin = pinyin initials of the title.
CREATE TABLE IF NOT EXISTS Filmtype (
  FilmId INT AUTO_INCREMENT PRIMARY KEY,
  musicname VARCHAR(100),
  singer VARCHAR(50),
  FilmType VARCHAR(20),
  Filmtypepinyin VARCHAR(50),
  path VARCHAR(255),
  language VARCHAR(20),
  lrc VARCHAR(255),
  count INT DEFAULT 0,
  Id INT
);

-- Food menu. The first four columns are what the food pages show and AddFood fills in memory
-- (id, shown as foodname, count, price, total); the order list copies foodid..foodname by name.
-- Fookid, ftype and fook are the names other statements use for the same id, type and name.
CREATE TABLE IF NOT EXISTS ckseradd (
  foodid VARCHAR(20) PRIMARY KEY,
  count INT,
  fprice DECIMAL(10,2),
  total DECIMAL(10,2),
  ftypeid VARCHAR(50),
  foodname VARCHAR(100),
  Fookid VARCHAR(20) AS (foodid) VIRTUAL,
  ftype VARCHAR(50) AS (ftypeid) VIRTUAL,
  fook VARCHAR(100) AS (foodname) VIRTUAL,
  fbname VARCHAR(50),
  fsname VARCHAR(50),
  info VARCHAR(255),
  roomid VARCHAR(20),
  username VARCHAR(50),
  fooktime INT DEFAULT 1
);

-- Food types: row[0] is the name shown and matched against ckseradd.ftypeid.
CREATE TABLE IF NOT EXISTS ckserft (
  ftypeid VARCHAR(50) PRIMARY KEY
);

-- Order and service rows. datetime is text: QRFood writes DateTime.Now as the culture prints it.
CREATE TABLE IF NOT EXISTS ckseraprec (
  foodid VARCHAR(20),
  foodtypeid VARCHAR(50),
  fook VARCHAR(100),
  price DECIMAL(10,2),
  username VARCHAR(50),
  songtitle VARCHAR(100),
  datetime VARCHAR(40),
  userip VARCHAR(40),
  info VARCHAR(255),
  roomid VARCHAR(20),
  count INT,
  SongID VARCHAR(20)
);

CREATE TABLE IF NOT EXISTS Craprec (
  ftype VARCHAR(50), fbname VARCHAR(50), fsname VARCHAR(50), fook VARCHAR(100),
  fprice DECIMAL(10,2), num INT, dis INT, user VARCHAR(50), song VARCHAR(100),
  datetime VARCHAR(40), userip VARCHAR(40), info VARCHAR(255),
  04ck01 VARCHAR(10), 04ck02 VARCHAR(10), 04ck03 VARCHAR(10), 04ck04 VARCHAR(10),
  04ck05 VARCHAR(10), 04ck06 VARCHAR(10), 04ck07 VARCHAR(10), 04ck08 VARCHAR(10),
  04ck09 VARCHAR(10), 04ck10 VARCHAR(10)
);

-- The bill (CFood) reads "Craprec"/"ckseraprec" + PriviRa.RoomName; room 101 is ready here.
CREATE TABLE IF NOT EXISTS Craprec101 LIKE Craprec;
CREATE TABLE IF NOT EXISTS ckseraprec101 LIKE ckseraprec;

CREATE TABLE IF NOT EXISTS ckserer (
  roomid VARCHAR(20)
);

-- Members and private song lists in one table: a member row has an account, each saved song
-- is a row with its songid. kguser is read with "select *", row[1] being the password.
CREATE TABLE IF NOT EXISTS kguser (
  Name VARCHAR(50),
  pass VARCHAR(50),
  account VARCHAR(50),
  songid VARCHAR(20)
);
CREATE OR REPLACE VIEW kgprivatesong AS
  SELECT Name AS username, pass, songid FROM kguser WHERE songid IS NOT NULL;

-- Singer click counts; the row Name='dorrovo' holds the order number prefix (type) and counter (bak1).
CREATE TABLE IF NOT EXISTS musicsingerinfo (
  Name VARCHAR(50) PRIMARY KEY,
  time INT,
  type VARCHAR(20),
  bak1 INT DEFAULT 0,
  bak7 VARCHAR(50)
);

CREATE TABLE IF NOT EXISTS roominfo (
  roomid VARCHAR(20) PRIMARY KEY,
  roomip VARCHAR(40),
  state VARCHAR(20),
  name1 VARCHAR(50),
  pass1 VARCHAR(50),
  name2 VARCHAR(50),
  pass2 VARCHAR(50),
  rest1 DECIMAL(10,2) DEFAULT 0,
  rest2 DECIMAL(10,2) DEFAULT 0,
  integral DECIMAL(10,2) DEFAULT 0
);
