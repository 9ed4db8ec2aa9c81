-- Schema of a new ZenbeDor database; DAOHelper.GetDB runs it when it makes the file.
CREATE TABLE category (
    id INTEGER PRIMARY KEY AUTOINCREMENT,
    name TEXT NOT NULL
);
INSERT INTO category (name) VALUES ('Common');

CREATE TABLE user_website (
    id INTEGER PRIMARY KEY AUTOINCREMENT,
    url TEXT NOT NULL,
    ftp_path TEXT,
    ftp_server TEXT,
    ftp_pass TEXT,
    ftp_user TEXT
);

CREATE TABLE partner (
    id INTEGER PRIMARY KEY AUTOINCREMENT,
    category_id INTEGER NOT NULL,
    user_website_id INTEGER,
    name TEXT,
    email TEXT,
    site TEXT,
    title TEXT,
    description TEXT,
    pr INTEGER,
    status INTEGER
);

CREATE TABLE search_result (
    id INTEGER PRIMARY KEY AUTOINCREMENT,
    title TEXT,
    created TEXT
);

CREATE TABLE search_result_item (
    id INTEGER PRIMARY KEY AUTOINCREMENT,
    result_id INTEGER NOT NULL,
    pr INTEGER,
    site_URL TEXT,
    email TEXT,
    title TEXT,
    description TEXT,
    outbound INTEGER,
    inbound INTEGER,
    our_rank INTEGER
);

-- A removed search takes its items with it.
CREATE TRIGGER search_result_delete AFTER DELETE ON search_result
BEGIN
    DELETE FROM search_result_item WHERE result_id = old.id;
END;

CREATE TABLE template (
    id INTEGER PRIMARY KEY AUTOINCREMENT,
    title TEXT,
    subject TEXT,
    body TEXT,
    notification INTEGER NOT NULL DEFAULT 0
);
