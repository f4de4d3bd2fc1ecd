-- The forum database that part 004 reads and writes, for the Jet stand-in (stubs/JetOleDb) on SQLite.
-- Column types follow what 004 casts to: INT -> int, SMALLINT -> enum, BIT -> bool (True is -1),
-- DATETIME -> DateTime, VARCHAR/TEXT -> string. A column 004 reads unchecked is NOT NULL.
PRAGMA journal_mode=WAL;

CREATE TABLE [BoardClass] (
	[BoardClassID] INTEGER PRIMARY KEY AUTOINCREMENT,
	[ClassName] VARCHAR(50) NOT NULL,
	[SortID] INT NOT NULL DEFAULT 0
);

CREATE TABLE [Board] (
	[BoardID] INTEGER PRIMARY KEY AUTOINCREMENT,
	[BoardClassID] INT NOT NULL,
	[BoardSortID] INT NOT NULL DEFAULT 0,
	[BoardName] VARCHAR(50) NOT NULL,
	[BoardDescription] VARCHAR(255),
	[BoardCreateTime] DATETIME NOT NULL DEFAULT (datetime('now','localtime')),
	[TopicNum] INT NOT NULL DEFAULT 0,
	[ReplyNum] INT NOT NULL DEFAULT 0,
	[TopicID] INT NOT NULL DEFAULT 0,
	[TopicTitle] VARCHAR(40) NOT NULL DEFAULT '',
	[TopicFromUser] VARCHAR(20) NOT NULL DEFAULT '',
	[TopicPostTime] DATETIME NOT NULL DEFAULT (datetime('now','localtime'))
);

CREATE TABLE [Topic] (
	[TopicID] INTEGER PRIMARY KEY AUTOINCREMENT,
	[BoardID] INT NOT NULL,
	[Title] VARCHAR(40) NOT NULL,
	[FromUser] VARCHAR(20) NOT NULL,
	[PostTime] DATETIME NOT NULL DEFAULT (datetime('now','localtime')),
	[Content] TEXT NOT NULL DEFAULT '',
	[IsVote] BIT NOT NULL DEFAULT 0,
	[TopicLevel] SMALLINT NOT NULL DEFAULT 0,
	[UpdateTime] DATETIME NOT NULL DEFAULT (datetime('now','localtime')),
	[Clicked] INT NOT NULL DEFAULT 0,
	[ReCount] INT NOT NULL DEFAULT 0,
	[IsClassic] BIT NOT NULL DEFAULT 0,
	[ReplyID] INT NOT NULL DEFAULT 0,
	[ReplyFromUser] VARCHAR(20) NOT NULL DEFAULT '',
	[FileName] VARCHAR(128) NOT NULL DEFAULT '',
	[FileURL] VARCHAR(255) NOT NULL DEFAULT '',
	[FileContentType] VARCHAR(128) NOT NULL DEFAULT '',
	[FileSize] INT NOT NULL DEFAULT 0
);

CREATE TABLE [Reply] (
	[ReplyID] INTEGER PRIMARY KEY AUTOINCREMENT,
	[TopicID] INT NOT NULL,
	[Title] VARCHAR(40) NOT NULL,
	[FromUser] VARCHAR(20) NOT NULL,
	[Content] TEXT NOT NULL DEFAULT '',
	[PostTime] DATETIME NOT NULL DEFAULT (datetime('now','localtime')),
	[FileName] VARCHAR(128) NOT NULL DEFAULT '',
	[FileURL] VARCHAR(255) NOT NULL DEFAULT '',
	[FileContentType] VARCHAR(128) NOT NULL DEFAULT '',
	[FileSize] INT NOT NULL DEFAULT 0
);

CREATE TABLE [RegUser] (
	[RegUserID] INTEGER PRIMARY KEY AUTOINCREMENT,
	[UserName] VARCHAR(20) NOT NULL UNIQUE,
	[Password] VARCHAR(128) NOT NULL,
	[EMail] VARCHAR(50) NOT NULL,
	[PubNum] INT NOT NULL DEFAULT 0,
	[DelNum] INT NOT NULL DEFAULT 0,
	[RegTime] DATETIME NOT NULL DEFAULT (datetime('now','localtime')),
	[LastLoginTime] DATETIME NOT NULL DEFAULT (datetime('now','localtime')),
	[IPAddress] VARCHAR(64) NOT NULL DEFAULT '',
	[IsDeactive] BIT NOT NULL DEFAULT 0
);

CREATE TABLE [Favorite] (
	[FavoriteID] INTEGER PRIMARY KEY AUTOINCREMENT,
	[UserName] VARCHAR(20) NOT NULL,
	[TopicID] INT NOT NULL,
	[FavoriteLevel] INT NOT NULL DEFAULT 0
);

CREATE TABLE [Mail_Content] (
	[Mail_ContentID] INTEGER PRIMARY KEY AUTOINCREMENT,
	[Title] VARCHAR(40) NOT NULL,
	[FromUser] VARCHAR(20) NOT NULL,
	[Content] TEXT NOT NULL DEFAULT '',
	[ToUsers] VARCHAR(255) NOT NULL,
	[SessionIP] VARCHAR(64) NOT NULL DEFAULT '',
	[EditTime] DATETIME NOT NULL DEFAULT (datetime('now','localtime'))
);

CREATE TABLE [Mail_List] (
	[Mail_ListID] INTEGER PRIMARY KEY AUTOINCREMENT,
	[Mail_ContentID] INT NOT NULL,
	[ToUser] VARCHAR(20) NOT NULL,
	[IsRead] BIT NOT NULL DEFAULT 0
);

CREATE TABLE [LeaveWord] (
	[LeaveWordID] INTEGER PRIMARY KEY AUTOINCREMENT,
	[FromUser] VARCHAR(20) NOT NULL,
	[Content] TEXT NOT NULL DEFAULT '',
	[SessionIP] VARCHAR(64) NOT NULL DEFAULT '',
	[PostTime] DATETIME NOT NULL DEFAULT (datetime('now','localtime'))
);

-- A board manager: one row a (board, user).
CREATE TABLE [Manager] (
	[ManagerID] INTEGER PRIMARY KEY AUTOINCREMENT,
	[BoardID] INT NOT NULL,
	[UserName] VARCHAR(20) NOT NULL
);

CREATE VIEW [VIEW_ListBoard] AS
	SELECT [Board].*, [BoardClass].[ClassName], [BoardClass].[SortID] AS [ClassSortID]
	FROM [Board] INNER JOIN [BoardClass] ON [Board].[BoardClassID]=[BoardClass].[BoardClassID];

CREATE VIEW [VIEW_ListTopic] AS
	SELECT [TopicID], [BoardID], [Title], [FromUser], [PostTime], [IsVote], [TopicLevel], [UpdateTime],
		[Clicked], [ReCount], [IsClassic], [ReplyID], [ReplyFromUser],
		[FileName], [FileURL], [FileContentType], [FileSize]
	FROM [Topic];

CREATE VIEW [VIEW_ListReply] AS
	SELECT [ReplyID], [TopicID], [Title], [FromUser], [PostTime],
		[FileName], [FileURL], [FileContentType], [FileSize]
	FROM [Reply];

-- The saved query behind EXEC [PROC_ListNewReg]: the ten newest members.
CREATE VIEW [PROC_ListNewReg] AS
	SELECT [UserName], [EMail], [RegTime] FROM [RegUser] ORDER BY [RegUserID] DESC LIMIT 10;

INSERT INTO [BoardClass]([ClassName], [SortID]) VALUES('综合讨论', 1);
INSERT INTO [Board]([BoardClassID], [BoardSortID], [BoardName], [BoardDescription]) VALUES(1, 2, '站务公告', '论坛的公告与建议');
INSERT INTO [Board]([BoardClassID], [BoardSortID], [BoardName], [BoardDescription]) VALUES(1, 1, '自由讨论', '想说什么就说什么');
