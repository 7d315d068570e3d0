-- Schema of the CDSystem database. DbHelper runs it on the first connection to each database,
-- so every statement must be safe to run again.

-- Chart layouts of the layout library.
CREATE TABLE IF NOT EXISTS CurveConfig
(
    Id TEXT PRIMARY KEY,                  -- Guid
    ConfigName TEXT,
    Config TEXT,                          -- the layout as XML
    IsGlobal INTEGER NOT NULL DEFAULT 0,  -- 1 global, 0 personal
    IsDefault INTEGER NOT NULL DEFAULT 0
);

-- Samples of the running result's curves.
CREATE TABLE IF NOT EXISTS Curve
(
    Kind INTEGER NOT NULL,                -- (int)SignalEnum
    Time REAL NOT NULL,
    Volume REAL NOT NULL,
    CV REAL NOT NULL,
    Signal REAL NOT NULL,
    SignalString TEXT,                    -- null for value signals
    InjectIndex INTEGER NOT NULL DEFAULT 0 -- 1 once the inject offsets are subtracted
);

-- Run-log entries of a result.
CREATE TABLE IF NOT EXISTS RunLog
(
    ResultId TEXT NOT NULL,               -- Guid
    Time REAL NOT NULL,
    Volume REAL NOT NULL,
    CV REAL NOT NULL,
    LogText TEXT,
    InjectIndex INTEGER NOT NULL DEFAULT 0
);

-- Text notes stored with results.
CREATE TABLE IF NOT EXISTS TextResult
(
    Id TEXT PRIMARY KEY,                  -- Guid
    TextContent TEXT
);

-- Project folders; Description is the folder path.
CREATE TABLE IF NOT EXISTS Folder
(
    Id INTEGER PRIMARY KEY,
    Description TEXT NOT NULL
);

INSERT OR IGNORE INTO Folder (Id, Description) VALUES (1, 'Projects/Default');
