-- The schema of the program's database, written for SQL Server (T-SQL). The program runs it after
-- createDb (the CREATE DATABASE alone), piece by piece: it splits this script on the lines that
-- say GO, writes the chosen database name over the name this script uses, and runs the piece that
-- makes the login with restricted permissions only when that login is asked for.
-- Every procedure takes its values as parameters. A procedure that takes @uname, @pwd and
-- @noAuth OUTPUT checks the user first: @noAuth is 0 when the name and password are right, 1 when
-- they are not (and then nothing else is done). Passwords are kept as the hash hashString makes.

-- The first piece runs on the program's short-timeout connection, every later one on its
-- long-timeout connection: each of the two is pointed at the database once.
USE [tabbles4]
GO
USE [tabbles4]
GO
CREATE LOGIN [tabblesClient] WITH PASSWORD = 'client', CHECK_POLICY = OFF;
CREATE USER [tabblesClient] FOR LOGIN [tabblesClient];
-- The restricted login may only run the procedures (and pass the table types they take).
GRANT EXECUTE ON SCHEMA::dbo TO [tabblesClient];
GO

-- ---------------------------------------------------------------------------------------------
-- Tables
-- ---------------------------------------------------------------------------------------------

-- The version of this schema, read by getDbVersion and getFixedUserData.
CREATE TABLE dbo.misc (
    id int NOT NULL PRIMARY KEY CHECK (id = 1),
    dbVersion int NOT NULL
);
-- This script is the first version of the schema.
INSERT INTO dbo.misc (id, dbVersion) VALUES (1, 1);

CREATE TABLE dbo.organization (
    id int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    name nvarchar(200) NOT NULL,
    sharedFileDataFolder nvarchar(250) NULL
);
-- The organisation of the users that are made without a supervisor.
INSERT INTO dbo.organization (name) VALUES (N'organization');

CREATE TABLE dbo.color (
    id int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    r tinyint NOT NULL,
    g tinyint NOT NULL,
    b tinyint NOT NULL,
    name nvarchar(max) NULL
);

CREATE TABLE dbo.[user] (
    id int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    name nvarchar(50) NOT NULL UNIQUE,
    pwdHash varbinary(max) NULL,
    can_create_tags bit NOT NULL DEFAULT 1,
    can_delete_tags bit NOT NULL DEFAULT 1,
    can_rename_tags bit NOT NULL DEFAULT 1,
    can_share_tags bit NOT NULL DEFAULT 1,
    can_tag_files bit NOT NULL DEFAULT 1,
    can_untag_files bit NOT NULL DEFAULT 1,
    can_move_shared_tags bit NULL,
    is_super_user bit NOT NULL DEFAULT 0,
    id_organization int NOT NULL REFERENCES dbo.organization (id),
    id_supervisor int NULL REFERENCES dbo.[user] (id),
    special_tags_are_confidential bit NOT NULL DEFAULT 0,
    id_color_generic int NULL REFERENCES dbo.color (id),
    id_color_computer int NULL REFERENCES dbo.color (id),
    id_last_color_used int NULL REFERENCES dbo.color (id),
    should_create_example_tags bit NOT NULL DEFAULT 1,
    activation_key nvarchar(250) NULL,
    windows_username nvarchar(250) NULL,
    special_overlay_is_enabled bit NULL,
    thumbnailCacheActive bit NULL,
    thumbnailCacheFolder nvarchar(255) NULL
);

CREATE TABLE dbo.color_is_in_palette_of_user (
    id_user int NOT NULL REFERENCES dbo.[user] (id),
    id_color int NOT NULL REFERENCES dbo.color (id),
    specialRank int NOT NULL DEFAULT 0,
    PRIMARY KEY (id_user, id_color)
);

-- Groups of users. is_all_users_special marks the group that holds every user of the organisation.
CREATE TABLE dbo.ugroup (
    id int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    name nvarchar(200) NOT NULL,
    id_organization int NOT NULL REFERENCES dbo.organization (id),
    is_all_users_special bit NOT NULL DEFAULT 0,
    UNIQUE (id_organization, name)
);

CREATE TABLE dbo.user_belongs_to_group (
    id_user int NOT NULL REFERENCES dbo.[user] (id),
    id_group int NOT NULL REFERENCES dbo.ugroup (id),
    admin bit NOT NULL DEFAULT 0,
    is_member bit NOT NULL DEFAULT 1,
    PRIMARY KEY (id_user, id_group)
);

-- A tabble is one of: a tag, a file extension, a folder shortcut, "is a folder", "is tagged",
-- "is a link". Each kind has its own table pointing at its tabble.
CREATE TABLE dbo.tabble (
    id int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    kind nvarchar(10) NOT NULL CHECK (kind IN (N'tag', N'fext', N'fsh', N'isafolder', N'istagged', N'isurl'))
);

-- confid_level: the tag's level of confidentiality; confid_level_tag: the level (0 to 3) whose
-- name this tag holds. is_*_for_user: the user whose workspace, favourites or computer tag it is.
CREATE TABLE dbo.tag (
    id int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    id_tabble int NOT NULL UNIQUE REFERENCES dbo.tabble (id),
    name nvarchar(150) NOT NULL,
    id_user_owner int NOT NULL REFERENCES dbo.[user] (id),
    id_color int NOT NULL REFERENCES dbo.color (id),
    confid_level int NOT NULL DEFAULT 0,
    confid_level_tag int NULL,
    is_computer_for_user int NULL REFERENCES dbo.[user] (id),
    is_favorites_for_user int NULL REFERENCES dbo.[user] (id),
    is_workspace_for_user int NULL REFERENCES dbo.[user] (id),
    UNIQUE (id_user_owner, name)
);

CREATE TABLE dbo.fextension (
    id int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    id_tabble int NOT NULL UNIQUE REFERENCES dbo.tabble (id),
    ext nvarchar(50) NOT NULL,
    id_user_owner int NOT NULL REFERENCES dbo.[user] (id),
    id_color int NOT NULL REFERENCES dbo.color (id),
    UNIQUE (id_user_owner, ext)
);

CREATE TABLE dbo.fshortcut (
    id int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    id_tabble int NOT NULL UNIQUE REFERENCES dbo.tabble (id),
    disk_Id nvarchar(50) NOT NULL,
    path nvarchar(255) NOT NULL,
    readable_name nvarchar(200) NOT NULL,
    id_user_owner int NOT NULL REFERENCES dbo.[user] (id),
    UNIQUE (id_user_owner, disk_Id, path)
);

CREATE TABLE dbo.isafolder (
    id int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    id_tabble int NOT NULL UNIQUE REFERENCES dbo.tabble (id),
    id_user_owner int NOT NULL UNIQUE REFERENCES dbo.[user] (id)
);

CREATE TABLE dbo.istagged (
    id int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    id_tabble int NOT NULL UNIQUE REFERENCES dbo.tabble (id),
    id_user_owner int NOT NULL UNIQUE REFERENCES dbo.[user] (id)
);

CREATE TABLE dbo.isurl (
    id int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    id_tabble int NOT NULL UNIQUE REFERENCES dbo.tabble (id),
    id_user_owner int NOT NULL UNIQUE REFERENCES dbo.[user] (id)
);

-- Which tabbles a user sees under a tag (the tag tree of each user).
CREATE TABLE dbo.tabble_is_child_of_tag_for_user (
    id_tabble_child int NOT NULL REFERENCES dbo.tabble (id),
    id_tag_parent int NOT NULL REFERENCES dbo.tag (id),
    id_user int NOT NULL REFERENCES dbo.[user] (id),
    PRIMARY KEY (id_tabble_child, id_tag_parent, id_user)
);

-- permission: N'r' (read) or N'w' (read and write).
CREATE TABLE dbo.tag_shared_with_group (
    id_tag int NOT NULL REFERENCES dbo.tag (id),
    id_group int NOT NULL REFERENCES dbo.ugroup (id),
    permission nvarchar(1) NOT NULL CHECK (permission IN (N'r', N'w')),
    PRIMARY KEY (id_tag, id_group)
);

CREATE TABLE dbo.tabble_last_opened_by_user (
    id_tabble int NOT NULL REFERENCES dbo.tabble (id),
    id_user int NOT NULL REFERENCES dbo.[user] (id),
    date_opened datetime NOT NULL,
    PRIMARY KEY (id_tabble, id_user)
);

-- A combination of tabbles that a user opened, and how often and when last.
CREATE TABLE dbo.combo (
    id int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    id_user int NOT NULL REFERENCES dbo.[user] (id),
    times_used int NOT NULL DEFAULT 0,
    date_last_used datetime NOT NULL
);

CREATE TABLE dbo.combo_elem (
    id_combo int NOT NULL REFERENCES dbo.combo (id),
    id_tabble int NOT NULL REFERENCES dbo.tabble (id),
    PRIMARY KEY (id_combo, id_tabble)
);

-- A taggable is one of: a file or folder, a link (url), a generic item (a command line, e.g. a mail).
CREATE TABLE dbo.taggable (
    id int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    kind nvarchar(10) NOT NULL CHECK (kind IN (N'file', N'url', N'generic'))
);

-- machineName: the machine (or disk id) that the path is on.
CREATE TABLE dbo.[file] (
    id int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    id_taggable int NOT NULL UNIQUE REFERENCES dbo.taggable (id),
    path nvarchar(255) NOT NULL,
    machineName nvarchar(250) NOT NULL,
    isDir bit NOT NULL,
    id_organization int NOT NULL REFERENCES dbo.organization (id),
    UNIQUE (id_organization, machineName, path, isDir)
);

CREATE TABLE dbo.url (
    id int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    id_taggable int NOT NULL UNIQUE REFERENCES dbo.taggable (id),
    url nvarchar(max) NOT NULL,
    description nvarchar(200) NULL,
    id_user_owner int NOT NULL REFERENCES dbo.[user] (id)
);

CREATE TABLE dbo.generic (
    id int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    id_taggable int NOT NULL UNIQUE REFERENCES dbo.taggable (id),
    cmdLine nvarchar(250) NOT NULL,
    description nvarchar(200) NULL,
    id_user_owner int NOT NULL REFERENCES dbo.[user] (id),
    icon int NULL
);

CREATE TABLE dbo.taggable_has_tag (
    id_taggable int NOT NULL REFERENCES dbo.taggable (id),
    id_tag int NOT NULL REFERENCES dbo.tag (id),
    id_user_tagger int NULL REFERENCES dbo.[user] (id),
    date_tagged datetime NOT NULL DEFAULT GETDATE(),
    PRIMARY KEY (id_taggable, id_tag)
);

CREATE TABLE dbo.comment (
    id int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    id_taggable int NOT NULL REFERENCES dbo.taggable (id),
    id_user_author int NOT NULL REFERENCES dbo.[user] (id),
    commentText nvarchar(max) NOT NULL,
    dateCreated datetime NOT NULL,
    dateModified datetime NOT NULL
);

-- Tagging rules: the columns of the rules the program sends (sqlServerInterop's Atrule4 shape),
-- the folders they watch, their name patterns and the tags they give.
CREATE TABLE dbo.atrule (
    id int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    regexp nvarchar(max) NULL,
    pattern_end nvarchar(max) NULL,
    show_popup bit NOT NULL,
    id_user_owner int NOT NULL REFERENCES dbo.[user] (id),
    pattern_match_whole_word bit NOT NULL,
    pattern_search_in_file_path bit NOT NULL,
    pattern_search_in_file_name bit NOT NULL,
    pattern_search_in_file_content bit NOT NULL,
    pattern_neg_match_whole_word bit NOT NULL,
    pattern_neg_search_in_file_path bit NOT NULL,
    pattern_neg_search_in_file_name bit NOT NULL,
    pattern_neg_search_in_file_content bit NOT NULL,
    name nvarchar(max) NULL,
    regexp_in_content bit NULL,
    startMonth int NULL,
    startDay int NULL,
    startYear int NULL,
    endMonth int NULL,
    endDay int NULL,
    endYear int NULL
);

CREATE TABLE dbo.atrule_path (
    idAtrule int NOT NULL REFERENCES dbo.atrule (id),
    diskId nvarchar(250) NOT NULL,
    path nvarchar(255) NOT NULL,
    match_subfolders bit NOT NULL
);

CREATE TABLE dbo.atrule_pattern (
    id_atrule int NOT NULL REFERENCES dbo.atrule (id),
    neg bit NOT NULL,
    pattern nvarchar(max) NOT NULL
);

CREATE TABLE dbo.atrule_tag (
    id_atrule int NOT NULL REFERENCES dbo.atrule (id),
    id_tag int NOT NULL REFERENCES dbo.tag (id),
    PRIMARY KEY (id_atrule, id_tag)
);

-- Folders watched for automatic tagging, or excluded from it.
CREATE TABLE dbo.atruleFolderToExcludeOrInclude (
    id int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    path nvarchar(255) NOT NULL,
    machineName nvarchar(200) NOT NULL,
    idUser int NOT NULL REFERENCES dbo.[user] (id),
    exclude bit NOT NULL
);

-- Sync groups: folders of several machines kept tagged alike, each with the rule that tags it.
CREATE TABLE dbo.sync_folder_group (
    id int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    name nvarchar(150) NOT NULL,
    idOrg int NOT NULL REFERENCES dbo.organization (id),
    uncPath nvarchar(max) NULL,
    UNIQUE (idOrg, name)
);

CREATE TABLE dbo.synced_folder (
    id int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    id_group int NOT NULL REFERENCES dbo.sync_folder_group (id),
    idRule int NOT NULL REFERENCES dbo.atrule (id),
    path nvarchar(255) NOT NULL,
    machineName nvarchar(250) NOT NULL
);

CREATE TABLE dbo.name_of_diskid (
    diskId nvarchar(250) NOT NULL PRIMARY KEY,
    label nvarchar(max) NULL
);

CREATE TABLE dbo.user_created_default_shortcuts_on_machine (
    id_user int NOT NULL REFERENCES dbo.[user] (id),
    machineName nvarchar(250) NOT NULL,
    PRIMARY KEY (id_user, machineName)
);

-- The drive letters that the whole organisation treats as network drives.
CREATE TABLE dbo.network_drive_org_level (
    id_organization int NOT NULL REFERENCES dbo.organization (id),
    letter nvarchar(10) NOT NULL,
    PRIMARY KEY (id_organization, letter)
);

-- How a path of a machine (a drive letter, or a folder of the server) reads as a network path.
CREATE TABLE dbo.path_translation_rule (
    id int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    id_organization int NOT NULL REFERENCES dbo.organization (id),
    machineName nvarchar(250) NOT NULL,
    localPath nvarchar(255) NOT NULL,
    uncPath nvarchar(255) NOT NULL
);

CREATE TABLE dbo.location_where_tagging_is_forbidden (
    id int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    id_organization int NOT NULL REFERENCES dbo.organization (id),
    prefixToPrevent nvarchar(250) NOT NULL
);

-- The activation answer that the program stored for a user on a machine (writeAcResponse).
CREATE TABLE dbo.activation_response (
    id_user int NOT NULL REFERENCES dbo.[user] (id),
    machineName nvarchar(250) NOT NULL,
    response nvarchar(max) NOT NULL,
    PRIMARY KEY (id_user, machineName)
);

-- Work tables of the procedures that hand their results over in two steps (the *Aux procedures
-- write the rows of one call, @spid, and the caller reads them). inserted lets the old rows be
-- purged.
CREATE TABLE dbo.spid_id (
    spid int NOT NULL,
    id int NOT NULL,
    inserted datetime NOT NULL DEFAULT GETDATE()
);

CREATE TABLE dbo.spid_phCt (
    spid int NOT NULL,
    idCt int NULL,
    idLocal int NULL,
    fiDiskId nvarchar(max) NULL,
    fiIsDir bit NULL,
    fiPath nvarchar(max) NULL,
    uDesc nvarchar(max) NULL,
    uOwner int NULL,
    uUrl nvarchar(max) NULL,
    gCmdLine nvarchar(max) NULL,
    gDesc nvarchar(max) NULL,
    gIcon int NULL,
    gOwner int NULL,
    inserted datetime NOT NULL DEFAULT GETDATE()
);

CREATE TABLE dbo.spid_phTabble (
    spid int NOT NULL,
    idTabble int NULL,
    tagName nvarchar(150) NULL,
    tagIdOwner int NULL,
    fshIdOwner int NULL,
    fshPath nvarchar(255) NULL,
    fshDiskId nvarchar(50) NULL,
    extIdOwner int NULL,
    extExt nvarchar(50) NULL,
    isAFolderIdOwner int NULL,
    isTaggedIdOwner int NULL,
    isUrlIdOwner int NULL,
    idLocal int NULL,
    inserted datetime NOT NULL DEFAULT GETDATE()
);

CREATE TABLE dbo.spid_initDataOfTabble (
    spid int NOT NULL,
    idTabble int NOT NULL,
    name nvarchar(255) NULL,
    idOwner int NULL,
    ownerName nvarchar(50) NULL,
    r tinyint NULL,
    g tinyint NULL,
    b tinyint NULL,
    colorName nvarchar(max) NULL,
    confidLevel int NULL,
    inserted datetime NOT NULL DEFAULT GETDATE()
);

-- Db4's spid_ctAndTag, with the call it belongs to.
CREATE TABLE dbo.spid_ctAndTag (
    id int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    spid int NOT NULL,
    idTag int NOT NULL,
    fiPath nvarchar(255) NULL,
    fiMachineName nvarchar(200) NULL,
    fiIsDir bit NULL,
    fiOrg int NULL,
    uUrl nvarchar(250) NULL,
    uDesc nvarchar(200) NULL,
    uOwner int NULL,
    gCmdLine nvarchar(250) NULL,
    gDesc nvarchar(200) NULL,
    gOwner int NULL,
    inserted datetime NOT NULL DEFAULT GETDATE()
);

-- Db4's aux_* work tables, as its classes map them.
CREATE TABLE dbo.aux_ctsToFindTagsMerged (
    id int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    fiPath nvarchar(255) NULL, fiMachineName nvarchar(200) NULL, fiIsDir bit NULL, fiOrg int NULL,
    uUrl nvarchar(250) NULL, uDesc nvarchar(200) NULL, uOwner int NULL,
    gCmdLine nvarchar(250) NULL, gDesc nvarchar(200) NULL, gOwner int NULL
);

CREATE TABLE dbo.aux_ctToGetTwins (
    id int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    fiPath nvarchar(255) NULL, fiMachineName nvarchar(200) NULL, fiIsDir bit NULL, fiOrg int NULL,
    uUrl nvarchar(250) NULL, uDesc nvarchar(200) NULL, uOwner int NULL,
    gCmdLine nvarchar(250) NULL, gDesc nvarchar(200) NULL, gOwner int NULL
);

CREATE TABLE dbo.aux_ctToRetrieveTags (
    id int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    fiPath nvarchar(255) NULL, fiMachineName nvarchar(200) NULL, fiIsDir bit NULL, fiOrg int NULL,
    uUrl nvarchar(250) NULL, uDesc nvarchar(200) NULL, uOwner int NULL,
    gCmdLine nvarchar(250) NULL, gDesc nvarchar(200) NULL, gOwner int NULL
);

CREATE TABLE dbo.aux_frontiera_ctsIndirectly (primaryKey int IDENTITY(1,1) NOT NULL PRIMARY KEY, myId int NOT NULL);
CREATE TABLE dbo.aux_frontierExpandTags (primaryKey int IDENTITY(1,1) NOT NULL PRIMARY KEY, myId int NOT NULL);
CREATE TABLE dbo.aux_tabbleIdToGetTabble (primaryKey int IDENTITY(1,1) NOT NULL PRIMARY KEY, myId int NOT NULL);
CREATE TABLE dbo.aux_tabbleSistemati (primaryKey int IDENTITY(1,1) NOT NULL PRIMARY KEY, myId int NOT NULL);
GO

-- ---------------------------------------------------------------------------------------------
-- Table types: the tables that the program passes to the procedures (sqlServerInterop's
-- datatableAddColumnsFor* and the fillers of dbFunctionsWithTransactions). Their columns are
-- matched by position.
-- ---------------------------------------------------------------------------------------------
CREATE TYPE dbo.LogicalFileList AS TABLE (fiPath nvarchar(255), fiMachineName nvarchar(250), fiIsDir bit, fiOrg int);
GO
CREATE TYPE dbo.StringList AS TABLE ([string] nvarchar(max));
GO
CREATE TYPE dbo.IntList AS TABLE ([int] int);
GO
CREATE TYPE dbo.UsernameList AS TABLE (username nvarchar(50));
GO
CREATE TYPE dbo.GroupAndSharingList AS TABLE (idGroup int, r tinyint, w tinyint);
GO
CREATE TYPE dbo.LetterAndUncList AS TABLE (letterColon nvarchar(10), uncPath nvarchar(255));
GO
CREATE TYPE dbo.PhysicalPathOnServerAndUncList AS TABLE (physicalPathOnServer nvarchar(255), uncPath nvarchar(255));
GO
CREATE TYPE dbo.UserAndPermissionList AS TABLE (idUser int, admin tinyint, is_member tinyint);
GO
CREATE TYPE dbo.UserAndPermission2List AS TABLE (usernameEmail nvarchar(50), admin tinyint, is_member tinyint);
GO
CREATE TYPE dbo.CtList AS TABLE (
    fiPath nvarchar(255), fiMachineName nvarchar(250), fiIsDir bit, fiOrg int,
    uUrl nvarchar(max), uOwner int, gCmdLine nvarchar(250), gOwner int, idLocal int,
    uUrlDesc nvarchar(200), gDesc nvarchar(200), gIcon int);
GO
CREATE TYPE dbo.Atrule4List AS TABLE (
    id int, regexp nvarchar(max), pattern_end nvarchar(max), show_popup bit, id_user_owner int,
    pattern_match_whole_word bit, pattern_search_in_file_path bit, pattern_search_in_file_name bit,
    pattern_search_in_file_content bit, pattern_neg_match_whole_word bit, pattern_neg_search_in_file_path bit,
    pattern_neg_search_in_file_name bit, pattern_neg_search_in_file_content bit, name nvarchar(max),
    regexp_in_content bit, startMonth int, startDay int, startYear int, endMonth int, endDay int, endYear int);
GO
CREATE TYPE dbo.AtrulePathList AS TABLE (id_atrule int, diskId nvarchar(250), path nvarchar(255), match_subfolders bit);
GO
CREATE TYPE dbo.AtrulePatternList AS TABLE (id_atrule int, neg bit, pattern nvarchar(max));
GO
CREATE TYPE dbo.AtruleTagList AS TABLE (id_atrule int, tagName nvarchar(150), tagIdOwner int);
GO
CREATE TYPE dbo.ServerTabbleList AS TABLE (
    tagName nvarchar(150), tagIdOwner int, notTagName nvarchar(150), notTagIdOwner int,
    isTaggedIdOwner int, isNotTaggedIdOwner int, idLocal int);
GO
CREATE TYPE dbo.LogicalTabbleList AS TABLE (
    tagName nvarchar(150), tagIdOwner int, fshIdOwner int, fshPath nvarchar(255), fshDiskId nvarchar(50),
    extIdOwner int, extExt nvarchar(50), isAFolderIdOwner int, isTaggedIdOwner int, isUrlIdOwner int, idLocal int);
GO
CREATE TYPE dbo.TagWithColorList AS TABLE (tagName nvarchar(150), tagIdOwner int, r tinyint, g tinyint, b tinyint, colorName nvarchar(max));
GO

-- ---------------------------------------------------------------------------------------------
-- Users, login, groups, activation
-- ---------------------------------------------------------------------------------------------

-- The id of the user with that name and password, NULL when there is none.
CREATE FUNCTION dbo.userIdOfNameAndPwd (@uname nvarchar(max), @pwd nvarchar(max))
RETURNS int
AS
BEGIN
    RETURN (SELECT id FROM dbo.[user] WHERE name = @uname AND pwdHash = HASHBYTES('SHA2_256', @pwd));
END
GO

-- The hash under which a password is kept.
CREATE PROCEDURE dbo.hashString @str nvarchar(max), @hash varbinary(32) OUTPUT
AS
SET @hash = HASHBYTES('SHA2_256', @str);
GO

-- Login: @idUser is 0 when the name or the password is wrong.
CREATE PROCEDURE dbo.getUserIdOfNameAndPwd @userName nvarchar(max), @pwd nvarchar(max), @machineName nvarchar(max), @idUser int OUTPUT
AS
SET @idUser = ISNULL(dbo.userIdOfNameAndPwd(@userName, @pwd), 0);
GO

CREATE PROCEDURE dbo.getDbVersion @ver int OUTPUT
AS
SELECT @ver = dbVersion FROM dbo.misc;
GO

-- Makes a user with the special tags (workspace, favourites, computer) and the two colours that
-- every user has: the generic colour of new tags and the colour of the computer tag. The default
-- rules that @createDefaultRules asks for are not known, so none are made.
CREATE PROCEDURE dbo.createUserWithSpecialTags @name nvarchar(50), @pwd nvarchar(max), @idOrganization int,
    @idSupervisor int, @isSuperUser bit, @specialTagsAreConfidential bit, @idUser int OUTPUT
AS
BEGIN
    SET NOCOUNT ON;
    DECLARE @idColGen int, @idColComp int, @idTabble int;
    INSERT INTO dbo.color (r, g, b, name) VALUES (200, 200, 200, N'generic');
    SET @idColGen = SCOPE_IDENTITY();
    INSERT INTO dbo.color (r, g, b, name) VALUES (120, 160, 220, N'computer');
    SET @idColComp = SCOPE_IDENTITY();
    INSERT INTO dbo.[user] (name, pwdHash, is_super_user, id_organization, id_supervisor, special_tags_are_confidential, id_color_generic, id_color_computer)
    VALUES (@name, HASHBYTES('SHA2_256', @pwd), @isSuperUser, @idOrganization, @idSupervisor, @specialTagsAreConfidential, @idColGen, @idColComp);
    SET @idUser = SCOPE_IDENTITY();
    INSERT INTO dbo.color_is_in_palette_of_user (id_user, id_color, specialRank) VALUES (@idUser, @idColGen, 1), (@idUser, @idColComp, 2);
    INSERT INTO dbo.tabble (kind) VALUES (N'tag');
    SET @idTabble = SCOPE_IDENTITY();
    INSERT INTO dbo.tag (id_tabble, name, id_user_owner, id_color, is_workspace_for_user) VALUES (@idTabble, N'Workspace', @idUser, @idColGen, @idUser);
    INSERT INTO dbo.tabble (kind) VALUES (N'tag');
    SET @idTabble = SCOPE_IDENTITY();
    INSERT INTO dbo.tag (id_tabble, name, id_user_owner, id_color, is_favorites_for_user) VALUES (@idTabble, N'Favorites', @idUser, @idColGen, @idUser);
    INSERT INTO dbo.tabble (kind) VALUES (N'tag');
    SET @idTabble = SCOPE_IDENTITY();
    INSERT INTO dbo.tag (id_tabble, name, id_user_owner, id_color, is_computer_for_user) VALUES (@idTabble, N'Computer', @idUser, @idColComp, @idUser);
    -- The user joins the group of all the users of the organisation, where there is one.
    INSERT INTO dbo.user_belongs_to_group (id_user, id_group, admin, is_member)
    SELECT @idUser, id, 0, 1 FROM dbo.ugroup WHERE id_organization = @idOrganization AND is_all_users_special = 1;
END
GO

-- @error: 0 done; 1 a user with that name exists; 3 the supervisor's name or password is wrong;
-- 4 he is not a supervisor. (The program reads 2 as 1; this procedure does not give it.)
-- Without a supervisor the user goes to the first organisation, and is its supervisor when he is
-- the first user of the database.
CREATE PROCEDURE dbo.addUser @unameSuperv nvarchar(max), @pwdSuperv nvarchar(max), @unameTarget nvarchar(max), @pwdTarget nvarchar(max),
    @specialTagsAreConfidential bit, @createDefaultRules bit, @error int OUTPUT
AS
BEGIN
    SET NOCOUNT ON;
    DECLARE @idSuperv int = NULL, @idOrg int, @isSuper bit = 0, @idNew int;
    SET @error = 0;
    IF @unameSuperv IS NOT NULL
    BEGIN
        SET @idSuperv = dbo.userIdOfNameAndPwd(@unameSuperv, @pwdSuperv);
        IF @idSuperv IS NULL BEGIN SET @error = 3; RETURN; END
        IF NOT EXISTS (SELECT * FROM dbo.[user] WHERE id = @idSuperv AND is_super_user = 1) BEGIN SET @error = 4; RETURN; END
        SELECT @idOrg = id_organization FROM dbo.[user] WHERE id = @idSuperv;
    END
    ELSE
    BEGIN
        SELECT @idOrg = MIN(id) FROM dbo.organization;
        IF NOT EXISTS (SELECT * FROM dbo.[user]) SET @isSuper = 1;
    END
    IF EXISTS (SELECT * FROM dbo.[user] WHERE name = @unameTarget) BEGIN SET @error = 1; RETURN; END
    BEGIN TRANSACTION;
    EXEC dbo.createUserWithSpecialTags @unameTarget, @pwdTarget, @idOrg, @idSuperv, @isSuper, @specialTagsAreConfidential, @idNew OUTPUT;
    COMMIT TRANSACTION;
END
GO

-- A supervisor makes a user of his organisation. @errorNotSupervisor: 1 when the caller is not a
-- supervisor; @errorAddUser: 1 when a user with that name exists.
CREATE PROCEDURE dbo.addUserSupervised @unameNewUser nvarchar(max), @pwdNewUser nvarchar(max), @unameSuperv nvarchar(max), @pwdSuperv nvarchar(max),
    @isConfidential bit, @createDefaultRules bit, @noAuth int OUTPUT, @idNewUser int OUTPUT, @errorAddUser int OUTPUT, @errorNotSupervisor int OUTPUT
AS
BEGIN
    SET NOCOUNT ON;
    DECLARE @idSuperv int = dbo.userIdOfNameAndPwd(@unameSuperv, @pwdSuperv), @idOrg int;
    SELECT @noAuth = CASE WHEN @idSuperv IS NULL THEN 1 ELSE 0 END, @idNewUser = 0, @errorAddUser = 0, @errorNotSupervisor = 0;
    IF @idSuperv IS NULL RETURN;
    IF NOT EXISTS (SELECT * FROM dbo.[user] WHERE id = @idSuperv AND is_super_user = 1) BEGIN SET @errorNotSupervisor = 1; RETURN; END
    IF EXISTS (SELECT * FROM dbo.[user] WHERE name = @unameNewUser) BEGIN SET @errorAddUser = 1; RETURN; END
    SELECT @idOrg = id_organization FROM dbo.[user] WHERE id = @idSuperv;
    BEGIN TRANSACTION;
    EXEC dbo.createUserWithSpecialTags @unameNewUser, @pwdNewUser, @idOrg, @idSuperv, 0, @isConfidential, @idNewUser OUTPUT;
    COMMIT TRANSACTION;
END
GO

-- What the program keeps of the user while it runs.
CREATE PROCEDURE dbo.getFixedUserData @uname nvarchar(max), @pwd nvarchar(max), @noAuth int OUTPUT
AS
BEGIN
    SET NOCOUNT ON;
    DECLARE @idUser int = dbo.userIdOfNameAndPwd(@uname, @pwd);
    SET @noAuth = CASE WHEN @idUser IS NULL THEN 1 ELSE 0 END;
    IF @idUser IS NULL RETURN;
    SELECT (SELECT dbVersion FROM dbo.misc) AS dbVersion, u.id AS uid,
        ws.id AS wsTagId, ws.id_tabble AS wsTabbleId, ws.name AS wsTagName,
        fav.id AS favTagId, fav.id_tabble AS favTabbleId, fav.name AS favTagName,
        comp.id AS compTagId, comp.id_tabble AS compTabbleId, comp.name AS compTagName,
        cg.r AS colGenR, cg.g AS colGenG, cg.b AS colGenB, cg.id AS colGenId,
        cc.r AS colCompR, cc.g AS colCompG, cc.b AS colCompB, cg.id AS colGenId1, cc.id AS colCompId,
        u.activation_key, u.windows_username, u.special_overlay_is_enabled, u.id_organization AS organization, u.is_super_user,
        u.thumbnailCacheActive, u.thumbnailCacheFolder,
        (SELECT TOP 1 t.name FROM dbo.tag t JOIN dbo.[user] o ON o.id = t.id_user_owner WHERE o.id_organization = u.id_organization AND t.confid_level_tag = 0) AS nameTagConfid0,
        (SELECT TOP 1 t.name FROM dbo.tag t JOIN dbo.[user] o ON o.id = t.id_user_owner WHERE o.id_organization = u.id_organization AND t.confid_level_tag = 1) AS nameTagConfid1,
        (SELECT TOP 1 t.name FROM dbo.tag t JOIN dbo.[user] o ON o.id = t.id_user_owner WHERE o.id_organization = u.id_organization AND t.confid_level_tag = 2) AS nameTagConfid2,
        (SELECT TOP 1 t.name FROM dbo.tag t JOIN dbo.[user] o ON o.id = t.id_user_owner WHERE o.id_organization = u.id_organization AND t.confid_level_tag = 3) AS nameTagConfid3,
        (SELECT TOP 1 t.id_user_owner FROM dbo.tag t JOIN dbo.[user] o ON o.id = t.id_user_owner WHERE o.id_organization = u.id_organization AND t.confid_level_tag = 0) AS idOwnerTagConfid0,
        (SELECT TOP 1 t.id_user_owner FROM dbo.tag t JOIN dbo.[user] o ON o.id = t.id_user_owner WHERE o.id_organization = u.id_organization AND t.confid_level_tag = 1) AS idOwnerTagConfid1,
        (SELECT TOP 1 t.id_user_owner FROM dbo.tag t JOIN dbo.[user] o ON o.id = t.id_user_owner WHERE o.id_organization = u.id_organization AND t.confid_level_tag = 2) AS idOwnerTagConfid2,
        (SELECT TOP 1 t.id_user_owner FROM dbo.tag t JOIN dbo.[user] o ON o.id = t.id_user_owner WHERE o.id_organization = u.id_organization AND t.confid_level_tag = 3) AS idOwnerTagConfid3,
        org.sharedFileDataFolder
    FROM dbo.[user] u
    JOIN dbo.organization org ON org.id = u.id_organization
    JOIN dbo.tag ws ON ws.is_workspace_for_user = u.id
    JOIN dbo.tag fav ON fav.is_favorites_for_user = u.id
    JOIN dbo.tag comp ON comp.is_computer_for_user = u.id
    JOIN dbo.color cg ON cg.id = u.id_color_generic
    JOIN dbo.color cc ON cc.id = u.id_color_computer
    WHERE u.id = @idUser;
END
GO

-- Checks the user and reads the version of the database. The program hands its own licence
-- figures in; this procedure judges none of them: @res, @out and the @info outputs stay NULL.
CREATE PROCEDURE dbo.userTests @uname nvarchar(max), @pwd nvarchar(max), @noAuth int OUTPUT, @licComprataSecondoIlClient int, @licenzaData datetime,
    @tabblesMode int, @machineName nvarchar(max), @windowsUsername nvarchar(max), @res int OUTPUT, @info1 nvarchar(max) OUTPUT,
    @info2 nvarchar(max) OUTPUT, @info3 int OUTPUT, @info4 int OUTPUT, @in int, @out int OUTPUT, @dbVersion int OUTPUT
AS
BEGIN
    SET NOCOUNT ON;
    SET @noAuth = CASE WHEN dbo.userIdOfNameAndPwd(@uname, @pwd) IS NULL THEN 1 ELSE 0 END;
    SELECT @dbVersion = dbVersion FROM dbo.misc;
END
GO

-- The users of the organisation whose name holds @filter (all of them when it is NULL).
CREATE PROCEDURE dbo.getUsersInYourOrganization @filter nvarchar(max), @uname nvarchar(max), @pwd nvarchar(max), @noAuth int OUTPUT
AS
BEGIN
    SET NOCOUNT ON;
    DECLARE @idUser int = dbo.userIdOfNameAndPwd(@uname, @pwd);
    SET @noAuth = CASE WHEN @idUser IS NULL THEN 1 ELSE 0 END;
    IF @idUser IS NULL RETURN;
    SELECT u.name, u.id FROM dbo.[user] u
    WHERE u.id_organization = (SELECT id_organization FROM dbo.[user] WHERE id = @idUser)
      AND (@filter IS NULL OR CHARINDEX(@filter, u.name) > 0)
    ORDER BY u.name;
END
GO

-- The users of the caller's organisation, when he is a supervisor (@error 1 when he is not).
CREATE PROCEDURE dbo.getUsersOfWhichYouAreSupervisor @uname nvarchar(max), @pwd nvarchar(max), @noAuth int OUTPUT, @error int OUTPUT
AS
BEGIN
    SET NOCOUNT ON;
    DECLARE @idUser int = dbo.userIdOfNameAndPwd(@uname, @pwd);
    SELECT @noAuth = CASE WHEN @idUser IS NULL THEN 1 ELSE 0 END, @error = 0;
    IF @idUser IS NULL RETURN;
    IF NOT EXISTS (SELECT * FROM dbo.[user] WHERE id = @idUser AND is_super_user = 1) BEGIN SET @error = 1; RETURN; END
    SELECT u.id, u.name FROM dbo.[user] u
    WHERE u.id_organization = (SELECT id_organization FROM dbo.[user] WHERE id = @idUser)
    ORDER BY u.name;
END
GO

-- For a supervisor: the named users of his organisation with their rights, their groups, and the
-- groups' names. @error 1 when the caller is not a supervisor (he has no organisation to manage).
CREATE PROCEDURE dbo.getUserInfoForSupervisor @uname nvarchar(max), @pwd nvarchar(max), @noAuth int OUTPUT, @usernames dbo.StringList READONLY, @error int OUTPUT
AS
BEGIN
    SET NOCOUNT ON;
    DECLARE @idUser int = dbo.userIdOfNameAndPwd(@uname, @pwd), @idOrg int;
    SELECT @noAuth = CASE WHEN @idUser IS NULL THEN 1 ELSE 0 END, @error = 0;
    IF @idUser IS NULL RETURN;
    SELECT @idOrg = id_organization FROM dbo.[user] WHERE id = @idUser AND is_super_user = 1;
    IF @idOrg IS NULL BEGIN SET @error = 1; RETURN; END
    SELECT u.id AS idUser, u.name AS usernameEmail, u.is_super_user AS isSupervisor, u.can_create_tags AS canCreateTags,
        u.can_share_tags AS canShareTags, u.can_tag_files AS canTagFiles, u.can_untag_files AS canUntagFiles,
        u.can_delete_tags AS canDeleteTags, u.can_rename_tags AS canRenameTags, u.activation_key AS activationKey,
        ISNULL(u.can_move_shared_tags, 0) AS canMoveSharedTags
    FROM dbo.[user] u JOIN @usernames n ON n.[string] = u.name
    WHERE u.id_organization = @idOrg;
    SELECT b.id_user AS idUser, b.id_group AS idGroup, b.admin
    FROM dbo.user_belongs_to_group b JOIN dbo.[user] u ON u.id = b.id_user JOIN @usernames n ON n.[string] = u.name
    WHERE u.id_organization = @idOrg;
    SELECT g.name, g.id AS idGroup FROM dbo.ugroup g WHERE g.id_organization = @idOrg ORDER BY g.name;
END
GO

-- A supervisor changes users of his organisation. Flags: 0 no, 1 yes, 2 left as they are.
-- @error: 1 the caller is not a supervisor; 2 some user is not of his organisation; 3 he is not
-- an admin of some group he adds or removes; 4 the new activation key is held by another user
-- (@errorInfo1: that user). The outputs of the deactivated licence are the old key and Windows
-- user of the target whose key is replaced. @errorActivate stays 0: no key is checked here.
CREATE PROCEDURE dbo.setUserData @usernamesTarget dbo.StringList READONLY, @canCreateTags int, @canDeleteTags int, @canRenameTags int,
    @canShareTags int, @canTagFiles int, @canUntagFiles int, @canMoveSharedTags int, @isSupervisor int,
    @groupsToAddAsAdmin dbo.IntList READONLY, @groupsToAddAsMember dbo.IntList READONLY, @groupsToRemove dbo.IntList READONLY,
    @newPwd nvarchar(max), @newPasswordHash varbinary(max), @newUserName nvarchar(50), @newActivationKey nvarchar(250),
    @usernameSupervisor nvarchar(max), @pwdSupervisor nvarchar(max), @noAuth int OUTPUT, @error int OUTPUT, @errorActivate int OUTPUT,
    @errorInfo1 nvarchar(max) OUTPUT, @errorInfo2 nvarchar(max) OUTPUT, @windowsUsernameOfDeactivatedUser nvarchar(max) OUTPUT,
    @oldActivationKeyDeactivated nvarchar(max) OUTPUT
AS
BEGIN
    SET NOCOUNT ON;
    DECLARE @idSuperv int = dbo.userIdOfNameAndPwd(@usernameSupervisor, @pwdSupervisor), @idOrg int;
    DECLARE @targets TABLE (id int PRIMARY KEY);
    SELECT @noAuth = CASE WHEN @idSuperv IS NULL THEN 1 ELSE 0 END, @error = 0, @errorActivate = 0,
        @errorInfo1 = NULL, @errorInfo2 = NULL, @windowsUsernameOfDeactivatedUser = NULL, @oldActivationKeyDeactivated = NULL;
    IF @idSuperv IS NULL RETURN;
    SELECT @idOrg = id_organization FROM dbo.[user] WHERE id = @idSuperv AND is_super_user = 1;
    IF @idOrg IS NULL BEGIN SET @error = 1; RETURN; END
    IF EXISTS (SELECT * FROM @usernamesTarget n LEFT JOIN dbo.[user] u ON u.name = n.[string] AND u.id_organization = @idOrg WHERE u.id IS NULL)
    BEGIN SET @error = 2; RETURN; END
    IF EXISTS (SELECT g.[int] FROM (SELECT [int] FROM @groupsToAddAsAdmin UNION SELECT [int] FROM @groupsToAddAsMember UNION SELECT [int] FROM @groupsToRemove) g
               WHERE NOT EXISTS (SELECT * FROM dbo.user_belongs_to_group b WHERE b.id_group = g.[int] AND b.id_user = @idSuperv AND b.admin = 1))
    BEGIN SET @error = 3; RETURN; END
    INSERT INTO @targets (id) SELECT u.id FROM dbo.[user] u JOIN @usernamesTarget n ON n.[string] = u.name;
    IF @newActivationKey IS NOT NULL
    BEGIN
        SELECT TOP 1 @errorInfo1 = name FROM dbo.[user] WHERE activation_key = @newActivationKey AND id NOT IN (SELECT id FROM @targets);
        IF @errorInfo1 IS NOT NULL BEGIN SET @error = 4; RETURN; END
        SELECT TOP 1 @oldActivationKeyDeactivated = activation_key, @windowsUsernameOfDeactivatedUser = windows_username
        FROM dbo.[user] WHERE id IN (SELECT id FROM @targets) AND activation_key IS NOT NULL AND activation_key <> @newActivationKey;
    END
    BEGIN TRANSACTION;
    UPDATE dbo.[user] SET
        can_create_tags = CASE WHEN @canCreateTags = 2 THEN can_create_tags ELSE @canCreateTags END,
        can_delete_tags = CASE WHEN @canDeleteTags = 2 THEN can_delete_tags ELSE @canDeleteTags END,
        can_rename_tags = CASE WHEN @canRenameTags = 2 THEN can_rename_tags ELSE @canRenameTags END,
        can_share_tags = CASE WHEN @canShareTags = 2 THEN can_share_tags ELSE @canShareTags END,
        can_tag_files = CASE WHEN @canTagFiles = 2 THEN can_tag_files ELSE @canTagFiles END,
        can_untag_files = CASE WHEN @canUntagFiles = 2 THEN can_untag_files ELSE @canUntagFiles END,
        can_move_shared_tags = CASE WHEN @canMoveSharedTags = 2 THEN can_move_shared_tags ELSE @canMoveSharedTags END,
        is_super_user = CASE WHEN @isSupervisor = 2 THEN is_super_user ELSE @isSupervisor END,
        pwdHash = COALESCE(@newPasswordHash, HASHBYTES('SHA2_256', @newPwd), pwdHash),
        name = COALESCE(@newUserName, name),
        activation_key = COALESCE(@newActivationKey, activation_key),
        windows_username = CASE WHEN @newActivationKey IS NULL THEN windows_username ELSE NULL END
    WHERE id IN (SELECT id FROM @targets);
    DELETE b FROM dbo.user_belongs_to_group b WHERE b.id_user IN (SELECT id FROM @targets) AND b.id_group IN (SELECT [int] FROM @groupsToRemove);
    MERGE dbo.user_belongs_to_group AS b
    USING (SELECT t.id AS id_user, g.id_group, MAX(g.admin) AS admin
           FROM @targets t CROSS JOIN (SELECT [int] AS id_group, 1 AS admin FROM @groupsToAddAsAdmin
                                       UNION ALL SELECT [int], 0 FROM @groupsToAddAsMember) g
           GROUP BY t.id, g.id_group) AS s
    ON b.id_user = s.id_user AND b.id_group = s.id_group
    WHEN MATCHED THEN UPDATE SET admin = s.admin, is_member = 1
    WHEN NOT MATCHED THEN INSERT (id_user, id_group, admin, is_member) VALUES (s.id_user, s.id_group, s.admin, 1);
    COMMIT TRANSACTION;
END
GO

-- A supervisor stores the activation key that the program hands him for a user of his
-- organisation. @noAuthSubordinate: 1 when there is no such user; @error: 1 when the caller is
-- not a supervisor or the user is not of his organisation; @errorActivate: 1 when another user
-- holds the key. Nothing is checked about the key itself.
CREATE PROCEDURE dbo.activateUserSubordinate @unameSupervisor nvarchar(max), @pwdSupervisor nvarchar(max), @noAuthSupervisor int OUTPUT,
    @unameToActivate nvarchar(max), @activationKey nvarchar(max), @noAuthSubordinate int OUTPUT, @error int OUTPUT, @errorActivate int OUTPUT
AS
BEGIN
    SET NOCOUNT ON;
    DECLARE @idSuperv int = dbo.userIdOfNameAndPwd(@unameSupervisor, @pwdSupervisor), @idTarget int;
    SELECT @noAuthSupervisor = CASE WHEN @idSuperv IS NULL THEN 1 ELSE 0 END, @noAuthSubordinate = 0, @error = 0, @errorActivate = 0;
    IF @idSuperv IS NULL RETURN;
    SELECT @idTarget = id FROM dbo.[user] WHERE name = @unameToActivate;
    IF @idTarget IS NULL BEGIN SET @noAuthSubordinate = 1; RETURN; END
    IF NOT EXISTS (SELECT * FROM dbo.[user] s JOIN dbo.[user] t ON t.id_organization = s.id_organization
                   WHERE s.id = @idSuperv AND s.is_super_user = 1 AND t.id = @idTarget)
    BEGIN SET @error = 1; RETURN; END
    IF EXISTS (SELECT * FROM dbo.[user] WHERE activation_key = @activationKey AND id <> @idTarget) BEGIN SET @errorActivate = 1; RETURN; END
    UPDATE dbo.[user] SET activation_key = @activationKey WHERE id = @idTarget;
END
GO

-- Stores the activation key that the program hands in for the user @unameTarget: the caller
-- himself, or a user of his organisation when he is a supervisor. @error: 1 no such user or not
-- allowed; 2 another user holds the key. Nothing is checked about the key itself.
CREATE PROCEDURE dbo.activateTabblesCorporate @unameYou nvarchar(max), @pwdYou nvarchar(max), @noAuth int OUTPUT,
    @unameTarget nvarchar(max), @activationKey nvarchar(max), @error int OUTPUT
AS
BEGIN
    SET NOCOUNT ON;
    DECLARE @idYou int = dbo.userIdOfNameAndPwd(@unameYou, @pwdYou), @idTarget int;
    SELECT @noAuth = CASE WHEN @idYou IS NULL THEN 1 ELSE 0 END, @error = 0;
    IF @idYou IS NULL RETURN;
    SELECT @idTarget = t.id FROM dbo.[user] t JOIN dbo.[user] y ON y.id = @idYou
    WHERE t.name = @unameTarget AND (t.id = @idYou OR (y.is_super_user = 1 AND t.id_organization = y.id_organization));
    IF @idTarget IS NULL BEGIN SET @error = 1; RETURN; END
    IF EXISTS (SELECT * FROM dbo.[user] WHERE activation_key = @activationKey AND id <> @idTarget) BEGIN SET @error = 2; RETURN; END
    UPDATE dbo.[user] SET activation_key = @activationKey WHERE id = @idTarget;
END
GO

-- Releases the user's licence: his key and Windows user come back, and are cleared.
-- The program maps this procedure in two forms; the older one passes no outputs for them.
CREATE PROCEDURE dbo.deactivateTabbles @uname nvarchar(max), @pwd nvarchar(max), @noAuth int OUTPUT,
    @windowsUsername nvarchar(max) = NULL OUTPUT, @activationKey nvarchar(max) = NULL OUTPUT
AS
BEGIN
    SET NOCOUNT ON;
    DECLARE @idUser int = dbo.userIdOfNameAndPwd(@uname, @pwd);
    SET @noAuth = CASE WHEN @idUser IS NULL THEN 1 ELSE 0 END;
    IF @idUser IS NULL RETURN;
    SELECT @windowsUsername = windows_username, @activationKey = activation_key FROM dbo.[user] WHERE id = @idUser;
    UPDATE dbo.[user] SET windows_username = NULL, activation_key = NULL WHERE id = @idUser;
    DELETE FROM dbo.activation_response WHERE id_user = @idUser;
END
GO

-- A supervisor releases the licences of users of his organisation; one row for each, with what
-- was released. @error: 1 the caller is not a supervisor; 2 some user is not of his organisation.
CREATE PROCEDURE dbo.deactivateTabblesForUsersSubordinate @users dbo.UsernameList READONLY, @uname nvarchar(max), @pwd nvarchar(max),
    @noAuth int OUTPUT, @error int OUTPUT
AS
BEGIN
    SET NOCOUNT ON;
    DECLARE @idSuperv int = dbo.userIdOfNameAndPwd(@uname, @pwd), @idOrg int;
    SELECT @noAuth = CASE WHEN @idSuperv IS NULL THEN 1 ELSE 0 END, @error = 0;
    IF @idSuperv IS NULL RETURN;
    SELECT @idOrg = id_organization FROM dbo.[user] WHERE id = @idSuperv AND is_super_user = 1;
    IF @idOrg IS NULL BEGIN SET @error = 1; RETURN; END
    IF EXISTS (SELECT * FROM @users n LEFT JOIN dbo.[user] u ON u.name = n.username AND u.id_organization = @idOrg WHERE u.id IS NULL)
    BEGIN SET @error = 2; RETURN; END
    SELECT u.windows_username AS windowsUsername, u.name AS username, u.activation_key AS activationKey
    FROM dbo.[user] u JOIN @users n ON n.username = u.name;
    BEGIN TRANSACTION;
    DELETE r FROM dbo.activation_response r JOIN dbo.[user] u ON u.id = r.id_user JOIN @users n ON n.username = u.name;
    UPDATE u SET windows_username = NULL, activation_key = NULL FROM dbo.[user] u JOIN @users n ON n.username = u.name;
    COMMIT TRANSACTION;
END
GO

-- The activation answer stored for the user on this machine (NULL when there is none).
CREATE PROCEDURE dbo.getResponse @uname nvarchar(max), @pwd nvarchar(max), @noAuth int OUTPUT, @machineName nvarchar(max), @response nvarchar(max) OUTPUT
AS
BEGIN
    SET NOCOUNT ON;
    DECLARE @idUser int = dbo.userIdOfNameAndPwd(@uname, @pwd);
    SELECT @noAuth = CASE WHEN @idUser IS NULL THEN 1 ELSE 0 END, @response = NULL;
    IF @idUser IS NULL RETURN;
    SELECT @response = response FROM dbo.activation_response WHERE id_user = @idUser AND machineName = @machineName;
END
GO

-- Stores the activation answer that the program hands in for the user on this machine.
CREATE PROCEDURE dbo.writeAcResponse @uname nvarchar(max), @pwd nvarchar(max), @noAuth int OUTPUT, @machineName nvarchar(max), @response nvarchar(max)
AS
BEGIN
    SET NOCOUNT ON;
    DECLARE @idUser int = dbo.userIdOfNameAndPwd(@uname, @pwd);
    SET @noAuth = CASE WHEN @idUser IS NULL THEN 1 ELSE 0 END;
    IF @idUser IS NULL RETURN;
    MERGE dbo.activation_response AS r
    USING (SELECT @idUser AS id_user, @machineName AS machineName) AS s
    ON r.id_user = s.id_user AND r.machineName = s.machineName
    WHEN MATCHED THEN UPDATE SET response = @response
    WHEN NOT MATCHED THEN INSERT (id_user, machineName, response) VALUES (s.id_user, s.machineName, @response);
END
GO

-- The name and activation key of each user of the caller's organisation.
CREATE PROCEDURE dbo.summarizeActivationKeysOfUsers @uname nvarchar(max), @pwd nvarchar(max), @noAuth int OUTPUT
AS
BEGIN
    SET NOCOUNT ON;
    DECLARE @idUser int = dbo.userIdOfNameAndPwd(@uname, @pwd);
    SET @noAuth = CASE WHEN @idUser IS NULL THEN 1 ELSE 0 END;
    IF @idUser IS NULL RETURN;
    SELECT u.name, u.activation_key FROM dbo.[user] u
    WHERE u.id_organization = (SELECT id_organization FROM dbo.[user] WHERE id = @idUser)
    ORDER BY u.name;
END
GO

-- A supervisor deletes a user of his organisation, with what the user owned alone.
-- @noAuth: 1 when the caller's name or password is wrong or he is not a supervisor (the program
-- reads it so); @error: 1 when there is no such user in his organisation.
CREATE PROCEDURE dbo.deleteUserSubordinate @usernameToDel nvarchar(max), @uname nvarchar(max), @pwd nvarchar(max), @noAuth int OUTPUT, @error int OUTPUT
AS
BEGIN
    SET NOCOUNT ON;
    DECLARE @idSuperv int = dbo.userIdOfNameAndPwd(@uname, @pwd), @idDel int;
    SELECT @noAuth = CASE WHEN EXISTS (SELECT * FROM dbo.[user] WHERE id = @idSuperv AND is_super_user = 1) THEN 0 ELSE 1 END, @error = 0;
    IF @noAuth = 1 RETURN;
    SELECT @idDel = d.id FROM dbo.[user] d JOIN dbo.[user] s ON s.id = @idSuperv
    WHERE d.name = @usernameToDel AND d.id_organization = s.id_organization AND d.id <> @idSuperv;
    IF @idDel IS NULL BEGIN SET @error = 1; RETURN; END
    BEGIN TRANSACTION;
    DECLARE @tags TABLE (id int PRIMARY KEY, id_tabble int);
    DECLARE @tabbles TABLE (id int PRIMARY KEY);
    INSERT INTO @tags SELECT id, id_tabble FROM dbo.tag WHERE id_user_owner = @idDel;
    INSERT INTO @tabbles SELECT id_tabble FROM @tags
        UNION SELECT id_tabble FROM dbo.fextension WHERE id_user_owner = @idDel
        UNION SELECT id_tabble FROM dbo.fshortcut WHERE id_user_owner = @idDel
        UNION SELECT id_tabble FROM dbo.isafolder WHERE id_user_owner = @idDel
        UNION SELECT id_tabble FROM dbo.istagged WHERE id_user_owner = @idDel
        UNION SELECT id_tabble FROM dbo.isurl WHERE id_user_owner = @idDel;
    -- His rules, and the sync folders that they tag.
    DELETE FROM dbo.synced_folder WHERE idRule IN (SELECT id FROM dbo.atrule WHERE id_user_owner = @idDel);
    DELETE FROM dbo.atrule_path WHERE idAtrule IN (SELECT id FROM dbo.atrule WHERE id_user_owner = @idDel);
    DELETE FROM dbo.atrule_pattern WHERE id_atrule IN (SELECT id FROM dbo.atrule WHERE id_user_owner = @idDel);
    DELETE FROM dbo.atrule_tag WHERE id_atrule IN (SELECT id FROM dbo.atrule WHERE id_user_owner = @idDel) OR id_tag IN (SELECT id FROM @tags);
    DELETE FROM dbo.atrule WHERE id_user_owner = @idDel;
    -- His tags and tabbles, wherever they are used.
    DELETE FROM dbo.taggable_has_tag WHERE id_tag IN (SELECT id FROM @tags);
    DELETE FROM dbo.tag_shared_with_group WHERE id_tag IN (SELECT id FROM @tags);
    DELETE FROM dbo.tabble_is_child_of_tag_for_user WHERE id_user = @idDel OR id_tag_parent IN (SELECT id FROM @tags) OR id_tabble_child IN (SELECT id FROM @tabbles);
    DELETE FROM dbo.tabble_last_opened_by_user WHERE id_user = @idDel OR id_tabble IN (SELECT id FROM @tabbles);
    DELETE FROM dbo.combo_elem WHERE id_combo IN (SELECT id FROM dbo.combo WHERE id_user = @idDel) OR id_tabble IN (SELECT id FROM @tabbles);
    DELETE FROM dbo.combo WHERE id_user = @idDel;
    DELETE FROM dbo.tag WHERE id_user_owner = @idDel;
    DELETE FROM dbo.fextension WHERE id_user_owner = @idDel;
    DELETE FROM dbo.fshortcut WHERE id_user_owner = @idDel;
    DELETE FROM dbo.isafolder WHERE id_user_owner = @idDel;
    DELETE FROM dbo.istagged WHERE id_user_owner = @idDel;
    DELETE FROM dbo.isurl WHERE id_user_owner = @idDel;
    DELETE FROM dbo.tabble WHERE id IN (SELECT id FROM @tabbles);
    -- His links, generic items and comments pass to the supervisor; his taggings stay, untold by whom.
    UPDATE dbo.url SET id_user_owner = @idSuperv WHERE id_user_owner = @idDel;
    UPDATE dbo.generic SET id_user_owner = @idSuperv WHERE id_user_owner = @idDel;
    UPDATE dbo.comment SET id_user_author = @idSuperv WHERE id_user_author = @idDel;
    UPDATE dbo.taggable_has_tag SET id_user_tagger = NULL WHERE id_user_tagger = @idDel;
    UPDATE dbo.[user] SET id_supervisor = NULL WHERE id_supervisor = @idDel;
    DELETE FROM dbo.user_belongs_to_group WHERE id_user = @idDel;
    DELETE FROM dbo.color_is_in_palette_of_user WHERE id_user = @idDel;
    DELETE FROM dbo.atruleFolderToExcludeOrInclude WHERE idUser = @idDel;
    DELETE FROM dbo.user_created_default_shortcuts_on_machine WHERE id_user = @idDel;
    DELETE FROM dbo.activation_response WHERE id_user = @idDel;
    DELETE FROM dbo.[user] WHERE id = @idDel;
    COMMIT TRANSACTION;
END
GO

-- Makes a group of the caller's organisation, of which he is admin and member.
-- @error 1: a group of that name exists (or the name is empty), or he may not make it: the group
-- of all users (@organizationGroupSpecial) only a supervisor makes.
CREATE PROCEDURE dbo.createGroup @uname nvarchar(max), @pwd nvarchar(max), @noAuth int OUTPUT, @organizationGroupSpecial bit,
    @groupName nvarchar(max), @idGroup int OUTPUT, @error int OUTPUT
AS
BEGIN
    SET NOCOUNT ON;
    DECLARE @idUser int = dbo.userIdOfNameAndPwd(@uname, @pwd), @idOrg int, @isSuper bit;
    SELECT @noAuth = CASE WHEN @idUser IS NULL THEN 1 ELSE 0 END, @error = 0, @idGroup = 0;
    IF @idUser IS NULL RETURN;
    SELECT @idOrg = id_organization, @isSuper = is_super_user FROM dbo.[user] WHERE id = @idUser;
    IF ISNULL(@groupName, N'') = N'' OR LEN(@groupName) > 200 OR (@organizationGroupSpecial = 1 AND @isSuper = 0)
       OR EXISTS (SELECT * FROM dbo.ugroup WHERE id_organization = @idOrg AND name = @groupName)
    BEGIN SET @error = 1; RETURN; END
    BEGIN TRANSACTION;
    INSERT INTO dbo.ugroup (name, id_organization, is_all_users_special) VALUES (@groupName, @idOrg, ISNULL(@organizationGroupSpecial, 0));
    SET @idGroup = SCOPE_IDENTITY();
    INSERT INTO dbo.user_belongs_to_group (id_user, id_group, admin, is_member) VALUES (@idUser, @idGroup, 1, 1);
    IF @organizationGroupSpecial = 1
        INSERT INTO dbo.user_belongs_to_group (id_user, id_group, admin, is_member)
        SELECT id, @idGroup, 0, 1 FROM dbo.[user] WHERE id_organization = @idOrg AND id <> @idUser;
    COMMIT TRANSACTION;
END
GO

-- Deletes a group when the caller is its admin: @hasPermission 1 when it was deleted, 0 when not.
CREATE PROCEDURE dbo.deleteUserGroup @idGroup int, @uname nvarchar(max), @pwd nvarchar(max), @noAuth int OUTPUT, @hasPermission int OUTPUT
AS
BEGIN
    SET NOCOUNT ON;
    DECLARE @idUser int = dbo.userIdOfNameAndPwd(@uname, @pwd);
    SELECT @noAuth = CASE WHEN @idUser IS NULL THEN 1 ELSE 0 END, @hasPermission = 0;
    IF @idUser IS NULL RETURN;
    IF NOT EXISTS (SELECT * FROM dbo.user_belongs_to_group WHERE id_group = @idGroup AND id_user = @idUser AND admin = 1) RETURN;
    BEGIN TRANSACTION;
    DELETE FROM dbo.tag_shared_with_group WHERE id_group = @idGroup;
    DELETE FROM dbo.user_belongs_to_group WHERE id_group = @idGroup;
    DELETE FROM dbo.ugroup WHERE id = @idGroup;
    COMMIT TRANSACTION;
    SET @hasPermission = 1;
END
GO

-- The groups the user belongs to or administers.
CREATE PROCEDURE dbo.getGroupsOfUser @uname nvarchar(max), @pwd nvarchar(max), @noAuth int OUTPUT
AS
BEGIN
    SET NOCOUNT ON;
    DECLARE @idUser int = dbo.userIdOfNameAndPwd(@uname, @pwd);
    SET @noAuth = CASE WHEN @idUser IS NULL THEN 1 ELSE 0 END;
    IF @idUser IS NULL RETURN;
    SELECT g.name, g.id FROM dbo.ugroup g JOIN dbo.user_belongs_to_group b ON b.id_group = g.id
    WHERE b.id_user = @idUser ORDER BY g.name;
END
GO

-- The users of the caller's organisation whose name matches the LIKE @pattern (all when NULL), each with
-- whether he is admin and member of the group (0 or 1).
CREATE PROCEDURE dbo.getUsersOfGroup @idGroup int, @pattern nvarchar(max), @uname nvarchar(max), @pwd nvarchar(max), @noAuth int OUTPUT
AS
BEGIN
    SET NOCOUNT ON;
    DECLARE @idUser int = dbo.userIdOfNameAndPwd(@uname, @pwd);
    SET @noAuth = CASE WHEN @idUser IS NULL THEN 1 ELSE 0 END;
    IF @idUser IS NULL RETURN;
    SELECT u.name AS userName, u.id AS idUser, CAST(ISNULL(b.admin, 0) AS int) AS admin, CAST(ISNULL(b.is_member, 0) AS int) AS member
    FROM dbo.[user] u LEFT JOIN dbo.user_belongs_to_group b ON b.id_user = u.id AND b.id_group = @idGroup
    WHERE u.id_organization = (SELECT id_organization FROM dbo.[user] WHERE id = @idUser)
      AND (@pattern IS NULL OR u.name LIKE @pattern)
    ORDER BY u.name;
END
GO

-- The members of every group of that name.
CREATE PROCEDURE dbo.getAllUserIdsOfGroupName @groupName nvarchar(max)
AS
SELECT DISTINCT b.id_user FROM dbo.user_belongs_to_group b JOIN dbo.ugroup g ON g.id = b.id_group
WHERE g.name = @groupName AND b.is_member = 1;
GO

-- Sets who is admin and member of a group the caller administers; a user with neither leaves it.
-- @error: 1 the caller is not an admin of the group; 2 some user is not of his organisation.
CREATE PROCEDURE dbo.setUsersOfGroup @uname nvarchar(max), @pwd nvarchar(max), @noAuth int OUTPUT, @idGroup int,
    @users dbo.UserAndPermissionList READONLY, @error int OUTPUT
AS
BEGIN
    SET NOCOUNT ON;
    DECLARE @idUser int = dbo.userIdOfNameAndPwd(@uname, @pwd);
    SELECT @noAuth = CASE WHEN @idUser IS NULL THEN 1 ELSE 0 END, @error = 0;
    IF @idUser IS NULL RETURN;
    IF NOT EXISTS (SELECT * FROM dbo.user_belongs_to_group WHERE id_group = @idGroup AND id_user = @idUser AND admin = 1) BEGIN SET @error = 1; RETURN; END
    IF EXISTS (SELECT * FROM @users p LEFT JOIN dbo.[user] u ON u.id = p.idUser
               AND u.id_organization = (SELECT id_organization FROM dbo.ugroup WHERE id = @idGroup) WHERE u.id IS NULL)
    BEGIN SET @error = 2; RETURN; END
    BEGIN TRANSACTION;
    DELETE b FROM dbo.user_belongs_to_group b JOIN @users p ON p.idUser = b.id_user
    WHERE b.id_group = @idGroup AND p.admin = 0 AND p.is_member = 0;
    MERGE dbo.user_belongs_to_group AS b
    USING (SELECT idUser, admin, is_member FROM @users WHERE admin <> 0 OR is_member <> 0) AS s
    ON b.id_group = @idGroup AND b.id_user = s.idUser
    WHEN MATCHED THEN UPDATE SET admin = CASE WHEN s.admin = 1 THEN 1 ELSE 0 END, is_member = CASE WHEN s.is_member = 1 THEN 1 ELSE 0 END
    WHEN NOT MATCHED THEN INSERT (id_user, id_group, admin, is_member)
        VALUES (s.idUser, @idGroup, CASE WHEN s.admin = 1 THEN 1 ELSE 0 END, CASE WHEN s.is_member = 1 THEN 1 ELSE 0 END);
    COMMIT TRANSACTION;
END
GO

-- setUsersOfGroup for the group of that name in the caller's organisation, the users given by
-- name. @error: 1 there is no such group or the caller is not its admin; 2 some user is not of
-- his organisation.
CREATE PROCEDURE dbo.setUsersOfGroupByName @uname nvarchar(max), @pwd nvarchar(max), @noAuth int OUTPUT, @groupName nvarchar(max),
    @users dbo.UserAndPermission2List READONLY, @error int OUTPUT
AS
BEGIN
    SET NOCOUNT ON;
    DECLARE @idUser int = dbo.userIdOfNameAndPwd(@uname, @pwd), @idGroup int;
    DECLARE @byId dbo.UserAndPermissionList;
    SELECT @noAuth = CASE WHEN @idUser IS NULL THEN 1 ELSE 0 END, @error = 0;
    IF @idUser IS NULL RETURN;
    SELECT @idGroup = g.id FROM dbo.ugroup g JOIN dbo.[user] u ON u.id_organization = g.id_organization
    WHERE u.id = @idUser AND g.name = @groupName;
    IF @idGroup IS NULL BEGIN SET @error = 1; RETURN; END
    IF EXISTS (SELECT * FROM @users p LEFT JOIN dbo.[user] u ON u.name = p.usernameEmail
               AND u.id_organization = (SELECT id_organization FROM dbo.ugroup WHERE id = @idGroup) WHERE u.id IS NULL)
    BEGIN SET @error = 2; RETURN; END
    INSERT INTO @byId (idUser, admin, is_member) SELECT u.id, p.admin, p.is_member FROM @users p JOIN dbo.[user] u ON u.name = p.usernameEmail;
    EXEC dbo.setUsersOfGroup @uname, @pwd, @noAuth OUTPUT, @idGroup, @byId, @error OUTPUT;
END
GO

-- ================================================================================================
-- Tags and tabbles, tagging, files and links, comments
-- ================================================================================================

-- The pieces these procedures share. A tabble reaches the program as the columns of
-- sqlServerInterop's logical tabble (tagName, tagIdOwner, fsh*, ext*, is*IdOwner), an item as
-- the columns of its ct (fi*, u*, g*); both are read back by those names. A folder shortcut's
-- machine name is kept in fshortcut.disk_Id (objArrOfAk sends it as fshDiskId).

-- Each tabble with its kind's columns, its owner, the name and colour it is shown with
-- (a folder shortcut and the special tabbles have no colour of their own: the owner's generic
-- one), and whether it is a tag shared with some group. tagId is the tag's own id.
CREATE VIEW dbo.tabbleRow
AS
SELECT tb.id AS idTabble, t.id AS tagId,
    t.name AS tagName, t.id_user_owner AS tagIdOwner,
    s.id_user_owner AS fshIdOwner, s.path AS fshPath, s.disk_Id AS fshMachineName, s.readable_name AS fshName,
    e.id_user_owner AS extIdOwner, e.ext AS extExt,
    af.id_user_owner AS isAFolderIdOwner, it.id_user_owner AS isTaggedIdOwner, iu.id_user_owner AS isUrlIdOwner,
    o.id AS idOwner, o.name AS ownerUserName, COALESCE(t.name, s.readable_name, e.ext) AS name,
    c.r, c.g, c.b, c.name AS colorName, t.confid_level AS confidLevel,
    CASE WHEN EXISTS (SELECT * FROM dbo.tag_shared_with_group sh WHERE sh.id_tag = t.id) THEN 1 ELSE 0 END AS isShared
FROM dbo.tabble tb
LEFT JOIN dbo.tag t ON t.id_tabble = tb.id
LEFT JOIN dbo.fshortcut s ON s.id_tabble = tb.id
LEFT JOIN dbo.fextension e ON e.id_tabble = tb.id
LEFT JOIN dbo.isafolder af ON af.id_tabble = tb.id
LEFT JOIN dbo.istagged it ON it.id_tabble = tb.id
LEFT JOIN dbo.isurl iu ON iu.id_tabble = tb.id
JOIN dbo.[user] o ON o.id = COALESCE(t.id_user_owner, s.id_user_owner, e.id_user_owner, af.id_user_owner, it.id_user_owner, iu.id_user_owner)
LEFT JOIN dbo.color c ON c.id = COALESCE(t.id_color, e.id_color, o.id_color_generic);
GO

-- Each item (idCt is its taggable id) in the columns of a ct. ctOfDataRow casts the description
-- of a link or a generic item to a string, so theirs is never NULL.
CREATE VIEW dbo.ctRow
AS
SELECT ta.id AS idCt,
    f.path AS fiPath, f.machineName AS fiMachineName, f.isDir AS fiIsDir, f.id_organization AS fiOrg,
    u.url AS uUrl, CASE WHEN u.id IS NOT NULL THEN ISNULL(u.description, N'') END AS uDesc, u.id_user_owner AS uOwner,
    g.cmdLine AS gCmdLine, CASE WHEN g.id IS NOT NULL THEN ISNULL(g.description, N'') END AS gDesc, g.id_user_owner AS gOwner, g.icon AS gIcon
FROM dbo.taggable ta
LEFT JOIN dbo.[file] f ON f.id_taggable = ta.id
LEFT JOIN dbo.url u ON u.id_taggable = ta.id
LEFT JOIN dbo.generic g ON g.id_taggable = ta.id;
GO

-- The tabbles a user sees: his own, the tags shared with a group he belongs to and, with
-- @includeSubord, the tags of the users he supervises.
CREATE FUNCTION dbo.tabblesVisibleToUser (@idUser int, @includeSubord bit)
RETURNS TABLE
AS
RETURN
SELECT v.* FROM dbo.tabbleRow v
WHERE v.idOwner = @idUser
   OR (v.tagId IS NOT NULL AND EXISTS (SELECT * FROM dbo.tag_shared_with_group sh
           JOIN dbo.user_belongs_to_group b ON b.id_group = sh.id_group AND b.id_user = @idUser WHERE sh.id_tag = v.tagId))
   OR (v.tagId IS NOT NULL AND @includeSubord = 1 AND EXISTS (SELECT * FROM dbo.[user] o WHERE o.id = v.idOwner AND o.id_supervisor = @idUser));
GO

-- The tags a user may give and take away: his own, those shared with a group of his with the
-- write permission, and those of the users he supervises.
CREATE FUNCTION dbo.tagsWritableByUser (@idUser int)
RETURNS TABLE
AS
RETURN
SELECT t.id FROM dbo.tag t
WHERE t.id_user_owner = @idUser
   OR EXISTS (SELECT * FROM dbo.tag_shared_with_group sh JOIN dbo.user_belongs_to_group b ON b.id_group = sh.id_group AND b.id_user = @idUser
              WHERE sh.id_tag = t.id AND sh.permission = N'w')
   OR EXISTS (SELECT * FROM dbo.[user] o WHERE o.id = t.id_user_owner AND o.id_supervisor = @idUser);
GO

-- The tag and the tags below it in the user's tree. A tree may hold a cycle, so the walk stops
-- 30 levels down.
CREATE FUNCTION dbo.tagAndDescendants (@idTag int, @idUser int)
RETURNS TABLE
AS
RETURN
WITH d (id, depth) AS (
    SELECT @idTag, 0
    UNION ALL
    SELECT t.id, d.depth + 1 FROM d
    JOIN dbo.tabble_is_child_of_tag_for_user c ON c.id_tag_parent = d.id AND c.id_user = @idUser
    JOIN dbo.tag t ON t.id_tabble = c.id_tabble_child
    WHERE d.depth < 30)
SELECT DISTINCT id FROM d;
GO

-- The id of each tabble of the list (NULL when it is not in the database).
CREATE FUNCTION dbo.tabbleIdsOf (@aks dbo.LogicalTabbleList READONLY)
RETURNS TABLE
AS
RETURN
SELECT a.idLocal, COALESCE(t.id_tabble, s.id_tabble, e.id_tabble, af.id_tabble, it.id_tabble, iu.id_tabble) AS idTabble
FROM @aks a
LEFT JOIN dbo.tag t ON t.name = a.tagName AND t.id_user_owner = a.tagIdOwner
LEFT JOIN dbo.fshortcut s ON s.path = a.fshPath AND s.disk_Id = a.fshDiskId AND s.id_user_owner = a.fshIdOwner
LEFT JOIN dbo.fextension e ON e.ext = a.extExt AND e.id_user_owner = a.extIdOwner
LEFT JOIN dbo.isafolder af ON af.id_user_owner = a.isAFolderIdOwner
LEFT JOIN dbo.istagged it ON it.id_user_owner = a.isTaggedIdOwner
LEFT JOIN dbo.isurl iu ON iu.id_user_owner = a.isUrlIdOwner;
GO

-- The taggable id of each item of the list (NULL when it is not in the database): a file by
-- its organisation, machine, path and kind, a link by its address and owner, a generic item by
-- its command line and owner.
CREATE FUNCTION dbo.taggableIdsOf (@cts dbo.CtList READONLY)
RETURNS TABLE
AS
RETURN
SELECT c.idLocal, COALESCE(f.id_taggable, u.id_taggable, g.id_taggable) AS idTaggable
FROM @cts c
LEFT JOIN dbo.[file] f ON f.path = c.fiPath AND f.machineName = c.fiMachineName AND f.isDir = c.fiIsDir AND f.id_organization = c.fiOrg
LEFT JOIN dbo.url u ON c.fiPath IS NULL AND u.url = c.uUrl AND u.id_user_owner = c.uOwner
LEFT JOIN dbo.generic g ON c.fiPath IS NULL AND c.uUrl IS NULL AND g.cmdLine = c.gCmdLine AND g.id_user_owner = c.gOwner;
GO

-- 1 when @path lies below the folder @folder.
CREATE FUNCTION dbo.isUnder (@path nvarchar(max), @folder nvarchar(max))
RETURNS bit
AS
BEGIN
    DECLARE @prefix nvarchar(max) = CASE WHEN RIGHT(@folder, 1) = N'\' THEN @folder ELSE @folder + N'\' END;
    RETURN CASE WHEN LEN(@path) > LEN(@prefix) AND LEFT(@path, LEN(@prefix)) = @prefix THEN 1 ELSE 0 END;
END
GO

-- The rows of @aks (server tabbles) that do not hold the item: a tag holds the items tagged with
-- it or with a tag below it in the user's tree, a negated tag the others; "is tagged" holds the
-- items with some tag, "is not tagged" those with none. An item not in the database (@idCt NULL)
-- has no tags.
CREATE FUNCTION dbo.serverTabblesWithoutCt (@idCt int, @idUser int, @aks dbo.ServerTabbleList READONLY)
RETURNS TABLE
AS
RETURN
SELECT s.idLocal FROM @aks s
WHERE NOT (
       (s.tagName IS NOT NULL AND EXISTS (SELECT * FROM dbo.tag t CROSS APPLY dbo.tagAndDescendants(t.id, @idUser) d
            JOIN dbo.taggable_has_tag h ON h.id_tag = d.id
            WHERE t.name = s.tagName AND t.id_user_owner = s.tagIdOwner AND h.id_taggable = @idCt))
    OR (s.notTagName IS NOT NULL AND NOT EXISTS (SELECT * FROM dbo.tag t CROSS APPLY dbo.tagAndDescendants(t.id, @idUser) d
            JOIN dbo.taggable_has_tag h ON h.id_tag = d.id
            WHERE t.name = s.notTagName AND t.id_user_owner = s.notTagIdOwner AND h.id_taggable = @idCt))
    OR (s.isTaggedIdOwner IS NOT NULL AND EXISTS (SELECT * FROM dbo.taggable_has_tag h WHERE h.id_taggable = @idCt))
    OR (s.isNotTaggedIdOwner IS NOT NULL AND NOT EXISTS (SELECT * FROM dbo.taggable_has_tag h WHERE h.id_taggable = @idCt)));
GO

-- Makes a tag of the user, under his workspace when @underWorkspace is 1.
CREATE PROCEDURE dbo.createTagOfUser @idUser int, @name nvarchar(max), @idColor int, @confidLevel int, @underWorkspace bit, @idTag int OUTPUT
AS
BEGIN
    SET NOCOUNT ON;
    DECLARE @idTabble int;
    INSERT INTO dbo.tabble (kind) VALUES (N'tag');
    SET @idTabble = SCOPE_IDENTITY();
    INSERT INTO dbo.tag (id_tabble, name, id_user_owner, id_color, confid_level)
    SELECT @idTabble, @name, @idUser, COALESCE(@idColor, id_color_generic), ISNULL(@confidLevel, 0) FROM dbo.[user] WHERE id = @idUser;
    SET @idTag = SCOPE_IDENTITY();
    IF @underWorkspace = 1
        INSERT INTO dbo.tabble_is_child_of_tag_for_user (id_tabble_child, id_tag_parent, id_user)
        SELECT @idTabble, id, @idUser FROM dbo.tag WHERE is_workspace_for_user = @idUser;
END
GO

-- Makes the "is a folder", "is tagged" and "is a link" tabbles that @aks names and the database
-- lacks (the users are made without them), so that they can be placed and counted.
CREATE PROCEDURE dbo.addMissingSpecialTabbles @aks dbo.LogicalTabbleList READONLY
AS
BEGIN
    SET NOCOUNT ON;
    DECLARE @owner int, @idTabble int;
    WHILE 1 = 1
    BEGIN
        SELECT TOP 1 @owner = a.isAFolderIdOwner FROM @aks a
        WHERE a.isAFolderIdOwner IS NOT NULL AND NOT EXISTS (SELECT * FROM dbo.isafolder x WHERE x.id_user_owner = a.isAFolderIdOwner);
        IF @@ROWCOUNT = 0 BREAK;
        INSERT INTO dbo.tabble (kind) VALUES (N'isafolder');
        SET @idTabble = SCOPE_IDENTITY();
        INSERT INTO dbo.isafolder (id_tabble, id_user_owner) VALUES (@idTabble, @owner);
    END
    WHILE 1 = 1
    BEGIN
        SELECT TOP 1 @owner = a.isTaggedIdOwner FROM @aks a
        WHERE a.isTaggedIdOwner IS NOT NULL AND NOT EXISTS (SELECT * FROM dbo.istagged x WHERE x.id_user_owner = a.isTaggedIdOwner);
        IF @@ROWCOUNT = 0 BREAK;
        INSERT INTO dbo.tabble (kind) VALUES (N'istagged');
        SET @idTabble = SCOPE_IDENTITY();
        INSERT INTO dbo.istagged (id_tabble, id_user_owner) VALUES (@idTabble, @owner);
    END
    WHILE 1 = 1
    BEGIN
        SELECT TOP 1 @owner = a.isUrlIdOwner FROM @aks a
        WHERE a.isUrlIdOwner IS NOT NULL AND NOT EXISTS (SELECT * FROM dbo.isurl x WHERE x.id_user_owner = a.isUrlIdOwner);
        IF @@ROWCOUNT = 0 BREAK;
        INSERT INTO dbo.tabble (kind) VALUES (N'isurl');
        SET @idTabble = SCOPE_IDENTITY();
        INSERT INTO dbo.isurl (id_tabble, id_user_owner) VALUES (@idTabble, @owner);
    END
END
GO

-- Puts the items of @cts that the database lacks into it (a file, a link with its description,
-- a generic item with its description and icon).
CREATE PROCEDURE dbo.addMissingCts @cts dbo.CtList READONLY
AS
BEGIN
    SET NOCOUNT ON;
    DECLARE @idLocal int = -2147483648, @id int;
    WHILE 1 = 1
    BEGIN
        SELECT TOP 1 @idLocal = i.idLocal FROM dbo.taggableIdsOf(@cts) i JOIN @cts c ON c.idLocal = i.idLocal
        WHERE i.idTaggable IS NULL AND i.idLocal > @idLocal AND COALESCE(c.fiPath, c.uUrl, c.gCmdLine) IS NOT NULL
        ORDER BY i.idLocal;
        IF @@ROWCOUNT = 0 BREAK;
        INSERT INTO dbo.taggable (kind)
        SELECT CASE WHEN fiPath IS NOT NULL THEN N'file' WHEN uUrl IS NOT NULL THEN N'url' ELSE N'generic' END FROM @cts WHERE idLocal = @idLocal;
        SET @id = SCOPE_IDENTITY();
        INSERT INTO dbo.[file] (id_taggable, path, machineName, isDir, id_organization)
        SELECT @id, fiPath, fiMachineName, fiIsDir, fiOrg FROM @cts WHERE idLocal = @idLocal AND fiPath IS NOT NULL;
        INSERT INTO dbo.url (id_taggable, url, description, id_user_owner)
        SELECT @id, uUrl, uUrlDesc, uOwner FROM @cts WHERE idLocal = @idLocal AND fiPath IS NULL AND uUrl IS NOT NULL;
        INSERT INTO dbo.generic (id_taggable, cmdLine, description, id_user_owner, icon)
        SELECT @id, gCmdLine, gDesc, gOwner, gIcon FROM @cts WHERE idLocal = @idLocal AND fiPath IS NULL AND uUrl IS NULL;
    END
END
GO

-- Takes the items out of the database, with their tags and comments.
CREATE PROCEDURE dbo.deleteTaggables @ids dbo.IntList READONLY
AS
BEGIN
    SET NOCOUNT ON;
    BEGIN TRANSACTION;
    DELETE FROM dbo.taggable_has_tag WHERE id_taggable IN (SELECT [int] FROM @ids);
    DELETE FROM dbo.comment WHERE id_taggable IN (SELECT [int] FROM @ids);
    DELETE FROM dbo.[file] WHERE id_taggable IN (SELECT [int] FROM @ids);
    DELETE FROM dbo.url WHERE id_taggable IN (SELECT [int] FROM @ids);
    DELETE FROM dbo.generic WHERE id_taggable IN (SELECT [int] FROM @ids);
    DELETE FROM dbo.taggable WHERE id IN (SELECT [int] FROM @ids);
    COMMIT TRANSACTION;
END
GO

-- Gives the tags the groups' permissions: write when w is 1, read when only r is, none (the
-- sharing is taken away) when neither. Groups not in @groups keep what they had.
CREATE PROCEDURE dbo.setSharingOfTags @tags dbo.IntList READONLY, @groups dbo.GroupAndSharingList READONLY
AS
BEGIN
    SET NOCOUNT ON;
    DELETE s FROM dbo.tag_shared_with_group s JOIN @tags t ON t.[int] = s.id_tag JOIN @groups g ON g.idGroup = s.id_group
    WHERE ISNULL(g.r, 0) = 0 AND ISNULL(g.w, 0) = 0;
    MERGE dbo.tag_shared_with_group AS s
    USING (SELECT t.[int] AS id_tag, g.idGroup, CASE WHEN g.w = 1 THEN N'w' ELSE N'r' END AS permission
           FROM @tags t CROSS JOIN @groups g WHERE g.r = 1 OR g.w = 1) AS n
    ON s.id_tag = n.id_tag AND s.id_group = n.idGroup
    WHEN MATCHED THEN UPDATE SET permission = n.permission
    WHEN NOT MATCHED THEN INSERT (id_tag, id_group, permission) VALUES (n.id_tag, n.idGroup, n.permission);
END
GO

-- ---- Tags and tabbles ----

-- Makes a tag (@tagName), a folder shortcut (@fshName, @fshPath, @fshMachineName) or an
-- extension tabble (@extExt) of the user @unameTarget (the caller when NULL), with the colour
-- @idColor (his generic colour when NULL), under his workspace when @parent is 1. @r, @g, @b:
-- that colour. @error (NULL when the tabble is made: the import reads any value as a failure):
-- 1 @unameTarget is no user of the caller's organisation; 2 the caller makes it for another and
-- is not a supervisor; 3 the caller may not make tags; 4 the tag exists; 5 the folder has a
-- shortcut (@errFshName: its name); 6 the extension has a tabble. The one row is the new tabble.
CREATE PROCEDURE dbo.createTabble @unameYou nvarchar(max), @pwdYou nvarchar(max), @unameTarget nvarchar(max), @tagName nvarchar(max),
    @fshName nvarchar(max), @fshPath nvarchar(max), @fshMachineName nvarchar(max), @extExt nvarchar(max), @confidLevel int,
    @idColor int, @parent int, @r tinyint OUTPUT, @g tinyint OUTPUT, @b tinyint OUTPUT, @error int OUTPUT,
    @errFshName nvarchar(max) OUTPUT, @noAuth int OUTPUT
AS
BEGIN
    SET NOCOUNT ON;
    DECLARE @idYou int = dbo.userIdOfNameAndPwd(@unameYou, @pwdYou), @idTarget int, @idCol int, @idTabble int, @idTag int;
    SELECT @noAuth = CASE WHEN @idYou IS NULL THEN 1 ELSE 0 END, @error = NULL, @errFshName = NULL, @r = NULL, @g = NULL, @b = NULL;
    IF @idYou IS NULL RETURN;
    SELECT @idTarget = t.id FROM dbo.[user] t JOIN dbo.[user] y ON y.id = @idYou
    WHERE t.name = ISNULL(@unameTarget, y.name) AND t.id_organization = y.id_organization;
    IF @idTarget IS NULL BEGIN SET @error = 1; RETURN; END
    IF @idTarget <> @idYou AND NOT EXISTS (SELECT * FROM dbo.[user] WHERE id = @idYou AND is_super_user = 1) BEGIN SET @error = 2; RETURN; END
    IF EXISTS (SELECT * FROM dbo.[user] WHERE id = @idYou AND can_create_tags = 0) BEGIN SET @error = 3; RETURN; END
    IF @tagName IS NOT NULL AND EXISTS (SELECT * FROM dbo.tag WHERE name = @tagName AND id_user_owner = @idTarget) BEGIN SET @error = 4; RETURN; END
    SELECT @errFshName = readable_name FROM dbo.fshortcut WHERE @tagName IS NULL AND path = @fshPath AND disk_Id = @fshMachineName AND id_user_owner = @idTarget;
    IF @errFshName IS NOT NULL BEGIN SET @error = 5; RETURN; END
    IF @tagName IS NULL AND @fshPath IS NULL AND EXISTS (SELECT * FROM dbo.fextension WHERE ext = @extExt AND id_user_owner = @idTarget) BEGIN SET @error = 6; RETURN; END
    SELECT @idCol = COALESCE(@idColor, id_color_generic) FROM dbo.[user] WHERE id = @idTarget;
    BEGIN TRANSACTION;
    IF @tagName IS NOT NULL
    BEGIN
        EXEC dbo.createTagOfUser @idTarget, @tagName, @idCol, @confidLevel, 0, @idTag OUTPUT;
        SELECT @idTabble = id_tabble FROM dbo.tag WHERE id = @idTag;
    END
    ELSE IF @fshPath IS NOT NULL
    BEGIN
        INSERT INTO dbo.tabble (kind) VALUES (N'fsh');
        SET @idTabble = SCOPE_IDENTITY();
        INSERT INTO dbo.fshortcut (id_tabble, disk_Id, path, readable_name, id_user_owner) VALUES (@idTabble, @fshMachineName, @fshPath, ISNULL(@fshName, @fshPath), @idTarget);
    END
    ELSE IF @extExt IS NOT NULL
    BEGIN
        INSERT INTO dbo.tabble (kind) VALUES (N'fext');
        SET @idTabble = SCOPE_IDENTITY();
        INSERT INTO dbo.fextension (id_tabble, ext, id_user_owner, id_color) VALUES (@idTabble, @extExt, @idTarget, @idCol);
    END
    IF @parent = 1 AND @idTabble IS NOT NULL
        INSERT INTO dbo.tabble_is_child_of_tag_for_user (id_tabble_child, id_tag_parent, id_user)
        SELECT @idTabble, id, @idTarget FROM dbo.tag WHERE is_workspace_for_user = @idTarget;
    -- The colour chosen is the last one the user gave a new tabble.
    IF @idColor IS NOT NULL UPDATE dbo.[user] SET id_last_color_used = @idColor WHERE id = @idYou;
    COMMIT TRANSACTION;
    SELECT @r = r, @g = g, @b = b FROM dbo.color WHERE id = @idCol;
    SELECT v.tagName, v.tagIdOwner, v.fshIdOwner, v.fshPath, v.fshMachineName, v.extIdOwner, v.extExt, v.isAFolderIdOwner,
        v.isTaggedIdOwner, v.isUrlIdOwner, v.idTabble, v.tagId AS idTag, e.id AS idExt, s.id AS idFsh, v.idOwner, v.fshName
    FROM dbo.tabbleRow v LEFT JOIN dbo.fextension e ON e.id_tabble = v.idTabble LEFT JOIN dbo.fshortcut s ON s.id_tabble = v.idTabble
    WHERE v.idTabble = @idTabble;
END
GO

-- Renames the tag. @noPermission 1: the caller is neither its owner nor the owner's supervisor,
-- or may not rename tags; @tabbleNotFound, @nameAlreadyExists: 1 when so; @confidLevel: the
-- tag's. The rows are the files tagged with it (no comment is given with them).
CREATE PROCEDURE dbo.renameTag @oldName nvarchar(max), @idOwner int, @newName nvarchar(max), @uname nvarchar(max), @pwd nvarchar(max),
    @noAuth int OUTPUT, @noPermission int OUTPUT, @tabbleNotFound bit OUTPUT, @nameAlreadyExists bit OUTPUT, @confidLevel int OUTPUT
AS
BEGIN
    SET NOCOUNT ON;
    DECLARE @idUser int = dbo.userIdOfNameAndPwd(@uname, @pwd), @idTag int;
    SELECT @noAuth = CASE WHEN @idUser IS NULL THEN 1 ELSE 0 END, @noPermission = 0, @tabbleNotFound = 0, @nameAlreadyExists = 0, @confidLevel = NULL;
    IF @idUser IS NULL RETURN;
    SELECT @idTag = id, @confidLevel = confid_level FROM dbo.tag WHERE name = @oldName AND id_user_owner = @idOwner;
    IF @idTag IS NULL BEGIN SET @tabbleNotFound = 1; RETURN; END
    IF NOT EXISTS (SELECT * FROM dbo.[user] u WHERE u.id = @idUser AND u.can_rename_tags = 1
                   AND (u.id = @idOwner OR EXISTS (SELECT * FROM dbo.[user] o WHERE o.id = @idOwner AND o.id_supervisor = @idUser)))
    BEGIN SET @noPermission = 1; RETURN; END
    IF EXISTS (SELECT * FROM dbo.tag WHERE name = @newName AND id_user_owner = @idOwner AND id <> @idTag) BEGIN SET @nameAlreadyExists = 1; RETURN; END
    UPDATE dbo.tag SET name = @newName WHERE id = @idTag;
    SELECT f.id, f.path, f.isDir, f.machineName, f.id_taggable AS idTaggable, f.id_organization AS idOrganization, CAST(NULL AS nvarchar(max)) AS comment
    FROM dbo.[file] f JOIN dbo.taggable_has_tag h ON h.id_taggable = f.id_taggable WHERE h.id_tag = @idTag;
END
GO

-- Deletes a tag (@tagName, @tagIdOwner) or a folder shortcut (@fshPath, @fshIdOwner,
-- @fshMachineName) or an extension tabble (@extExt, @extIdOwner), with the rules left without a
-- tag by it (@rulesDeleted: how many) and the combinations that held it. @tbId: the tabble's id.
-- @noPermission: 1 the caller is neither the owner nor his supervisor, or may not delete tags;
-- 2 the workspace, favourites and computer tags are not deleted; 3 there is no such tabble.
-- The rows are the files that were tagged with the tag. Tabbles left without a parent go to
-- their user's workspace.
CREATE PROCEDURE dbo.deleteTabbleAndRelatedRules @tagName nvarchar(max), @tagIdOwner int, @fshPath nvarchar(max), @fshIdOwner int,
    @fshMachineName nvarchar(max), @extExt nvarchar(max), @extIdOwner int, @rulesDeleted int OUTPUT, @tbId int OUTPUT,
    @uname nvarchar(max), @pwd nvarchar(max), @noAuth int OUTPUT, @noPermission int OUTPUT
AS
BEGIN
    SET NOCOUNT ON;
    DECLARE @idUser int = dbo.userIdOfNameAndPwd(@uname, @pwd), @idTag int, @idOwner int, @special bit = 0;
    DECLARE @rules TABLE (id int PRIMARY KEY);
    DECLARE @orphans TABLE (id_tabble int, id_user int);
    SELECT @noAuth = CASE WHEN @idUser IS NULL THEN 1 ELSE 0 END, @rulesDeleted = 0, @tbId = NULL, @noPermission = 0;
    IF @idUser IS NULL RETURN;
    IF @tagName IS NOT NULL
        SELECT @tbId = id_tabble, @idTag = id, @idOwner = id_user_owner,
            @special = CASE WHEN COALESCE(is_workspace_for_user, is_favorites_for_user, is_computer_for_user) IS NULL THEN 0 ELSE 1 END
        FROM dbo.tag WHERE name = @tagName AND id_user_owner = @tagIdOwner;
    ELSE IF @fshPath IS NOT NULL
        SELECT @tbId = id_tabble, @idOwner = id_user_owner FROM dbo.fshortcut WHERE path = @fshPath AND disk_Id = @fshMachineName AND id_user_owner = @fshIdOwner;
    ELSE
        SELECT @tbId = id_tabble, @idOwner = id_user_owner FROM dbo.fextension WHERE ext = @extExt AND id_user_owner = @extIdOwner;
    IF @tbId IS NULL BEGIN SET @noPermission = 3; RETURN; END
    IF @special = 1 BEGIN SET @noPermission = 2; RETURN; END
    IF NOT EXISTS (SELECT * FROM dbo.[user] u WHERE u.id = @idUser AND u.can_delete_tags = 1
                   AND (u.id = @idOwner OR EXISTS (SELECT * FROM dbo.[user] o WHERE o.id = @idOwner AND o.id_supervisor = @idUser)))
    BEGIN SET @noPermission = 1; RETURN; END
    SELECT f.path AS filePath, f.machineName FROM dbo.[file] f JOIN dbo.taggable_has_tag h ON h.id_taggable = f.id_taggable WHERE h.id_tag = @idTag;
    BEGIN TRANSACTION;
    INSERT INTO @rules (id) SELECT DISTINCT id_atrule FROM dbo.atrule_tag WHERE id_tag = @idTag;
    DELETE FROM dbo.atrule_tag WHERE id_tag = @idTag;
    DELETE FROM @rules WHERE id IN (SELECT id_atrule FROM dbo.atrule_tag);
    DELETE FROM dbo.synced_folder WHERE idRule IN (SELECT id FROM @rules);
    DELETE FROM dbo.atrule_path WHERE idAtrule IN (SELECT id FROM @rules);
    DELETE FROM dbo.atrule_pattern WHERE id_atrule IN (SELECT id FROM @rules);
    DELETE FROM dbo.atrule WHERE id IN (SELECT id FROM @rules);
    SET @rulesDeleted = (SELECT COUNT(*) FROM @rules);
    DELETE FROM dbo.combo_elem WHERE id_combo IN (SELECT id_combo FROM dbo.combo_elem WHERE id_tabble = @tbId);
    DELETE FROM dbo.combo WHERE NOT EXISTS (SELECT * FROM dbo.combo_elem e WHERE e.id_combo = combo.id);
    INSERT INTO @orphans (id_tabble, id_user) SELECT id_tabble_child, id_user FROM dbo.tabble_is_child_of_tag_for_user WHERE id_tag_parent = @idTag;
    DELETE FROM dbo.tabble_is_child_of_tag_for_user WHERE id_tag_parent = @idTag OR id_tabble_child = @tbId;
    INSERT INTO dbo.tabble_is_child_of_tag_for_user (id_tabble_child, id_tag_parent, id_user)
    SELECT o.id_tabble, w.id, o.id_user FROM @orphans o JOIN dbo.tag w ON w.is_workspace_for_user = o.id_user
    WHERE NOT EXISTS (SELECT * FROM dbo.tabble_is_child_of_tag_for_user c WHERE c.id_tabble_child = o.id_tabble AND c.id_user = o.id_user);
    DELETE FROM dbo.tabble_last_opened_by_user WHERE id_tabble = @tbId;
    DELETE FROM dbo.taggable_has_tag WHERE id_tag = @idTag;
    DELETE FROM dbo.tag_shared_with_group WHERE id_tag = @idTag;
    DELETE FROM dbo.tag WHERE id_tabble = @tbId;
    DELETE FROM dbo.fshortcut WHERE id_tabble = @tbId;
    DELETE FROM dbo.fextension WHERE id_tabble = @tbId;
    DELETE FROM dbo.tabble WHERE id = @tbId;
    COMMIT TRANSACTION;
END
GO

-- The tabbles under the tag in the caller's tree.
CREATE PROCEDURE dbo.getTabblesChildrenOfTagForUser @tagName nvarchar(max), @tagIdOwner int, @uname nvarchar(max), @pwd nvarchar(max), @noAuth int OUTPUT
AS
BEGIN
    SET NOCOUNT ON;
    DECLARE @idUser int = dbo.userIdOfNameAndPwd(@uname, @pwd);
    SET @noAuth = CASE WHEN @idUser IS NULL THEN 1 ELSE 0 END;
    IF @idUser IS NULL RETURN;
    SELECT v.* FROM dbo.tabbleRow v JOIN dbo.tabble_is_child_of_tag_for_user c ON c.id_tabble_child = v.idTabble AND c.id_user = @idUser
    JOIN dbo.tag p ON p.id = c.id_tag_parent WHERE p.name = @tagName AND p.id_user_owner = @tagIdOwner;
END
GO

-- The tabbles under the caller's computer tag; with @machineName, the folder shortcuts of other
-- machines are left out.
CREATE PROCEDURE dbo.getTabblesInComp @uname nvarchar(max), @pwd nvarchar(max), @noAuth int OUTPUT, @machineName nvarchar(max) = NULL
AS
BEGIN
    SET NOCOUNT ON;
    DECLARE @idUser int = dbo.userIdOfNameAndPwd(@uname, @pwd);
    SET @noAuth = CASE WHEN @idUser IS NULL THEN 1 ELSE 0 END;
    IF @idUser IS NULL RETURN;
    SELECT v.* FROM dbo.tabbleRow v JOIN dbo.tabble_is_child_of_tag_for_user c ON c.id_tabble_child = v.idTabble AND c.id_user = @idUser
    JOIN dbo.tag p ON p.id = c.id_tag_parent WHERE p.is_computer_for_user = @idUser
      AND (v.fshMachineName IS NULL OR @machineName IS NULL OR v.fshMachineName = @machineName);
END
GO

-- The tabbles under the caller's favourites tag (@machineName is not needed).
CREATE PROCEDURE dbo.getTabblesInFav @uname nvarchar(max), @pwd nvarchar(max), @noAuth int OUTPUT, @machineName nvarchar(max) = NULL
AS
BEGIN
    SET NOCOUNT ON;
    DECLARE @idUser int = dbo.userIdOfNameAndPwd(@uname, @pwd);
    SET @noAuth = CASE WHEN @idUser IS NULL THEN 1 ELSE 0 END;
    IF @idUser IS NULL RETURN;
    SELECT v.* FROM dbo.tabbleRow v JOIN dbo.tabble_is_child_of_tag_for_user c ON c.id_tabble_child = v.idTabble AND c.id_user = @idUser
    JOIN dbo.tag p ON p.id = c.id_tag_parent WHERE p.is_favorites_for_user = @idUser;
END
GO

-- The tabbles under the caller's workspace tag.
CREATE PROCEDURE dbo.getTabblesInWorkspace @uname nvarchar(max), @pwd nvarchar(max), @noAuth int OUTPUT
AS
BEGIN
    SET NOCOUNT ON;
    DECLARE @idUser int = dbo.userIdOfNameAndPwd(@uname, @pwd);
    SET @noAuth = CASE WHEN @idUser IS NULL THEN 1 ELSE 0 END;
    IF @idUser IS NULL RETURN;
    SELECT v.* FROM dbo.tabbleRow v JOIN dbo.tabble_is_child_of_tag_for_user c ON c.id_tabble_child = v.idTabble AND c.id_user = @idUser
    JOIN dbo.tag p ON p.id = c.id_tag_parent WHERE p.is_workspace_for_user = @idUser;
END
GO

-- The tabbles the caller sees, his workspace tag aside (with @topLevelOnly, only those directly
-- under it), with the data they are shown with. @sort 0: the last opened first; 1: those he last
-- tagged something with first. The columns are the same whatever @outputTabblesWithInitData says.
CREATE PROCEDURE dbo.getTabblesVisibleToUserExceptWs @uname nvarchar(max), @pwd nvarchar(max), @noAuth int OUTPUT, @sort int,
    @topLevelOnly bit, @outputTabblesWithInitData bit, @includeTagsOfSubordUsers bit = 0
AS
BEGIN
    SET NOCOUNT ON;
    DECLARE @idUser int = dbo.userIdOfNameAndPwd(@uname, @pwd), @idWs int;
    SET @noAuth = CASE WHEN @idUser IS NULL THEN 1 ELSE 0 END;
    IF @idUser IS NULL RETURN;
    SELECT @idWs = id FROM dbo.tag WHERE is_workspace_for_user = @idUser;
    SELECT v.* FROM dbo.tabblesVisibleToUser(@idUser, ISNULL(@includeTagsOfSubordUsers, 0)) v
    WHERE (v.tagId IS NULL OR v.tagId <> @idWs)
      AND (ISNULL(@topLevelOnly, 0) = 0 OR EXISTS (SELECT * FROM dbo.tabble_is_child_of_tag_for_user c
                                                   WHERE c.id_tabble_child = v.idTabble AND c.id_tag_parent = @idWs AND c.id_user = @idUser))
    ORDER BY CASE WHEN @sort = 0
                  THEN (SELECT o.date_opened FROM dbo.tabble_last_opened_by_user o WHERE o.id_tabble = v.idTabble AND o.id_user = @idUser)
                  ELSE (SELECT MAX(h.date_tagged) FROM dbo.taggable_has_tag h WHERE h.id_tag = v.tagId AND h.id_user_tagger = @idUser) END DESC,
             v.name;
END
GO

-- The tabbles the user sees, his workspace tag aside, written for the call @spid into
-- spid_phTabble and spid_initDataOfTabble.
CREATE PROCEDURE dbo.getTabblesVisibleToUserExceptWs2 @idUser int, @spid int
AS
BEGIN
    SET NOCOUNT ON;
    DECLARE @v TABLE (idTabble int PRIMARY KEY);
    INSERT INTO @v (idTabble) SELECT idTabble FROM dbo.tabblesVisibleToUser(@idUser, 0)
    WHERE ISNULL(tagId, 0) NOT IN (SELECT id FROM dbo.tag WHERE is_workspace_for_user = @idUser);
    INSERT INTO dbo.spid_phTabble (spid, idTabble, tagName, tagIdOwner, fshIdOwner, fshPath, fshDiskId, extIdOwner, extExt,
        isAFolderIdOwner, isTaggedIdOwner, isUrlIdOwner)
    SELECT @spid, r.idTabble, r.tagName, r.tagIdOwner, r.fshIdOwner, r.fshPath, r.fshMachineName, r.extIdOwner, r.extExt,
        r.isAFolderIdOwner, r.isTaggedIdOwner, r.isUrlIdOwner
    FROM dbo.tabbleRow r JOIN @v v ON v.idTabble = r.idTabble;
    INSERT INTO dbo.spid_initDataOfTabble (spid, idTabble, name, idOwner, ownerName, r, g, b, colorName, confidLevel)
    SELECT @spid, r.idTabble, r.name, r.idOwner, r.ownerUserName, r.r, r.g, r.b, r.colorName, r.confidLevel
    FROM dbo.tabbleRow r JOIN @v v ON v.idTabble = r.idTabble;
END
GO

-- The tags shared with the group, when the caller belongs to it, with their permission there.
CREATE PROCEDURE dbo.getTagsSharedInGroup @uname nvarchar(max), @pwd nvarchar(max), @noAuth int OUTPUT, @groupId int
AS
BEGIN
    SET NOCOUNT ON;
    DECLARE @idUser int = dbo.userIdOfNameAndPwd(@uname, @pwd);
    SET @noAuth = CASE WHEN @idUser IS NULL THEN 1 ELSE 0 END;
    IF @idUser IS NULL RETURN;
    SELECT v.tagIdOwner AS tagOwner, v.tagName, sh.permission, v.r, v.g, v.b, v.ownerUserName AS tagOwnerName
    FROM dbo.tag_shared_with_group sh JOIN dbo.tabbleRow v ON v.tagId = sh.id_tag
    WHERE sh.id_group = @groupId AND EXISTS (SELECT * FROM dbo.user_belongs_to_group b WHERE b.id_group = @groupId AND b.id_user = @idUser)
    ORDER BY v.tagName;
END
GO

-- The groups the caller belongs to, with whether the tag is shared there to read (read or
-- write) and to write (0 or 1).
CREATE PROCEDURE dbo.getGroupsThatUserCanAssignToTabble @tagName nvarchar(max), @tagOwner int, @uname nvarchar(max), @pwd nvarchar(max), @noAuth int OUTPUT
AS
BEGIN
    SET NOCOUNT ON;
    DECLARE @idUser int = dbo.userIdOfNameAndPwd(@uname, @pwd);
    SET @noAuth = CASE WHEN @idUser IS NULL THEN 1 ELSE 0 END;
    IF @idUser IS NULL RETURN;
    SELECT g.name, g.id, b.admin,
        CASE WHEN sh.permission = N'w' THEN 1 ELSE 0 END AS tabbleIsInGroupW,
        CASE WHEN sh.permission IS NOT NULL THEN 1 ELSE 0 END AS tabbleIsInGroupR
    FROM dbo.ugroup g JOIN dbo.user_belongs_to_group b ON b.id_group = g.id AND b.id_user = @idUser
    LEFT JOIN dbo.tag t ON t.name = @tagName AND t.id_user_owner = @tagOwner
    LEFT JOIN dbo.tag_shared_with_group sh ON sh.id_tag = t.id AND sh.id_group = g.id
    ORDER BY g.name;
END
GO

-- The caller's tag that holds the name of the confidentiality level (or, with @includeSubord,
-- one of the users he supervises); the outputs stay NULL when there is none.
CREATE PROCEDURE dbo.getTagsOfConfidLevel @uname nvarchar(max), @pwd nvarchar(max), @noAuth int OUTPUT, @includeSubord bit, @confidLevel int,
    @tagName nvarchar(max) OUTPUT, @tagIdOwner int OUTPUT, @idTag int OUTPUT, @idTabble int OUTPUT
AS
BEGIN
    SET NOCOUNT ON;
    DECLARE @idUser int = dbo.userIdOfNameAndPwd(@uname, @pwd);
    SELECT @noAuth = CASE WHEN @idUser IS NULL THEN 1 ELSE 0 END, @tagName = NULL, @tagIdOwner = NULL, @idTag = NULL, @idTabble = NULL;
    IF @idUser IS NULL RETURN;
    SELECT TOP 1 @tagName = t.name, @tagIdOwner = t.id_user_owner, @idTag = t.id, @idTabble = t.id_tabble
    FROM dbo.tag t JOIN dbo.[user] o ON o.id = t.id_user_owner
    WHERE t.confid_level_tag = @confidLevel AND (o.id = @idUser OR (@includeSubord = 1 AND o.id_supervisor = @idUser))
    ORDER BY CASE WHEN o.id = @idUser THEN 0 ELSE 1 END;
END
GO

-- Sets the confidentiality level of the caller's tag of that name.
CREATE PROCEDURE dbo.setConfidLevelOfTag @name nvarchar(max), @confidLevel int, @uname nvarchar(max), @pwd nvarchar(max), @noAuth int OUTPUT
AS
BEGIN
    SET NOCOUNT ON;
    DECLARE @idUser int = dbo.userIdOfNameAndPwd(@uname, @pwd);
    SET @noAuth = CASE WHEN @idUser IS NULL THEN 1 ELSE 0 END;
    IF @idUser IS NULL RETURN;
    UPDATE dbo.tag SET confid_level = @confidLevel WHERE name = @name AND id_user_owner = @idUser;
END
GO

-- The names of the tags that hold the confidentiality levels 0 to 3 in the caller's
-- organisation (as getFixedUserData reads them); NULL where there is none.
CREATE PROCEDURE dbo.getNamesOfConfidTags @uname nvarchar(max), @pwd nvarchar(max), @noAuth int OUTPUT,
    @confid0 nvarchar(max) OUTPUT, @confid1 nvarchar(max) OUTPUT, @confid2 nvarchar(max) OUTPUT, @confid3 nvarchar(max) OUTPUT
AS
BEGIN
    SET NOCOUNT ON;
    DECLARE @idUser int = dbo.userIdOfNameAndPwd(@uname, @pwd), @idOrg int;
    SELECT @noAuth = CASE WHEN @idUser IS NULL THEN 1 ELSE 0 END, @confid0 = NULL, @confid1 = NULL, @confid2 = NULL, @confid3 = NULL;
    IF @idUser IS NULL RETURN;
    SELECT @idOrg = id_organization FROM dbo.[user] WHERE id = @idUser;
    SELECT @confid0 = MIN(CASE WHEN t.confid_level_tag = 0 THEN t.name END), @confid1 = MIN(CASE WHEN t.confid_level_tag = 1 THEN t.name END),
        @confid2 = MIN(CASE WHEN t.confid_level_tag = 2 THEN t.name END), @confid3 = MIN(CASE WHEN t.confid_level_tag = 3 THEN t.name END)
    FROM dbo.tag t JOIN dbo.[user] o ON o.id = t.id_user_owner WHERE o.id_organization = @idOrg;
END
GO

-- 1 the first time it is asked for the user (then it is cleared), 0 after: the example tags are
-- made once.
CREATE PROCEDURE dbo.shouldCreateExampleTags @uname nvarchar(max), @pwd nvarchar(max), @noAuth int OUTPUT, @shouldCreateExampleTags int OUTPUT
AS
BEGIN
    SET NOCOUNT ON;
    DECLARE @idUser int = dbo.userIdOfNameAndPwd(@uname, @pwd);
    SELECT @noAuth = CASE WHEN @idUser IS NULL THEN 1 ELSE 0 END, @shouldCreateExampleTags = 0;
    IF @idUser IS NULL RETURN;
    SELECT @shouldCreateExampleTags = CASE WHEN should_create_example_tags = 1 THEN 1 ELSE 0 END FROM dbo.[user] WHERE id = @idUser;
    UPDATE dbo.[user] SET should_create_example_tags = 0 WHERE id = @idUser;
END
GO

-- The tree of the tabbles the caller sees: the tabbles with their data (idTag is the tabble's
-- id, which the second table refers to), then which tabble stands under which tag in his tree.
CREATE PROCEDURE dbo.computeSuggestedTabblesTreeForWorkspace @uname nvarchar(max), @pwd nvarchar(max), @noAuth int OUTPUT
AS
BEGIN
    SET NOCOUNT ON;
    DECLARE @idUser int = dbo.userIdOfNameAndPwd(@uname, @pwd);
    SET @noAuth = CASE WHEN @idUser IS NULL THEN 1 ELSE 0 END;
    IF @idUser IS NULL RETURN;
    SELECT v.idTabble AS idTag, v.* FROM dbo.tabblesVisibleToUser(@idUser, 0) v;
    SELECT c.id_tabble_child AS idTagChild, p.id_tabble AS idTagParent
    FROM dbo.tabble_is_child_of_tag_for_user c JOIN dbo.tag p ON p.id = c.id_tag_parent WHERE c.id_user = @idUser;
END
GO

-- The items of the open tabbles of a file panel and what the panel shows with them. The items are
-- those in every tabble of @tags and in none of @tagsNeg (server tabbles), passing the filters:
-- @isUrlIsOpen only links, @isGen only generic items, @isNotUrl and @isNotGen none of those,
-- @isAFolderIsOpen only folders, @isNotAFolderIsOpen no folders, @extName only files of that
-- extension, @negExts none of those, @isTaggedIsOpen only tagged items, @isNotTaggedIsOpen only
-- untagged ones. They are taken among the items of the open folder (@ctsFromFolder) when
-- @folderShortcutIsOpenOnClient, else among those tagged with a tag the caller sees and the links
-- and generic items he owns. The panel reads every file as a file of its own machine, so files of
-- other machines than @machineName are left out. The tables, in the order the panel reads them:
-- the items; who tagged each with which tag; the tabbles the caller sees with their data (idTag,
-- the tabble's id, is what the other tables refer to); which tabble stands under which tag; the
-- comments of the items; whether each item's path, address or command line holds each of
-- @patterns, then each of @patternsNeg; the other server-side filters (none: every filter above
-- is applied here). The panel searches inside files itself (@searchInsideFiles). A path too long
-- for the database fails the call (error 8152) before this runs, so @error stays 0.
CREATE PROCEDURE dbo.computeSuggestedTabblesAndCtsOfOpenTabbles @uname nvarchar(max), @pwd nvarchar(max), @noAuth int OUTPUT,
    @tags dbo.ServerTabbleList READONLY, @tagsNeg dbo.ServerTabbleList READONLY, @ctsFromFolder dbo.CtList READONLY,
    @includeTagsOfSubordUsers bit, @searchInsideFiles bit, @isGen bit, @isNotUrl bit, @isNotGen bit, @extName nvarchar(max),
    @negExts dbo.StringList READONLY, @folderShortcutIsOpenOnClient bit, @isUrlIsOpen bit, @isTaggedIsOpen bit, @isAFolderIsOpen bit,
    @isNotAFolderIsOpen bit, @isNotTaggedIsOpen bit, @patterns dbo.StringList READONLY, @patternsNeg dbo.StringList READONLY,
    @machineName nvarchar(max), @error int OUTPUT, @errorPathTooLong nvarchar(max) OUTPUT
AS
BEGIN
    SET NOCOUNT ON;
    DECLARE @idUser int = dbo.userIdOfNameAndPwd(@uname, @pwd), @negCount int = (SELECT COUNT(*) FROM @tagsNeg);
    DECLARE @visible TABLE (idTabble int PRIMARY KEY, tagId int);
    DECLARE @items TABLE (id int PRIMARY KEY);
    SELECT @noAuth = CASE WHEN @idUser IS NULL THEN 1 ELSE 0 END, @error = 0, @errorPathTooLong = NULL;
    IF @idUser IS NULL RETURN;
    INSERT INTO @visible (idTabble, tagId) SELECT idTabble, tagId FROM dbo.tabblesVisibleToUser(@idUser, ISNULL(@includeTagsOfSubordUsers, 0));
    IF @folderShortcutIsOpenOnClient = 1
        INSERT INTO @items (id) SELECT DISTINCT idTaggable FROM dbo.taggableIdsOf(@ctsFromFolder) WHERE idTaggable IS NOT NULL;
    ELSE
        INSERT INTO @items (id)
        SELECT h.id_taggable FROM dbo.taggable_has_tag h JOIN @visible v ON v.tagId = h.id_tag
        UNION SELECT id_taggable FROM dbo.url WHERE id_user_owner = @idUser
        UNION SELECT id_taggable FROM dbo.generic WHERE id_user_owner = @idUser;
    DELETE i FROM @items i JOIN dbo.ctRow r ON r.idCt = i.id
    WHERE (r.fiPath IS NOT NULL AND r.fiMachineName <> @machineName)
       OR (@isUrlIsOpen = 1 AND r.uUrl IS NULL)
       OR (@isGen = 1 AND r.gCmdLine IS NULL)
       OR (@isNotUrl = 1 AND r.uUrl IS NOT NULL)
       OR (@isNotGen = 1 AND r.gCmdLine IS NOT NULL)
       OR (@isAFolderIsOpen = 1 AND ISNULL(r.fiIsDir, 0) = 0)
       OR (@isNotAFolderIsOpen = 1 AND r.fiIsDir = 1)
       OR (@extName IS NOT NULL AND (r.fiPath IS NULL OR r.fiIsDir = 1 OR RIGHT(r.fiPath, LEN(@extName) + 1) <> N'.' + @extName))
       OR (r.fiIsDir = 0 AND EXISTS (SELECT * FROM @negExts x WHERE RIGHT(r.fiPath, LEN(x.[string]) + 1) = N'.' + x.[string]))
       OR (@isTaggedIsOpen = 1 AND NOT EXISTS (SELECT * FROM dbo.taggable_has_tag h JOIN @visible v ON v.tagId = h.id_tag WHERE h.id_taggable = i.id))
       OR (@isNotTaggedIsOpen = 1 AND EXISTS (SELECT * FROM dbo.taggable_has_tag h JOIN @visible v ON v.tagId = h.id_tag WHERE h.id_taggable = i.id))
       OR EXISTS (SELECT * FROM dbo.serverTabblesWithoutCt(i.id, @idUser, @tags))
       OR (SELECT COUNT(*) FROM dbo.serverTabblesWithoutCt(i.id, @idUser, @tagsNeg)) < @negCount;
    SELECT r.* FROM dbo.ctRow r JOIN @items i ON i.id = r.idCt;
    SELECT v.idTabble AS idTag, h.id_taggable AS idCt, u.name AS userNameEmailWhoTagged, h.date_tagged AS whenTagged
    FROM dbo.taggable_has_tag h JOIN @items i ON i.id = h.id_taggable JOIN @visible v ON v.tagId = h.id_tag
    LEFT JOIN dbo.[user] u ON u.id = h.id_user_tagger;
    SELECT v.idTabble AS idTag, v.* FROM dbo.tabblesVisibleToUser(@idUser, ISNULL(@includeTagsOfSubordUsers, 0)) v;
    SELECT c.id_tabble_child AS idTagChild, p.id_tabble AS idTagParent
    FROM dbo.tabble_is_child_of_tag_for_user c JOIN dbo.tag p ON p.id = c.id_tag_parent WHERE c.id_user = @idUser;
    -- A comment comes with its first 200 characters.
    SELECT c.id AS idComment, c.id_taggable AS idTaggable, LEFT(c.commentText, 200) AS commentTextTrunc, c.dateCreated, c.dateModified,
        c.id_user_author AS idUserAuthor, u.name AS userName
    FROM dbo.comment c JOIN @items i ON i.id = c.id_taggable JOIN dbo.[user] u ON u.id = c.id_user_author;
    SELECT r.idCt, p.[string] AS pattern,
        CAST(CASE WHEN CHARINDEX(p.[string], COALESCE(r.fiPath, r.uUrl, r.gCmdLine) + N' ' + COALESCE(r.uDesc, r.gDesc, N'')) > 0 THEN 1 ELSE 0 END AS bit) AS matchesPatternServerSide
    FROM dbo.ctRow r JOIN @items i ON i.id = r.idCt CROSS JOIN @patterns p;
    SELECT r.idCt, p.[string] AS patternNeg,
        CAST(CASE WHEN CHARINDEX(p.[string], COALESCE(r.fiPath, r.uUrl, r.gCmdLine) + N' ' + COALESCE(r.uDesc, r.gDesc, N'')) > 0 THEN 1 ELSE 0 END AS bit) AS matchesPatternNegServerSide
    FROM dbo.ctRow r JOIN @items i ON i.id = r.idCt CROSS JOIN @patternsNeg p;
    SELECT CAST(NULL AS int) AS idCt, CAST(NULL AS int) AS idServerSideFilter, CAST(NULL AS bit) AS passed WHERE 1 = 0;
END
GO

-- The items shown in the menu of categories: the code names no caller and reads them as items;
-- taken as the items tagged with the caller's favourites tag. (@machineName is not needed.)
CREATE PROCEDURE dbo.getCategoriesForMenue @uname nvarchar(max), @pwd nvarchar(max), @machineName nvarchar(max), @noAuth int OUTPUT
AS
BEGIN
    SET NOCOUNT ON;
    DECLARE @idUser int = dbo.userIdOfNameAndPwd(@uname, @pwd);
    SET @noAuth = CASE WHEN @idUser IS NULL THEN 1 ELSE 0 END;
    IF @idUser IS NULL RETURN;
    SELECT r.* FROM dbo.ctRow r JOIN dbo.taggable_has_tag h ON h.id_taggable = r.idCt JOIN dbo.tag t ON t.id = h.id_tag
    WHERE t.is_favorites_for_user = @idUser;
END
GO

-- Puts the tabble @ak under the tag in the caller's tree. @error: 1 the tabble is not in the
-- database; 2 the tag is not; 3 the tabble is a tag shared with a group, of another owner, and
-- the caller may not move shared tags.
CREATE PROCEDURE dbo.addParentToAk @uname nvarchar(max), @pwd nvarchar(max), @noAuth int OUTPUT, @parentName nvarchar(max), @parentIdOwner int,
    @ak dbo.LogicalTabbleList READONLY, @error int OUTPUT
AS
BEGIN
    SET NOCOUNT ON;
    DECLARE @idUser int = dbo.userIdOfNameAndPwd(@uname, @pwd), @idChild int, @idParent int;
    SELECT @noAuth = CASE WHEN @idUser IS NULL THEN 1 ELSE 0 END, @error = 0;
    IF @idUser IS NULL RETURN;
    EXEC dbo.addMissingSpecialTabbles @ak;
    SELECT TOP 1 @idChild = idTabble FROM dbo.tabbleIdsOf(@ak);
    SELECT @idParent = id FROM dbo.tag WHERE name = @parentName AND id_user_owner = @parentIdOwner;
    IF @idChild IS NULL BEGIN SET @error = 1; RETURN; END
    IF @idParent IS NULL BEGIN SET @error = 2; RETURN; END
    IF EXISTS (SELECT * FROM dbo.tag t JOIN dbo.[user] u ON u.id = @idUser
               WHERE t.id_tabble = @idChild AND t.id_user_owner <> @idUser AND ISNULL(u.can_move_shared_tags, 0) = 0
                 AND EXISTS (SELECT * FROM dbo.tag_shared_with_group sh WHERE sh.id_tag = t.id))
    BEGIN SET @error = 3; RETURN; END
    IF NOT EXISTS (SELECT * FROM dbo.tabble_is_child_of_tag_for_user WHERE id_tabble_child = @idChild AND id_tag_parent = @idParent AND id_user = @idUser)
        INSERT INTO dbo.tabble_is_child_of_tag_for_user (id_tabble_child, id_tag_parent, id_user) VALUES (@idChild, @idParent, @idUser);
END
GO

-- Takes the tabble @ak from under the tags @parents in the caller's tree. @error 1: it is a tag
-- shared with a group, of another owner, and the caller may not move shared tags.
CREATE PROCEDURE dbo.removeParentsOfAk @uname nvarchar(max), @pwd nvarchar(max), @noAuth int OUTPUT, @parents dbo.LogicalTabbleList READONLY,
    @ak dbo.LogicalTabbleList READONLY, @error int OUTPUT
AS
BEGIN
    SET NOCOUNT ON;
    DECLARE @idUser int = dbo.userIdOfNameAndPwd(@uname, @pwd), @idChild int;
    SELECT @noAuth = CASE WHEN @idUser IS NULL THEN 1 ELSE 0 END, @error = 0;
    IF @idUser IS NULL RETURN;
    SELECT TOP 1 @idChild = idTabble FROM dbo.tabbleIdsOf(@ak);
    IF EXISTS (SELECT * FROM dbo.tag t JOIN dbo.[user] u ON u.id = @idUser
               WHERE t.id_tabble = @idChild AND t.id_user_owner <> @idUser AND ISNULL(u.can_move_shared_tags, 0) = 0
                 AND EXISTS (SELECT * FROM dbo.tag_shared_with_group sh WHERE sh.id_tag = t.id))
    BEGIN SET @error = 1; RETURN; END
    DELETE c FROM dbo.tabble_is_child_of_tag_for_user c
    JOIN dbo.tag p ON p.id = c.id_tag_parent JOIN dbo.tabbleIdsOf(@parents) ps ON ps.idTabble = p.id_tabble
    WHERE c.id_tabble_child = @idChild AND c.id_user = @idUser;
END
GO

-- Takes the tabble @child from under the tag in the caller's tree. @removed 0: refused, as the
-- tag is his workspace and it is the tabble's only parent (or the tabble is not under it);
-- @movedToDesktop 1: the tabble had no other parent and went to his workspace.
CREATE PROCEDURE dbo.removeTabbleFromParent @uname nvarchar(max), @pwd nvarchar(max), @noAuth int OUTPUT, @child dbo.LogicalTabbleList READONLY,
    @parentName nvarchar(max), @parentIdOwner int, @removed bit OUTPUT, @movedToDesktop bit OUTPUT
AS
BEGIN
    SET NOCOUNT ON;
    DECLARE @idUser int = dbo.userIdOfNameAndPwd(@uname, @pwd), @idChild int, @idParent int, @idWs int;
    SELECT @noAuth = CASE WHEN @idUser IS NULL THEN 1 ELSE 0 END, @removed = 0, @movedToDesktop = 0;
    IF @idUser IS NULL RETURN;
    SELECT TOP 1 @idChild = idTabble FROM dbo.tabbleIdsOf(@child);
    SELECT @idParent = id FROM dbo.tag WHERE name = @parentName AND id_user_owner = @parentIdOwner;
    SELECT @idWs = id FROM dbo.tag WHERE is_workspace_for_user = @idUser;
    IF NOT EXISTS (SELECT * FROM dbo.tabble_is_child_of_tag_for_user WHERE id_tabble_child = @idChild AND id_tag_parent = @idParent AND id_user = @idUser) RETURN;
    IF @idParent = @idWs AND NOT EXISTS (SELECT * FROM dbo.tabble_is_child_of_tag_for_user
                                         WHERE id_tabble_child = @idChild AND id_tag_parent <> @idParent AND id_user = @idUser) RETURN;
    BEGIN TRANSACTION;
    DELETE FROM dbo.tabble_is_child_of_tag_for_user WHERE id_tabble_child = @idChild AND id_tag_parent = @idParent AND id_user = @idUser;
    IF NOT EXISTS (SELECT * FROM dbo.tabble_is_child_of_tag_for_user WHERE id_tabble_child = @idChild AND id_user = @idUser)
    BEGIN
        INSERT INTO dbo.tabble_is_child_of_tag_for_user (id_tabble_child, id_tag_parent, id_user) VALUES (@idChild, @idWs, @idUser);
        SET @movedToDesktop = 1;
    END
    COMMIT TRANSACTION;
    SET @removed = 1;
END
GO

-- The tags the tabble @ak stands directly under in the caller's tree.
CREATE PROCEDURE dbo.getLogicalTabblesParentsOfLogicalTabble @uname nvarchar(max), @pwd nvarchar(max), @noAuth int OUTPUT, @ak dbo.LogicalTabbleList READONLY
AS
BEGIN
    SET NOCOUNT ON;
    DECLARE @idUser int = dbo.userIdOfNameAndPwd(@uname, @pwd);
    SET @noAuth = CASE WHEN @idUser IS NULL THEN 1 ELSE 0 END;
    IF @idUser IS NULL RETURN;
    SELECT v.* FROM dbo.tabbleRow v JOIN dbo.tag p ON p.id = v.tagId
    JOIN dbo.tabble_is_child_of_tag_for_user c ON c.id_tag_parent = p.id AND c.id_user = @idUser
    JOIN dbo.tabbleIdsOf(@ak) a ON a.idTabble = c.id_tabble_child;
END
GO

-- @isInDb: 1 when the tabble @ak is in the database.
CREATE PROCEDURE dbo.tabbleIsInDb @uname nvarchar(max), @pwd nvarchar(max), @noAuth int OUTPUT, @ak dbo.LogicalTabbleList READONLY, @isInDb bit OUTPUT
AS
BEGIN
    SET NOCOUNT ON;
    DECLARE @idUser int = dbo.userIdOfNameAndPwd(@uname, @pwd);
    SELECT @noAuth = CASE WHEN @idUser IS NULL THEN 1 ELSE 0 END, @isInDb = 0;
    IF @idUser IS NULL RETURN;
    IF EXISTS (SELECT * FROM dbo.tabbleIdsOf(@ak) WHERE idTabble IS NOT NULL) SET @isInDb = 1;
END
GO

-- Shares every tag of the caller (his workspace, favourites and computer tags aside) with the
-- groups as @groups says (see setSharingOfTags). @error 1: he may not share tags.
CREATE PROCEDURE dbo.shareAllYourTags @uname nvarchar(max), @pwd nvarchar(max), @noAuth int OUTPUT, @groups dbo.GroupAndSharingList READONLY, @error int OUTPUT
AS
BEGIN
    SET NOCOUNT ON;
    DECLARE @idUser int = dbo.userIdOfNameAndPwd(@uname, @pwd);
    DECLARE @tags dbo.IntList;
    SELECT @noAuth = CASE WHEN @idUser IS NULL THEN 1 ELSE 0 END, @error = 0;
    IF @idUser IS NULL RETURN;
    IF EXISTS (SELECT * FROM dbo.[user] WHERE id = @idUser AND can_share_tags = 0) BEGIN SET @error = 1; RETURN; END
    INSERT INTO @tags ([int]) SELECT id FROM dbo.tag
    WHERE id_user_owner = @idUser AND COALESCE(is_workspace_for_user, is_favorites_for_user, is_computer_for_user) IS NULL;
    EXEC dbo.setSharingOfTags @tags, @groups;
END
GO

-- Shares the tag with the groups as @groups says (see setSharingOfTags), and with
-- @alsoShareDescendentTagsOwnedByYou the caller's tags below it in his tree. @error: 1 he does
-- not own the tag (only the owner sets its groups); 2 he may not share tags.
CREATE PROCEDURE dbo.shareTabbleWithGroups @uname nvarchar(max), @pwd nvarchar(max), @noAuth int OUTPUT, @tagName nvarchar(max), @tagIdOwner int,
    @alsoShareDescendentTagsOwnedByYou bit, @groups dbo.GroupAndSharingList READONLY, @error int OUTPUT
AS
BEGIN
    SET NOCOUNT ON;
    DECLARE @idUser int = dbo.userIdOfNameAndPwd(@uname, @pwd), @idTag int;
    DECLARE @tags dbo.IntList;
    SELECT @noAuth = CASE WHEN @idUser IS NULL THEN 1 ELSE 0 END, @error = 0;
    IF @idUser IS NULL RETURN;
    SELECT @idTag = id FROM dbo.tag WHERE name = @tagName AND id_user_owner = @tagIdOwner AND id_user_owner = @idUser;
    IF @idTag IS NULL BEGIN SET @error = 1; RETURN; END
    IF EXISTS (SELECT * FROM dbo.[user] WHERE id = @idUser AND can_share_tags = 0) BEGIN SET @error = 2; RETURN; END
    INSERT INTO @tags ([int]) SELECT @idTag;
    IF @alsoShareDescendentTagsOwnedByYou = 1
        INSERT INTO @tags ([int]) SELECT d.id FROM dbo.tagAndDescendants(@idTag, @idUser) d JOIN dbo.tag t ON t.id = d.id
        WHERE d.id <> @idTag AND t.id_user_owner = @idUser;
    EXEC dbo.setSharingOfTags @tags, @groups;
END
GO

-- Notes that the caller opened the tabbles @aks now.
CREATE PROCEDURE dbo.updateOpenTimeOfTabble @uname nvarchar(max), @pwd nvarchar(max), @noAuth int OUTPUT, @aks dbo.LogicalTabbleList READONLY
AS
BEGIN
    SET NOCOUNT ON;
    DECLARE @idUser int = dbo.userIdOfNameAndPwd(@uname, @pwd);
    SET @noAuth = CASE WHEN @idUser IS NULL THEN 1 ELSE 0 END;
    IF @idUser IS NULL RETURN;
    EXEC dbo.addMissingSpecialTabbles @aks;
    MERGE dbo.tabble_last_opened_by_user AS o
    USING (SELECT DISTINCT idTabble FROM dbo.tabbleIdsOf(@aks) WHERE idTabble IS NOT NULL) AS a
    ON o.id_tabble = a.idTabble AND o.id_user = @idUser
    WHEN MATCHED THEN UPDATE SET date_opened = GETDATE()
    WHEN NOT MATCHED THEN INSERT (id_tabble, id_user, date_opened) VALUES (a.idTabble, @idUser, GETDATE());
END
GO

-- Notes that the caller opened the combination of the tabbles @aks now: its count grows by one
-- (a combination seen the first time is kept with a count of 1).
CREATE PROCEDURE dbo.update_usage_of_formula @uname nvarchar(max), @pwd nvarchar(max), @noAuth int OUTPUT, @aks dbo.LogicalTabbleList READONLY
AS
BEGIN
    SET NOCOUNT ON;
    DECLARE @idUser int = dbo.userIdOfNameAndPwd(@uname, @pwd), @idCombo int;
    DECLARE @ids TABLE (id int PRIMARY KEY);
    SET @noAuth = CASE WHEN @idUser IS NULL THEN 1 ELSE 0 END;
    IF @idUser IS NULL RETURN;
    EXEC dbo.addMissingSpecialTabbles @aks;
    INSERT INTO @ids (id) SELECT DISTINCT idTabble FROM dbo.tabbleIdsOf(@aks) WHERE idTabble IS NOT NULL;
    IF NOT EXISTS (SELECT * FROM @ids) RETURN;
    SELECT TOP 1 @idCombo = c.id FROM dbo.combo c
    WHERE c.id_user = @idUser
      AND NOT EXISTS (SELECT id FROM @ids EXCEPT SELECT id_tabble FROM dbo.combo_elem WHERE id_combo = c.id)
      AND NOT EXISTS (SELECT id_tabble FROM dbo.combo_elem WHERE id_combo = c.id EXCEPT SELECT id FROM @ids);
    IF @idCombo IS NOT NULL
        UPDATE dbo.combo SET times_used = times_used + 1, date_last_used = GETDATE() WHERE id = @idCombo;
    ELSE
    BEGIN
        BEGIN TRANSACTION;
        INSERT INTO dbo.combo (id_user, times_used, date_last_used) VALUES (@idUser, 1, GETDATE());
        SET @idCombo = SCOPE_IDENTITY();
        INSERT INTO dbo.combo_elem (id_combo, id_tabble) SELECT @idCombo, id FROM @ids;
        COMMIT TRANSACTION;
    END
END
GO

-- The tabbles @aks that the caller sees, with the data they are shown with.
CREATE PROCEDURE dbo.uiInitOrUpdateTabbleElementGetData @uname nvarchar(max), @pwd nvarchar(max), @noAuth int OUTPUT, @aks dbo.LogicalTabbleList READONLY,
    @includeTagsOfSubordUsers bit
AS
BEGIN
    SET NOCOUNT ON;
    DECLARE @idUser int = dbo.userIdOfNameAndPwd(@uname, @pwd);
    SET @noAuth = CASE WHEN @idUser IS NULL THEN 1 ELSE 0 END;
    IF @idUser IS NULL RETURN;
    SELECT v.* FROM dbo.tabblesVisibleToUser(@idUser, ISNULL(@includeTagsOfSubordUsers, 0)) v
    WHERE v.idTabble IN (SELECT idTabble FROM dbo.tabbleIdsOf(@aks));
END
GO

-- @isIn: 1 when the item @ct is in every server tabble of @aks (see serverTabblesWithoutCt).
CREATE PROCEDURE dbo.ctuIsInAksIndirectlyServer @uname nvarchar(max), @pwd nvarchar(max), @noAuth int OUTPUT, @aks dbo.ServerTabbleList READONLY,
    @ct dbo.CtList READONLY, @isIn bit OUTPUT
AS
BEGIN
    SET NOCOUNT ON;
    DECLARE @idUser int = dbo.userIdOfNameAndPwd(@uname, @pwd), @idCt int;
    SELECT @noAuth = CASE WHEN @idUser IS NULL THEN 1 ELSE 0 END, @isIn = 0;
    IF @idUser IS NULL RETURN;
    SELECT TOP 1 @idCt = idTaggable FROM dbo.taggableIdsOf(@ct);
    IF NOT EXISTS (SELECT * FROM dbo.serverTabblesWithoutCt(@idCt, @idUser, @aks)) SET @isIn = 1;
END
GO

-- ---- Tagging, files and links ----

-- The items tagged with a tag the user sees, written for the call @spid into spid_phCt.
CREATE PROCEDURE dbo.getAllCtsTaggedVisibleToUserAux @idUser int, @spid int
AS
BEGIN
    SET NOCOUNT ON;
    INSERT INTO dbo.spid_phCt (spid, idCt, fiDiskId, fiIsDir, fiPath, uDesc, uOwner, uUrl, gCmdLine, gDesc, gIcon, gOwner)
    SELECT @spid, r.idCt, r.fiMachineName, r.fiIsDir, r.fiPath, r.uDesc, r.uOwner, r.uUrl, r.gCmdLine, r.gDesc, r.gIcon, r.gOwner
    FROM dbo.ctRow r
    WHERE EXISTS (SELECT * FROM dbo.taggable_has_tag h JOIN dbo.tabblesVisibleToUser(@idUser, 0) v ON v.tagId = h.id_tag WHERE h.id_taggable = r.idCt);
END
GO

-- The items tagged with a tag the caller sees (fiDiskId: a file's machine name).
CREATE PROCEDURE dbo.getAllCtsTaggedVisibleToUser @uname nvarchar(max), @pwd nvarchar(max), @noAuth int OUTPUT
AS
BEGIN
    SET NOCOUNT ON;
    DECLARE @idUser int = dbo.userIdOfNameAndPwd(@uname, @pwd), @spid int = @@SPID;
    SET @noAuth = CASE WHEN @idUser IS NULL THEN 1 ELSE 0 END;
    IF @idUser IS NULL RETURN;
    EXEC dbo.getAllCtsTaggedVisibleToUserAux @idUser, @spid;
    SELECT spid, idCt, idLocal, fiDiskId, fiIsDir, fiPath, uDesc, uOwner, uUrl, gCmdLine, gDesc, gIcon, gOwner FROM dbo.spid_phCt WHERE spid = @spid;
    DELETE FROM dbo.spid_phCt WHERE spid = @spid;
END
GO

-- The items tagged with the tag (fiDiskId: a file's machine name).
CREATE PROCEDURE dbo.getCtsOfTag @tagName nvarchar(max), @idOwner int
AS
SELECT ta.id AS idTaggable, f.id AS idFile, f.path AS fiPath, f.isDir AS fiIsDir, f.machineName AS fiDiskId,
    u.id AS idUrl, u.url AS urlUrl, u.description AS urlDesc, u.id_user_owner AS urlIdOwner,
    g.id AS idGen, g.cmdLine AS genCmdLine, g.description AS genDesc, g.id_user_owner AS genIdOwner, g.description AS genDesc1, g.icon AS genIcon
FROM dbo.tag t JOIN dbo.taggable_has_tag h ON h.id_tag = t.id JOIN dbo.taggable ta ON ta.id = h.id_taggable
LEFT JOIN dbo.[file] f ON f.id_taggable = ta.id LEFT JOIN dbo.url u ON u.id_taggable = ta.id LEFT JOIN dbo.generic g ON g.id_taggable = ta.id
WHERE t.name = @tagName AND t.id_user_owner = @idOwner;
GO

-- The items tagged with the tag or a tag below it in the user's tree, written for the call
-- @spid into spid_id.
CREATE PROCEDURE dbo.getCtsOfTagIndirectly @idTag int, @idUser int, @spid int
AS
INSERT INTO dbo.spid_id (spid, id)
SELECT DISTINCT @spid, h.id_taggable FROM dbo.tagAndDescendants(@idTag, @idUser) d JOIN dbo.taggable_has_tag h ON h.id_tag = d.id;
GO

-- @hasTag: 1 when the file (@fiDiskId: its machine name) has the tag.
CREATE PROCEDURE dbo.logicalFileHasTag @fiPath nvarchar(max), @fiDiskId nvarchar(max), @fiIsDir bit, @idTag int, @hasTag bit OUTPUT
AS
SET @hasTag = CASE WHEN EXISTS (SELECT * FROM dbo.[file] f JOIN dbo.taggable_has_tag h ON h.id_taggable = f.id_taggable
                                WHERE f.path = @fiPath AND f.machineName = @fiDiskId AND f.isDir = @fiIsDir AND h.id_tag = @idTag) THEN 1 ELSE 0 END;
GO

-- @isInDb: 1 when the file (@fiDiskId: its machine name) is in the database.
CREATE PROCEDURE dbo.logicalFileIsInDb @fiPath nvarchar(max), @fiDiskId nvarchar(max), @fiIsDir bit, @isInDb bit OUTPUT
AS
SET @isInDb = CASE WHEN EXISTS (SELECT * FROM dbo.[file] WHERE path = @fiPath AND machineName = @fiDiskId AND isDir = @fiIsDir) THEN 1 ELSE 0 END;
GO

-- Moves the file or folder @pathOld to @pathNew in the database, with its tags and comments
-- (with @simulate, only tells). Where an item already stands at the new place, it takes them and
-- the old one goes. @moved 1: the item was in the database; @error 1: the new path is too long
-- for it. The one row is the item as it stands after the move (fiDiskId: its machine name).
CREATE PROCEDURE dbo.moveSingleCtWithTags @uname nvarchar(max), @pwd nvarchar(max), @noAuth int OUTPUT, @pathOld nvarchar(max), @pathNew nvarchar(max),
    @machineNameOld nvarchar(max), @machineNameNew nvarchar(max), @orgOld int, @orgNew int, @simulate bit, @moved bit OUTPUT, @error int OUTPUT
AS
BEGIN
    SET NOCOUNT ON;
    DECLARE @idUser int = dbo.userIdOfNameAndPwd(@uname, @pwd), @idOld int, @isDir bit, @idNew int;
    DECLARE @gone dbo.IntList;
    SELECT @noAuth = CASE WHEN @idUser IS NULL THEN 1 ELSE 0 END, @moved = 0, @error = 0;
    IF @idUser IS NULL RETURN;
    IF LEN(@pathNew) > 255 BEGIN SET @error = 1; RETURN; END
    SELECT TOP 1 @idOld = id_taggable, @isDir = isDir FROM dbo.[file] WHERE path = @pathOld AND machineName = @machineNameOld AND id_organization = @orgOld;
    IF @idOld IS NULL RETURN;
    SET @moved = 1;
    SELECT @idNew = id_taggable FROM dbo.[file] WHERE path = @pathNew AND machineName = @machineNameNew AND id_organization = @orgNew AND isDir = @isDir;
    IF @simulate = 0
    BEGIN
        BEGIN TRANSACTION;
        IF @idNew IS NULL
            UPDATE dbo.[file] SET path = @pathNew, machineName = @machineNameNew, id_organization = @orgNew WHERE id_taggable = @idOld;
        ELSE
        BEGIN
            INSERT INTO dbo.taggable_has_tag (id_taggable, id_tag, id_user_tagger, date_tagged)
            SELECT @idNew, h.id_tag, h.id_user_tagger, h.date_tagged FROM dbo.taggable_has_tag h
            WHERE h.id_taggable = @idOld AND NOT EXISTS (SELECT * FROM dbo.taggable_has_tag x WHERE x.id_taggable = @idNew AND x.id_tag = h.id_tag);
            UPDATE dbo.comment SET id_taggable = @idNew WHERE id_taggable = @idOld;
            INSERT INTO @gone ([int]) VALUES (@idOld);
            EXEC dbo.deleteTaggables @gone;
        END
        COMMIT TRANSACTION;
    END
    SELECT ISNULL(@idNew, @idOld) AS idTaggable, f.id AS idFile, @pathNew AS fiPath, f.isDir AS fiIsDir, @machineNameNew AS fiDiskId,
        CAST(NULL AS int) AS idUrl, CAST(NULL AS nvarchar(max)) AS uUrl, CAST(NULL AS nvarchar(200)) AS uDesc, CAST(NULL AS int) AS uOwner,
        CAST(NULL AS int) AS idGen, CAST(NULL AS nvarchar(250)) AS gCmdLine, CAST(NULL AS nvarchar(200)) AS gDesc, CAST(NULL AS int) AS gOwner,
        CAST(NULL AS nvarchar(200)) AS genDesc, CAST(NULL AS int) AS gIcon
    FROM dbo.[file] f WHERE f.id_taggable = CASE WHEN @simulate = 1 THEN @idOld ELSE ISNULL(@idNew, @idOld) END;
END
GO

-- Gives the owner's generic item @oldCmdLine the command line @newCmdLine.
CREATE PROCEDURE dbo.moveGeneric @oldCmdLine nvarchar(max), @newCmdLine nvarchar(max), @idOwner int
AS
UPDATE dbo.generic SET cmdLine = @newCmdLine WHERE cmdLine = @oldCmdLine AND id_user_owner = @idOwner;
GO

-- Gives the file the tags of its twins: the files at the same place below the other folders of
-- each sync group whose folder holds it. @error 1: the file is not in the database. The one
-- row is the file.
CREATE PROCEDURE dbo.resyncFile @uname nvarchar(max), @pwd nvarchar(max), @noAuth int OUTPUT, @path nvarchar(max), @idOrg int, @machineName nvarchar(max),
    @isDir bit, @error int OUTPUT
AS
BEGIN
    SET NOCOUNT ON;
    DECLARE @idUser int = dbo.userIdOfNameAndPwd(@uname, @pwd), @id int;
    SELECT @noAuth = CASE WHEN @idUser IS NULL THEN 1 ELSE 0 END, @error = 0;
    IF @idUser IS NULL RETURN;
    SELECT @id = id_taggable FROM dbo.[file] WHERE path = @path AND machineName = @machineName AND id_organization = @idOrg AND isDir = @isDir;
    IF @id IS NULL BEGIN SET @error = 1; RETURN; END
    INSERT INTO dbo.taggable_has_tag (id_taggable, id_tag, id_user_tagger)
    SELECT DISTINCT @id, h.id_tag, @idUser
    FROM dbo.synced_folder s1 JOIN dbo.synced_folder s2 ON s2.id_group = s1.id_group AND s2.id <> s1.id
    JOIN dbo.[file] f2 ON f2.machineName = s2.machineName AND f2.id_organization = @idOrg AND f2.isDir = @isDir
                       AND f2.path = s2.path + SUBSTRING(@path, LEN(s1.path) + 1, LEN(@path))
    JOIN dbo.taggable_has_tag h ON h.id_taggable = f2.id_taggable
    WHERE s1.machineName = @machineName AND dbo.isUnder(@path, s1.path) = 1
      AND NOT EXISTS (SELECT * FROM dbo.taggable_has_tag x WHERE x.id_taggable = @id AND x.id_tag = h.id_tag);
    SELECT r.idCt AS idTaggable, f.id AS idFile, r.fiPath, r.fiIsDir, r.fiMachineName, r.fiOrg,
        CAST(NULL AS int) AS idUrl, r.uUrl, r.uDesc, r.uOwner, CAST(NULL AS int) AS idGen, r.gCmdLine, r.gDesc, r.gOwner, r.gDesc AS genDesc, r.gIcon
    FROM dbo.ctRow r JOIN dbo.[file] f ON f.id_taggable = r.idCt WHERE r.idCt = @id;
END
GO

-- The files and folders of the caller's organisation on the machine that lie at or below the
-- folder @pathOld.
CREATE PROCEDURE dbo.getFilesToMove @uname nvarchar(max), @pwd nvarchar(max), @noAuth int OUTPUT, @pathOld nvarchar(max), @machineName nvarchar(max)
AS
BEGIN
    SET NOCOUNT ON;
    DECLARE @idUser int = dbo.userIdOfNameAndPwd(@uname, @pwd);
    SET @noAuth = CASE WHEN @idUser IS NULL THEN 1 ELSE 0 END;
    IF @idUser IS NULL RETURN;
    SELECT f.isDir, f.path, f.machineName FROM dbo.[file] f
    WHERE f.machineName = @machineName AND f.id_organization = (SELECT id_organization FROM dbo.[user] WHERE id = @idUser)
      AND (f.path = @pathOld OR dbo.isUnder(f.path, @pathOld) = 1);
END
GO

-- Every file and folder in the database.
CREATE PROCEDURE dbo.getFilesInDb
AS
SELECT path, machineName, isDir, id_organization FROM dbo.[file];
GO

-- For a supervisor: the files and folders of his organisation, then their tags. @error 1: the
-- caller is not a supervisor.
CREATE PROCEDURE dbo.getAllFilesInOrg @uname nvarchar(max), @pwd nvarchar(max), @noAuth int OUTPUT, @error int OUTPUT
AS
BEGIN
    SET NOCOUNT ON;
    DECLARE @idUser int = dbo.userIdOfNameAndPwd(@uname, @pwd), @idOrg int;
    SELECT @noAuth = CASE WHEN @idUser IS NULL THEN 1 ELSE 0 END, @error = 0;
    IF @idUser IS NULL RETURN;
    SELECT @idOrg = id_organization FROM dbo.[user] WHERE id = @idUser AND is_super_user = 1;
    IF @idOrg IS NULL BEGIN SET @error = 1; RETURN; END
    SELECT f.path AS fiPath, f.machineName AS fiMachineName, f.id_organization AS fiOrg, f.isDir AS fiIsDir, f.id AS idFile
    FROM dbo.[file] f WHERE f.id_organization = @idOrg;
    SELECT t.name AS tagName, t.id_user_owner AS tagIdOwner, f.id AS idFile
    FROM dbo.[file] f JOIN dbo.taggable_has_tag h ON h.id_taggable = f.id_taggable JOIN dbo.tag t ON t.id = h.id_tag
    WHERE f.id_organization = @idOrg;
END
GO

-- For a supervisor: takes out of the database the files and folders of his organisation on the
-- machine at or below @startPath (with @simulate, only lists them). The rows are those files.
CREATE PROCEDURE dbo.deleteAllFilesMatchingPathInOrg @machineName nvarchar(max), @startPath nvarchar(max), @simulate bit,
    @unameSuperv nvarchar(max), @pwdSuperv nvarchar(max), @noAuth int OUTPUT, @errorNotSupervisor int OUTPUT
AS
BEGIN
    SET NOCOUNT ON;
    DECLARE @idUser int = dbo.userIdOfNameAndPwd(@unameSuperv, @pwdSuperv), @idOrg int;
    DECLARE @ids dbo.IntList;
    SELECT @noAuth = CASE WHEN @idUser IS NULL THEN 1 ELSE 0 END, @errorNotSupervisor = 0;
    IF @idUser IS NULL RETURN;
    SELECT @idOrg = id_organization FROM dbo.[user] WHERE id = @idUser AND is_super_user = 1;
    IF @idOrg IS NULL BEGIN SET @errorNotSupervisor = 1; RETURN; END
    INSERT INTO @ids ([int]) SELECT id_taggable FROM dbo.[file]
    WHERE id_organization = @idOrg AND machineName = @machineName AND (path = @startPath OR dbo.isUnder(path, @startPath) = 1);
    SELECT f.id_taggable AS idTaggable, f.path AS fiPath FROM dbo.[file] f JOIN @ids i ON i.[int] = f.id_taggable;
    IF @simulate = 0 EXEC dbo.deleteTaggables @ids;
END
GO

-- For a supervisor: gives the files and folders of his organisation on the machine
-- @machineNameOld the machine name @machineNameNew (with @simulate, only lists them). A file that
-- the new machine already has in the database stays as it is. The rows are the files changed.
CREATE PROCEDURE dbo.replaceMachineNameOfAllFilesInOrg @machineNameOld nvarchar(max), @machineNameNew nvarchar(max), @simulate bit,
    @unameSuperv nvarchar(max), @pwdSuperv nvarchar(max), @noAuth int OUTPUT, @errorNotSupervisor int OUTPUT
AS
BEGIN
    SET NOCOUNT ON;
    DECLARE @idUser int = dbo.userIdOfNameAndPwd(@unameSuperv, @pwdSuperv), @idOrg int;
    DECLARE @ids TABLE (id int PRIMARY KEY);
    SELECT @noAuth = CASE WHEN @idUser IS NULL THEN 1 ELSE 0 END, @errorNotSupervisor = 0;
    IF @idUser IS NULL RETURN;
    SELECT @idOrg = id_organization FROM dbo.[user] WHERE id = @idUser AND is_super_user = 1;
    IF @idOrg IS NULL BEGIN SET @errorNotSupervisor = 1; RETURN; END
    INSERT INTO @ids (id) SELECT f.id FROM dbo.[file] f
    WHERE f.id_organization = @idOrg AND f.machineName = @machineNameOld
      AND NOT EXISTS (SELECT * FROM dbo.[file] n WHERE n.id_organization = @idOrg AND n.machineName = @machineNameNew AND n.path = f.path AND n.isDir = f.isDir);
    SELECT f.id_taggable AS idTaggable, f.path AS fiPath FROM dbo.[file] f JOIN @ids i ON i.id = f.id;
    IF @simulate = 0 UPDATE dbo.[file] SET machineName = @machineNameNew WHERE id IN (SELECT id FROM @ids);
END
GO

-- @exists: 1 when the caller has an extension tabble of @ext.
CREATE PROCEDURE dbo.fileExtensionExistsInDb @ext nvarchar(max), @exists bit OUTPUT, @uname nvarchar(max), @pwd nvarchar(max), @noAuth int OUTPUT
AS
BEGIN
    SET NOCOUNT ON;
    DECLARE @idUser int = dbo.userIdOfNameAndPwd(@uname, @pwd);
    SELECT @noAuth = CASE WHEN @idUser IS NULL THEN 1 ELSE 0 END, @exists = 0;
    IF @idUser IS NULL RETURN;
    IF EXISTS (SELECT * FROM dbo.fextension WHERE ext = @ext AND id_user_owner = @idUser) SET @exists = 1;
END
GO

-- The descriptions that links of that address have, whoever owns them.
CREATE PROCEDURE dbo.getEquivalentUrlDescription @url nvarchar(max), @uname nvarchar(max), @pwd nvarchar(max), @noAuth int OUTPUT
AS
BEGIN
    SET NOCOUNT ON;
    DECLARE @idUser int = dbo.userIdOfNameAndPwd(@uname, @pwd);
    SET @noAuth = CASE WHEN @idUser IS NULL THEN 1 ELSE 0 END;
    IF @idUser IS NULL RETURN;
    SELECT DISTINCT description FROM dbo.url WHERE url = @url AND description IS NOT NULL;
END
GO

-- Gives the caller's links of that address the description.
CREATE PROCEDURE dbo.setUrlDescription @url nvarchar(max), @desc nvarchar(max), @uname nvarchar(max), @pwd nvarchar(max), @noAuth int OUTPUT
AS
BEGIN
    SET NOCOUNT ON;
    DECLARE @idUser int = dbo.userIdOfNameAndPwd(@uname, @pwd);
    SET @noAuth = CASE WHEN @idUser IS NULL THEN 1 ELSE 0 END;
    IF @idUser IS NULL RETURN;
    UPDATE dbo.url SET description = @desc WHERE url = @url AND id_user_owner = @idUser;
END
GO

-- Gives the caller's generic items of that command line the description.
CREATE PROCEDURE dbo.setGenDescription @cmdLine nvarchar(max), @desc nvarchar(max), @uname nvarchar(max), @pwd nvarchar(max), @noAuth int OUTPUT
AS
BEGIN
    SET NOCOUNT ON;
    DECLARE @idUser int = dbo.userIdOfNameAndPwd(@uname, @pwd);
    SET @noAuth = CASE WHEN @idUser IS NULL THEN 1 ELSE 0 END;
    IF @idUser IS NULL RETURN;
    UPDATE dbo.generic SET description = @desc WHERE cmdLine = @cmdLine AND id_user_owner = @idUser;
END
GO

-- The links the user owns or that are tagged with a tag he sees, written for the call @spid
-- into spid_phCt.
CREATE PROCEDURE dbo.getUrlsOwnedByOrAccessibleToUserAux @idUser int, @spid int
AS
BEGIN
    SET NOCOUNT ON;
    INSERT INTO dbo.spid_phCt (spid, idCt, uUrl, uDesc, uOwner)
    SELECT @spid, r.idCt, r.uUrl, r.uDesc, r.uOwner FROM dbo.ctRow r
    WHERE r.uUrl IS NOT NULL
      AND (r.uOwner = @idUser OR EXISTS (SELECT * FROM dbo.taggable_has_tag h JOIN dbo.tabblesVisibleToUser(@idUser, 0) v ON v.tagId = h.id_tag
                                         WHERE h.id_taggable = r.idCt));
END
GO

-- The links the caller owns or that are tagged with a tag he sees.
CREATE PROCEDURE dbo.getUrlsOwnedByOrAccessibleToUser @uname nvarchar(max), @pwd nvarchar(max), @noAuth int OUTPUT
AS
BEGIN
    SET NOCOUNT ON;
    DECLARE @idUser int = dbo.userIdOfNameAndPwd(@uname, @pwd), @spid int = @@SPID;
    SET @noAuth = CASE WHEN @idUser IS NULL THEN 1 ELSE 0 END;
    IF @idUser IS NULL RETURN;
    EXEC dbo.getUrlsOwnedByOrAccessibleToUserAux @idUser, @spid;
    SELECT idCt, uUrl, uDesc, uOwner FROM dbo.spid_phCt WHERE spid = @spid;
    DELETE FROM dbo.spid_phCt WHERE spid = @spid;
END
GO

-- Takes the items @ct out of the database, with their tags and comments. The tables: the tags
-- they had, then the items.
CREATE PROCEDURE dbo.deleteCtsNoChildren @uname nvarchar(max), @pwd nvarchar(max), @noAuth int OUTPUT, @ct dbo.CtList READONLY
AS
BEGIN
    SET NOCOUNT ON;
    DECLARE @idUser int = dbo.userIdOfNameAndPwd(@uname, @pwd);
    DECLARE @ids dbo.IntList;
    SET @noAuth = CASE WHEN @idUser IS NULL THEN 1 ELSE 0 END;
    IF @idUser IS NULL RETURN;
    INSERT INTO @ids ([int]) SELECT DISTINCT idTaggable FROM dbo.taggableIdsOf(@ct) WHERE idTaggable IS NOT NULL;
    SELECT v.* FROM dbo.tabbleRow v WHERE v.tagId IN (SELECT h.id_tag FROM dbo.taggable_has_tag h JOIN @ids i ON i.[int] = h.id_taggable);
    SELECT r.* FROM dbo.ctRow r JOIN @ids i ON i.[int] = r.idCt;
    EXEC dbo.deleteTaggables @ids;
END
GO

-- deleteCtsNoChildren, with the files and folders below the folders of @ct.
CREATE PROCEDURE dbo.deleteCtsAndChildren @uname nvarchar(max), @pwd nvarchar(max), @noAuth int OUTPUT, @ct dbo.CtList READONLY
AS
BEGIN
    SET NOCOUNT ON;
    DECLARE @idUser int = dbo.userIdOfNameAndPwd(@uname, @pwd);
    DECLARE @ids dbo.IntList;
    SET @noAuth = CASE WHEN @idUser IS NULL THEN 1 ELSE 0 END;
    IF @idUser IS NULL RETURN;
    INSERT INTO @ids ([int])
    SELECT idTaggable FROM dbo.taggableIdsOf(@ct) WHERE idTaggable IS NOT NULL
    UNION SELECT f.id_taggable FROM dbo.[file] f JOIN @ct c ON c.fiIsDir = 1 AND f.machineName = c.fiMachineName AND f.id_organization = c.fiOrg
    WHERE dbo.isUnder(f.path, c.fiPath) = 1;
    SELECT v.* FROM dbo.tabbleRow v WHERE v.tagId IN (SELECT h.id_tag FROM dbo.taggable_has_tag h JOIN @ids i ON i.[int] = h.id_taggable);
    SELECT r.* FROM dbo.ctRow r JOIN @ids i ON i.[int] = r.idCt;
    EXEC dbo.deleteTaggables @ids;
END
GO

-- Whether each file of @files has a tag that the caller sees (isTagged 0 or 1).
CREATE PROCEDURE dbo.filesAreTaggedForUser @uname nvarchar(max), @pwd nvarchar(max), @noAuth int OUTPUT, @files dbo.LogicalFileList READONLY
AS
BEGIN
    SET NOCOUNT ON;
    DECLARE @idUser int = dbo.userIdOfNameAndPwd(@uname, @pwd);
    SET @noAuth = CASE WHEN @idUser IS NULL THEN 1 ELSE 0 END;
    IF @idUser IS NULL RETURN;
    SELECT x.fiPath, x.fiMachineName, x.fiOrg, x.fiIsDir,
        CASE WHEN EXISTS (SELECT * FROM dbo.[file] f JOIN dbo.taggable_has_tag h ON h.id_taggable = f.id_taggable
                          JOIN dbo.tabblesVisibleToUser(@idUser, 0) v ON v.tagId = h.id_tag
                          WHERE f.path = x.fiPath AND f.machineName = x.fiMachineName AND f.isDir = x.fiIsDir AND f.id_organization = x.fiOrg)
             THEN 1 ELSE 0 END AS isTagged
    FROM @files x;
END
GO

-- For each file of @files, the overlay values of the shell: correctValue 1 when it has a tag
-- that the caller sees, and for each confidentiality level N from 0 to 3 correctValueHandlerN 1
-- when N is the highest level of those tags (one overlay a file).
CREATE PROCEDURE dbo.filesAreTaggedForUserConfidentialAllTogether @uname nvarchar(max), @pwd nvarchar(max), @noAuth int OUTPUT,
    @files dbo.LogicalFileList READONLY
AS
BEGIN
    SET NOCOUNT ON;
    DECLARE @idUser int = dbo.userIdOfNameAndPwd(@uname, @pwd);
    SET @noAuth = CASE WHEN @idUser IS NULL THEN 1 ELSE 0 END;
    IF @idUser IS NULL RETURN;
    SELECT x.fiPath, x.fiMachineName, x.fiOrg, x.fiIsDir,
        CASE WHEN l.tagged = 1 THEN 1 ELSE 0 END AS correctValue,
        CASE WHEN l.tagged = 1 AND l.maxLevel = 0 THEN 1 ELSE 0 END AS correctValueHandler0,
        CASE WHEN l.tagged = 1 AND l.maxLevel = 1 THEN 1 ELSE 0 END AS correctValueHandler1,
        CASE WHEN l.tagged = 1 AND l.maxLevel = 2 THEN 1 ELSE 0 END AS correctValueHandler2,
        CASE WHEN l.tagged = 1 AND l.maxLevel = 3 THEN 1 ELSE 0 END AS correctValueHandler3
    FROM @files x
    OUTER APPLY (SELECT 1 AS tagged, MAX(v.confidLevel) AS maxLevel
                 FROM dbo.[file] f JOIN dbo.taggable_has_tag h ON h.id_taggable = f.id_taggable
                 JOIN dbo.tabblesVisibleToUser(@idUser, 0) v ON v.tagId = h.id_tag
                 WHERE f.path = x.fiPath AND f.machineName = x.fiMachineName AND f.isDir = x.fiIsDir AND f.id_organization = x.fiOrg
                 HAVING COUNT(*) > 0) l;
END
GO

-- What the item @ct has, as its tabbles show it: the tags it has that the caller sees with their
-- data (idTag, the tabble's id, is what the second table refers to), who tagged it with each and
-- when, and its comments (each with its first 200 characters). (@machineName is not needed.)
CREATE PROCEDURE dbo.getTagsOfCtsWithDataMerged @ct dbo.CtList READONLY, @uname nvarchar(max), @pwd nvarchar(max), @noAuth int OUTPUT,
    @includeTagsOfSubordUsers bit, @machineName nvarchar(max)
AS
BEGIN
    SET NOCOUNT ON;
    DECLARE @idUser int = dbo.userIdOfNameAndPwd(@uname, @pwd);
    DECLARE @ids TABLE (id int PRIMARY KEY);
    DECLARE @visible TABLE (idTabble int PRIMARY KEY, tagId int);
    SET @noAuth = CASE WHEN @idUser IS NULL THEN 1 ELSE 0 END;
    IF @idUser IS NULL RETURN;
    INSERT INTO @ids (id) SELECT DISTINCT idTaggable FROM dbo.taggableIdsOf(@ct) WHERE idTaggable IS NOT NULL;
    INSERT INTO @visible (idTabble, tagId) SELECT idTabble, tagId FROM dbo.tabblesVisibleToUser(@idUser, ISNULL(@includeTagsOfSubordUsers, 0));
    SELECT v.idTabble AS idTag, v.* FROM dbo.tabblesVisibleToUser(@idUser, ISNULL(@includeTagsOfSubordUsers, 0)) v
    WHERE v.tagId IN (SELECT h.id_tag FROM dbo.taggable_has_tag h JOIN @ids i ON i.id = h.id_taggable);
    SELECT v.idTabble AS idTag, h.id_taggable AS idCt, u.name AS userNameEmailWhoTagged, h.date_tagged AS whenTagged
    FROM dbo.taggable_has_tag h JOIN @ids i ON i.id = h.id_taggable JOIN @visible v ON v.tagId = h.id_tag
    LEFT JOIN dbo.[user] u ON u.id = h.id_user_tagger;
    SELECT c.id AS idComment, c.id_taggable AS idTaggable, LEFT(c.commentText, 200) AS commentTextTrunc, c.dateCreated, c.dateModified,
        c.id_user_author AS idUserAuthor, u.name AS userName
    FROM dbo.comment c JOIN @ids i ON i.id = c.id_taggable JOIN dbo.[user] u ON u.id = c.id_user_author
    ORDER BY c.dateCreated;
END
GO

-- The tags that the items @cts have and the caller sees, each once. (@machineName is not needed.)
CREATE PROCEDURE dbo.getTagsOfCtsMerged @uname nvarchar(max), @pwd nvarchar(max), @noAuth int OUTPUT, @cts dbo.CtList READONLY,
    @includeTagsOfSubordUsers bit, @machineName nvarchar(max)
AS
BEGIN
    SET NOCOUNT ON;
    DECLARE @idUser int = dbo.userIdOfNameAndPwd(@uname, @pwd);
    SET @noAuth = CASE WHEN @idUser IS NULL THEN 1 ELSE 0 END;
    IF @idUser IS NULL RETURN;
    SELECT v.* FROM dbo.tabblesVisibleToUser(@idUser, ISNULL(@includeTagsOfSubordUsers, 0)) v
    WHERE v.tagId IN (SELECT h.id_tag FROM dbo.taggable_has_tag h JOIN dbo.taggableIdsOf(@cts) i ON i.idTaggable = h.id_taggable);
END
GO

-- Gives the items @cts the tags @tags (none to their descendants), putting into the database the
-- items it lacks and the caller's own tags it lacks (with his generic colour, under his
-- workspace). A tag he may not give (see tagsWritableByUser; a missing tag of another user, or a
-- missing tag of his when he may not make tags) refuses the whole call, named in
-- @tagWithNoPermission (which stays NULL otherwise), or with @skipTagsForWhichYouDontHavePermission
-- is left out. @error: 1 he may not tag; 2 a file lies where his organisation forbids tagging;
-- 3 (a path too long) is not given: such a path fails the call (error 8152) before this runs.
-- The tables: the items whose tags grew, then the tags given that already stood in the database.
-- (@machineName is not needed.)
CREATE PROCEDURE dbo.tagCtsWithoutDescendants @uname nvarchar(max), @pwd nvarchar(max), @noAuth int OUTPUT, @cts dbo.CtList READONLY,
    @tags dbo.LogicalTabbleList READONLY, @skipTagsForWhichYouDontHavePermission bit, @machineName nvarchar(max), @error int OUTPUT,
    @errorInfo1 nvarchar(max) OUTPUT, @tagWithNoPermission nvarchar(max) OUTPUT
AS
BEGIN
    SET NOCOUNT ON;
    DECLARE @idUser int = dbo.userIdOfNameAndPwd(@uname, @pwd), @canCreate bit, @name nvarchar(max), @idTag int;
    DECLARE @t TABLE (tagName nvarchar(150), tagIdOwner int, idTag int, existed bit, allowed bit);
    DECLARE @grown TABLE (id int PRIMARY KEY);
    SELECT @noAuth = CASE WHEN @idUser IS NULL THEN 1 ELSE 0 END, @error = 0, @errorInfo1 = NULL, @tagWithNoPermission = NULL;
    IF @idUser IS NULL RETURN;
    IF EXISTS (SELECT * FROM dbo.[user] WHERE id = @idUser AND can_tag_files = 0) BEGIN SET @error = 1; RETURN; END
    IF EXISTS (SELECT * FROM @cts c JOIN dbo.location_where_tagging_is_forbidden l ON l.id_organization = c.fiOrg
               WHERE LEFT(c.fiPath, LEN(l.prefixToPrevent)) = l.prefixToPrevent)
    BEGIN SET @error = 2; RETURN; END
    SELECT @canCreate = can_create_tags FROM dbo.[user] WHERE id = @idUser;
    INSERT INTO @t (tagName, tagIdOwner, idTag, existed, allowed)
    SELECT DISTINCT a.tagName, a.tagIdOwner, t.id, CASE WHEN t.id IS NULL THEN 0 ELSE 1 END,
        CASE WHEN t.id IS NULL THEN CASE WHEN a.tagIdOwner = @idUser AND @canCreate = 1 THEN 1 ELSE 0 END
             WHEN t.id IN (SELECT id FROM dbo.tagsWritableByUser(@idUser)) THEN 1 ELSE 0 END
    FROM @tags a LEFT JOIN dbo.tag t ON t.name = a.tagName AND t.id_user_owner = a.tagIdOwner
    WHERE a.tagName IS NOT NULL;
    IF ISNULL(@skipTagsForWhichYouDontHavePermission, 0) = 0
    BEGIN
        SELECT TOP 1 @tagWithNoPermission = tagName FROM @t WHERE allowed = 0;
        IF @tagWithNoPermission IS NOT NULL RETURN;
    END
    DELETE FROM @t WHERE allowed = 0;
    BEGIN TRANSACTION;
    WHILE EXISTS (SELECT * FROM @t WHERE idTag IS NULL)
    BEGIN
        SELECT TOP 1 @name = tagName FROM @t WHERE idTag IS NULL;
        EXEC dbo.createTagOfUser @idUser, @name, NULL, 0, 1, @idTag OUTPUT;
        UPDATE @t SET idTag = @idTag WHERE tagName = @name AND idTag IS NULL;
    END
    EXEC dbo.addMissingCts @cts;
    INSERT INTO @grown (id)
    SELECT DISTINCT i.idTaggable FROM dbo.taggableIdsOf(@cts) i CROSS JOIN @t t
    WHERE i.idTaggable IS NOT NULL AND NOT EXISTS (SELECT * FROM dbo.taggable_has_tag h WHERE h.id_taggable = i.idTaggable AND h.id_tag = t.idTag);
    INSERT INTO dbo.taggable_has_tag (id_taggable, id_tag, id_user_tagger, date_tagged)
    SELECT DISTINCT i.idTaggable, t.idTag, @idUser, GETDATE() FROM dbo.taggableIdsOf(@cts) i CROSS JOIN @t t
    WHERE i.idTaggable IS NOT NULL AND NOT EXISTS (SELECT * FROM dbo.taggable_has_tag h WHERE h.id_taggable = i.idTaggable AND h.id_tag = t.idTag);
    COMMIT TRANSACTION;
    SELECT r.* FROM dbo.ctRow r JOIN @grown g ON g.id = r.idCt;
    SELECT v.* FROM dbo.tabbleRow v WHERE v.tagId IN (SELECT idTag FROM @t WHERE existed = 1);
END
GO

-- Takes the tags @tags off the items @cts (none off their descendants). @error 1: the caller may
-- not untag; @tagWithNoPermission: a tag he may not take away (see tagsWritableByUser), NULL when
-- there is none. The table: the items whose tags decreased.
CREATE PROCEDURE dbo.untagCtsWithoutDescendants @tags dbo.LogicalTabbleList READONLY, @cts dbo.CtList READONLY, @uname nvarchar(max), @pwd nvarchar(max),
    @noAuth int OUTPUT, @error int OUTPUT, @tagWithNoPermission nvarchar(max) OUTPUT
AS
BEGIN
    SET NOCOUNT ON;
    DECLARE @idUser int = dbo.userIdOfNameAndPwd(@uname, @pwd);
    DECLARE @gone TABLE (id_taggable int, id_tag int);
    SELECT @noAuth = CASE WHEN @idUser IS NULL THEN 1 ELSE 0 END, @error = 0, @tagWithNoPermission = NULL;
    IF @idUser IS NULL RETURN;
    IF EXISTS (SELECT * FROM dbo.[user] WHERE id = @idUser AND can_untag_files = 0) BEGIN SET @error = 1; RETURN; END
    SELECT TOP 1 @tagWithNoPermission = t.name FROM @tags a JOIN dbo.tag t ON t.name = a.tagName AND t.id_user_owner = a.tagIdOwner
    WHERE t.id NOT IN (SELECT id FROM dbo.tagsWritableByUser(@idUser));
    IF @tagWithNoPermission IS NOT NULL RETURN;
    DELETE h OUTPUT deleted.id_taggable, deleted.id_tag INTO @gone
    FROM dbo.taggable_has_tag h
    JOIN dbo.taggableIdsOf(@cts) i ON i.idTaggable = h.id_taggable
    JOIN dbo.tag t ON t.id = h.id_tag JOIN @tags a ON a.tagName = t.name AND a.tagIdOwner = t.id_user_owner;
    SELECT r.* FROM dbo.ctRow r WHERE r.idCt IN (SELECT id_taggable FROM @gone);
END
GO

-- Makes the tags of the caller's mail (generic item @cmdLine, described by @desc, put into the
-- database when it is not there) exactly @tags: his tags of the list that do not exist are made
-- with their colour (taken from his palette, or added to it); a tag of the list that he may not
-- give, or that does not exist and is not his, is left out. @error 1: he may not tag.
CREATE PROCEDURE dbo.tagEmailExactlyWithTheseTags @uname nvarchar(max), @pwd nvarchar(max), @noAuth int OUTPUT, @cmdLine nvarchar(max),
    @desc nvarchar(max), @tags dbo.TagWithColorList READONLY, @error int OUTPUT
AS
BEGIN
    SET NOCOUNT ON;
    DECLARE @idUser int = dbo.userIdOfNameAndPwd(@uname, @pwd), @idItem int, @name nvarchar(150), @r tinyint, @g tinyint, @b tinyint,
        @idColor int, @idTag int;
    DECLARE @item dbo.CtList;
    DECLARE @t TABLE (tagName nvarchar(150), r tinyint, g tinyint, b tinyint, idTag int);
    SELECT @noAuth = CASE WHEN @idUser IS NULL THEN 1 ELSE 0 END, @error = 0;
    IF @idUser IS NULL RETURN;
    IF EXISTS (SELECT * FROM dbo.[user] WHERE id = @idUser AND can_tag_files = 0) BEGIN SET @error = 1; RETURN; END
    INSERT INTO @t (tagName, r, g, b, idTag)
    SELECT a.tagName, a.r, a.g, a.b, t.id FROM @tags a LEFT JOIN dbo.tag t ON t.name = a.tagName AND t.id_user_owner = a.tagIdOwner
    WHERE (t.id IS NULL AND a.tagIdOwner = @idUser) OR t.id IN (SELECT id FROM dbo.tagsWritableByUser(@idUser));
    BEGIN TRANSACTION;
    WHILE EXISTS (SELECT * FROM @t WHERE idTag IS NULL)
    BEGIN
        SELECT TOP 1 @name = tagName, @r = r, @g = g, @b = b FROM @t WHERE idTag IS NULL;
        SET @idColor = NULL;
        SELECT TOP 1 @idColor = c.id FROM dbo.color c JOIN dbo.color_is_in_palette_of_user p ON p.id_color = c.id AND p.id_user = @idUser
        WHERE c.r = @r AND c.g = @g AND c.b = @b;
        IF @idColor IS NULL AND @r IS NOT NULL AND @g IS NOT NULL AND @b IS NOT NULL
        BEGIN
            INSERT INTO dbo.color (r, g, b) VALUES (@r, @g, @b);
            SET @idColor = SCOPE_IDENTITY();
            INSERT INTO dbo.color_is_in_palette_of_user (id_user, id_color) VALUES (@idUser, @idColor);
        END
        EXEC dbo.createTagOfUser @idUser, @name, @idColor, 0, 1, @idTag OUTPUT;
        UPDATE @t SET idTag = @idTag WHERE tagName = @name AND idTag IS NULL;
    END
    INSERT INTO @item (fiPath, gCmdLine, gOwner, idLocal, gDesc) VALUES (NULL, @cmdLine, @idUser, 0, @desc);
    EXEC dbo.addMissingCts @item;
    SELECT @idItem = id_taggable FROM dbo.generic WHERE cmdLine = @cmdLine AND id_user_owner = @idUser;
    UPDATE dbo.generic SET description = @desc WHERE id_taggable = @idItem;
    DELETE FROM dbo.taggable_has_tag WHERE id_taggable = @idItem AND id_tag NOT IN (SELECT idTag FROM @t);
    INSERT INTO dbo.taggable_has_tag (id_taggable, id_tag, id_user_tagger, date_tagged)
    SELECT DISTINCT @idItem, t.idTag, @idUser, GETDATE() FROM @t t
    WHERE NOT EXISTS (SELECT * FROM dbo.taggable_has_tag h WHERE h.id_taggable = @idItem AND h.id_tag = t.idTag);
    COMMIT TRANSACTION;
END
GO

-- ---- Comments ----

-- Adds the caller's comment to the item (a file by @fi*, a link by @u*, a generic item by @g*),
-- putting the item into the database when it is not there. @error 1: no item is named. The one
-- row tells whether the caller is a supervisor. (@machineName, where it was written, is not kept.)
CREATE PROCEDURE dbo.addCommentToTaggable @comment nvarchar(max), @machineName nvarchar(max), @fiMachineName nvarchar(max), @fiPath nvarchar(max),
    @fiIsDir bit, @fiOrg int, @uUrl nvarchar(max), @uDesc nvarchar(max), @uIdOwner int, @gDesc nvarchar(max), @gCmdLine nvarchar(max),
    @gIdOwner int, @uname nvarchar(max), @pwd nvarchar(max), @noAuth int OUTPUT, @error int OUTPUT
AS
BEGIN
    SET NOCOUNT ON;
    DECLARE @idUser int = dbo.userIdOfNameAndPwd(@uname, @pwd), @id int;
    DECLARE @ct dbo.CtList;
    SELECT @noAuth = CASE WHEN @idUser IS NULL THEN 1 ELSE 0 END, @error = 0;
    IF @idUser IS NULL RETURN;
    INSERT INTO @ct (fiPath, fiMachineName, fiIsDir, fiOrg, uUrl, uOwner, gCmdLine, gOwner, idLocal, uUrlDesc, gDesc)
    VALUES (@fiPath, @fiMachineName, @fiIsDir, @fiOrg, @uUrl, @uIdOwner, @gCmdLine, @gIdOwner, 0, @uDesc, @gDesc);
    BEGIN TRANSACTION;
    EXEC dbo.addMissingCts @ct;
    SELECT @id = idTaggable FROM dbo.taggableIdsOf(@ct);
    IF @id IS NOT NULL
        INSERT INTO dbo.comment (id_taggable, id_user_author, commentText, dateCreated, dateModified) VALUES (@id, @idUser, @comment, GETDATE(), GETDATE());
    COMMIT TRANSACTION;
    IF @id IS NULL SET @error = 1;
    SELECT is_super_user FROM dbo.[user] WHERE id = @idUser;
END
GO

-- The comments of the item, the oldest first. canEditOrDelete: 1 on the caller's own comments.
CREATE PROCEDURE dbo.getCommentsOfTaggable @fiMachineName nvarchar(max), @fiPath nvarchar(max), @fiIsDir bit, @fiOrg int, @uUrl nvarchar(max),
    @uDesc nvarchar(max), @uIdOwner int, @gDesc nvarchar(max), @gCmdLine nvarchar(max), @gIdOwner int, @uname nvarchar(max), @pwd nvarchar(max),
    @noAuth int OUTPUT
AS
BEGIN
    SET NOCOUNT ON;
    DECLARE @idUser int = dbo.userIdOfNameAndPwd(@uname, @pwd);
    DECLARE @ct dbo.CtList;
    SET @noAuth = CASE WHEN @idUser IS NULL THEN 1 ELSE 0 END;
    IF @idUser IS NULL RETURN;
    INSERT INTO @ct (fiPath, fiMachineName, fiIsDir, fiOrg, uUrl, uOwner, gCmdLine, gOwner, idLocal)
    VALUES (@fiPath, @fiMachineName, @fiIsDir, @fiOrg, @uUrl, @uIdOwner, @gCmdLine, @gIdOwner, 0);
    SELECT u.name AS userName, c.commentText, c.dateCreated, c.dateModified, c.id_taggable AS idTaggable, c.id AS idComment,
        c.id_user_author AS idUserAuthor, CASE WHEN c.id_user_author = @idUser THEN 1 ELSE 0 END AS canEditOrDelete
    FROM dbo.comment c JOIN dbo.taggableIdsOf(@ct) i ON i.idTaggable = c.id_taggable JOIN dbo.[user] u ON u.id = c.id_user_author
    ORDER BY c.dateCreated;
END
GO

-- Gives the item's comment of that text and creation date the text @newComment. @error: 1 there
-- is no such comment; 2 it is not the caller's.
CREATE PROCEDURE dbo.editComment @comment nvarchar(max), @commentCreationDate datetime, @newComment nvarchar(max), @fiMachineName nvarchar(max),
    @fiPath nvarchar(max), @fiIsDir bit, @fiOrg int, @uUrl nvarchar(max), @uDesc nvarchar(max), @uIdOwner int, @gDesc nvarchar(max),
    @gCmdLine nvarchar(max), @gIdOwner int, @uname nvarchar(max), @pwd nvarchar(max), @noAuth int OUTPUT, @error int OUTPUT
AS
BEGIN
    SET NOCOUNT ON;
    DECLARE @idUser int = dbo.userIdOfNameAndPwd(@uname, @pwd), @idComment int, @idAuthor int;
    DECLARE @ct dbo.CtList;
    SELECT @noAuth = CASE WHEN @idUser IS NULL THEN 1 ELSE 0 END, @error = 0;
    IF @idUser IS NULL RETURN;
    INSERT INTO @ct (fiPath, fiMachineName, fiIsDir, fiOrg, uUrl, uOwner, gCmdLine, gOwner, idLocal)
    VALUES (@fiPath, @fiMachineName, @fiIsDir, @fiOrg, @uUrl, @uIdOwner, @gCmdLine, @gIdOwner, 0);
    SELECT TOP 1 @idComment = c.id, @idAuthor = c.id_user_author FROM dbo.comment c JOIN dbo.taggableIdsOf(@ct) i ON i.idTaggable = c.id_taggable
    WHERE c.commentText = @comment AND c.dateCreated = @commentCreationDate;
    IF @idComment IS NULL BEGIN SET @error = 1; RETURN; END
    IF @idAuthor <> @idUser BEGIN SET @error = 2; RETURN; END
    UPDATE dbo.comment SET commentText = @newComment, dateModified = GETDATE() WHERE id = @idComment;
END
GO

-- Deletes the item's comment of that text and creation date. @error: 1 there is no such
-- comment; 2 it is not the caller's.
CREATE PROCEDURE dbo.deleteComment @comment nvarchar(max), @commentCreationDate datetime, @fiMachineName nvarchar(max), @fiPath nvarchar(max),
    @fiIsDir bit, @fiOrg int, @uUrl nvarchar(max), @uDesc nvarchar(max), @uIdOwner int, @gDesc nvarchar(max), @gCmdLine nvarchar(max),
    @gIdOwner int, @uname nvarchar(max), @pwd nvarchar(max), @noAuth int OUTPUT, @error int OUTPUT
AS
BEGIN
    SET NOCOUNT ON;
    DECLARE @idUser int = dbo.userIdOfNameAndPwd(@uname, @pwd), @idComment int, @idAuthor int;
    DECLARE @ct dbo.CtList;
    SELECT @noAuth = CASE WHEN @idUser IS NULL THEN 1 ELSE 0 END, @error = 0;
    IF @idUser IS NULL RETURN;
    INSERT INTO @ct (fiPath, fiMachineName, fiIsDir, fiOrg, uUrl, uOwner, gCmdLine, gOwner, idLocal)
    VALUES (@fiPath, @fiMachineName, @fiIsDir, @fiOrg, @uUrl, @uIdOwner, @gCmdLine, @gIdOwner, 0);
    SELECT TOP 1 @idComment = c.id, @idAuthor = c.id_user_author FROM dbo.comment c JOIN dbo.taggableIdsOf(@ct) i ON i.idTaggable = c.id_taggable
    WHERE c.commentText = @comment AND c.dateCreated = @commentCreationDate;
    IF @idComment IS NULL BEGIN SET @error = 1; RETURN; END
    IF @idAuthor <> @idUser BEGIN SET @error = 2; RETURN; END
    DELETE FROM dbo.comment WHERE id = @idComment;
END
GO

-- ================================================================================================
-- Colours, rules, sync groups, watched folders, disks and shortcuts, export and upkeep
-- ================================================================================================


-- ---------------------------------------------------------------------------------------------
-- Colours
-- ---------------------------------------------------------------------------------------------

-- Whether some tag or file extension has the colour.
CREATE PROCEDURE dbo.colorIsUsed @idCol int, @IsUsed bit OUTPUT
AS
SET @IsUsed = CASE WHEN EXISTS (SELECT * FROM dbo.tag WHERE id_color = @idCol)
                     OR EXISTS (SELECT * FROM dbo.fextension WHERE id_color = @idCol) THEN 1 ELSE 0 END;
GO

-- Adds a new colour to the palette of @unameTarget: the caller himself, or a user of his
-- organisation when he is a supervisor. @error 1 when there is no such user or it is not allowed.
CREATE PROCEDURE dbo.createColor @r tinyint, @g tinyint, @b tinyint, @name nvarchar(max), @idColor int OUTPUT,
    @unameYou nvarchar(max), @pwdYou nvarchar(max), @unameTarget nvarchar(max), @noAuth int OUTPUT, @error int OUTPUT
AS
BEGIN
    SET NOCOUNT ON;
    DECLARE @idYou int = dbo.userIdOfNameAndPwd(@unameYou, @pwdYou), @idTarget int;
    SELECT @noAuth = CASE WHEN @idYou IS NULL THEN 1 ELSE 0 END, @error = 0, @idColor = 0;
    IF @idYou IS NULL RETURN;
    SELECT @idTarget = t.id FROM dbo.[user] t JOIN dbo.[user] y ON y.id = @idYou
    WHERE t.name = @unameTarget AND (t.id = @idYou OR (y.is_super_user = 1 AND t.id_organization = y.id_organization));
    IF @idTarget IS NULL BEGIN SET @error = 1; RETURN; END
    BEGIN TRANSACTION;
    INSERT INTO dbo.color (r, g, b, name) VALUES (@r, @g, @b, @name);
    SET @idColor = SCOPE_IDENTITY();
    INSERT INTO dbo.color_is_in_palette_of_user (id_user, id_color) VALUES (@idTarget, @idColor);
    COMMIT TRANSACTION;
END
GO

-- The colour of the caller's palette with the same red, green and blue (the oldest one; the name
-- is not compared), or else a new colour added to his palette.
CREATE PROCEDURE dbo.createColorOrSelectEquivalentColor @r tinyint, @g tinyint, @b tinyint, @name nvarchar(max), @idColor int OUTPUT,
    @uname nvarchar(max), @pwd nvarchar(max), @noAuth int OUTPUT
AS
BEGIN
    SET NOCOUNT ON;
    DECLARE @idUser int = dbo.userIdOfNameAndPwd(@uname, @pwd);
    SELECT @noAuth = CASE WHEN @idUser IS NULL THEN 1 ELSE 0 END, @idColor = 0;
    IF @idUser IS NULL RETURN;
    SELECT TOP 1 @idColor = c.id FROM dbo.color c JOIN dbo.color_is_in_palette_of_user p ON p.id_color = c.id
    WHERE p.id_user = @idUser AND c.r = @r AND c.g = @g AND c.b = @b ORDER BY c.id;
    IF @idColor <> 0 RETURN;
    BEGIN TRANSACTION;
    INSERT INTO dbo.color (r, g, b, name) VALUES (@r, @g, @b, @name);
    SET @idColor = SCOPE_IDENTITY();
    INSERT INTO dbo.color_is_in_palette_of_user (id_user, id_color) VALUES (@idUser, @idColor);
    COMMIT TRANSACTION;
END
GO

-- Takes a colour of the caller's palette away: the tags and extensions that had it get his
-- generic colour. A colour not in his palette, or that is some user's generic or computer colour,
-- is left as it is.
CREATE PROCEDURE dbo.deleteColorAndReplaceWithGenericColor @idCol int, @uname nvarchar(max), @pwd nvarchar(max), @noAuth int OUTPUT
AS
BEGIN
    SET NOCOUNT ON;
    DECLARE @idUser int = dbo.userIdOfNameAndPwd(@uname, @pwd), @idGeneric int;
    SET @noAuth = CASE WHEN @idUser IS NULL THEN 1 ELSE 0 END;
    IF @idUser IS NULL RETURN;
    IF NOT EXISTS (SELECT * FROM dbo.color_is_in_palette_of_user WHERE id_user = @idUser AND id_color = @idCol)
       OR EXISTS (SELECT * FROM dbo.[user] WHERE id_color_generic = @idCol OR id_color_computer = @idCol) RETURN;
    SELECT @idGeneric = id_color_generic FROM dbo.[user] WHERE id = @idUser;
    BEGIN TRANSACTION;
    UPDATE dbo.tag SET id_color = @idGeneric WHERE id_color = @idCol;
    UPDATE dbo.fextension SET id_color = @idGeneric WHERE id_color = @idCol;
    UPDATE dbo.[user] SET id_last_color_used = NULL WHERE id_last_color_used = @idCol;
    DELETE FROM dbo.color_is_in_palette_of_user WHERE id_color = @idCol;
    DELETE FROM dbo.color WHERE id = @idCol;
    COMMIT TRANSACTION;
END
GO

CREATE PROCEDURE dbo.getColorData @idColor int
AS
SELECT id, r, g, b, name FROM dbo.color WHERE id = @idColor;
GO

-- Changes a colour of the caller's palette (other colours are left as they are).
CREATE PROCEDURE dbo.setColorData @idColor int, @r tinyint, @g tinyint, @b tinyint, @name nvarchar(max),
    @uname nvarchar(max), @pwd nvarchar(max), @noAuth int OUTPUT
AS
BEGIN
    SET NOCOUNT ON;
    DECLARE @idUser int = dbo.userIdOfNameAndPwd(@uname, @pwd);
    SET @noAuth = CASE WHEN @idUser IS NULL THEN 1 ELSE 0 END;
    IF @idUser IS NULL RETURN;
    UPDATE c SET r = @r, g = @g, b = @b, name = @name
    FROM dbo.color c JOIN dbo.color_is_in_palette_of_user p ON p.id_color = c.id
    WHERE c.id = @idColor AND p.id_user = @idUser;
END
GO

-- The colour of the extension tabble of that owner; all NULL when there is none.
CREATE PROCEDURE dbo.getColorOfExt @ext nvarchar(max), @idOwner int, @r tinyint OUTPUT, @g tinyint OUTPUT, @b tinyint OUTPUT,
    @colorName nvarchar(max) OUTPUT, @idColor int OUTPUT
AS
BEGIN
    SET NOCOUNT ON;
    SELECT @r = NULL, @g = NULL, @b = NULL, @colorName = NULL, @idColor = NULL;
    SELECT @r = c.r, @g = c.g, @b = c.b, @colorName = c.name, @idColor = c.id
    FROM dbo.fextension e JOIN dbo.color c ON c.id = e.id_color
    WHERE e.ext = @ext AND e.id_user_owner = @idOwner;
END
GO

-- Gives the caller's extension tabble the colour. @oldColor: the colour it had, NULL when he has
-- no tabble of that extension.
CREATE PROCEDURE dbo.setColorOfExt @ext nvarchar(max), @idColor int, @oldColor int OUTPUT, @uname nvarchar(max), @pwd nvarchar(max), @noAuth int OUTPUT
AS
BEGIN
    SET NOCOUNT ON;
    DECLARE @idUser int = dbo.userIdOfNameAndPwd(@uname, @pwd);
    SELECT @noAuth = CASE WHEN @idUser IS NULL THEN 1 ELSE 0 END, @oldColor = NULL;
    IF @idUser IS NULL RETURN;
    UPDATE dbo.fextension SET @oldColor = id_color, id_color = @idColor WHERE ext = @ext AND id_user_owner = @idUser;
END
GO

-- The colour and the level of confidentiality of the tag of that owner; all NULL when there is none.
CREATE PROCEDURE dbo.getColorOfTag @name nvarchar(max), @idOwner int, @r tinyint OUTPUT, @g tinyint OUTPUT, @b tinyint OUTPUT,
    @colorName nvarchar(max) OUTPUT, @idColor int OUTPUT, @confidLevel int OUTPUT
AS
BEGIN
    SET NOCOUNT ON;
    SELECT @r = NULL, @g = NULL, @b = NULL, @colorName = NULL, @idColor = NULL, @confidLevel = NULL;
    SELECT @r = c.r, @g = c.g, @b = c.b, @colorName = c.name, @idColor = c.id, @confidLevel = t.confid_level
    FROM dbo.tag t JOIN dbo.color c ON c.id = t.id_color
    WHERE t.name = @name AND t.id_user_owner = @idOwner;
END
GO

-- Gives the caller's tag of that name the colour. @oldColor: the colour it had, NULL when he has
-- no such tag.
CREATE PROCEDURE dbo.setColorOfTag @name nvarchar(max), @idColor int, @oldColor int OUTPUT, @uname nvarchar(max), @pwd nvarchar(max), @noAuth int OUTPUT
AS
BEGIN
    SET NOCOUNT ON;
    DECLARE @idUser int = dbo.userIdOfNameAndPwd(@uname, @pwd);
    SELECT @noAuth = CASE WHEN @idUser IS NULL THEN 1 ELSE 0 END, @oldColor = NULL;
    IF @idUser IS NULL RETURN;
    UPDATE dbo.tag SET @oldColor = id_color, id_color = @idColor WHERE name = @name AND id_user_owner = @idUser;
END
GO

-- The colours of the user's palette: his special colours first, by rank (generic, computer), then
-- the others in the order they were made.
CREATE PROCEDURE dbo.getColorsInPaletteOfUserSorted @idUser int
AS
SELECT c.id, c.r, c.g, c.b, c.name, p.id_user, p.id_color, p.specialRank
FROM dbo.color_is_in_palette_of_user p JOIN dbo.color c ON c.id = p.id_color
WHERE p.id_user = @idUser
ORDER BY CASE WHEN p.specialRank = 0 THEN 1 ELSE 0 END, p.specialRank, c.id;
GO

-- The colour that the caller gave the last tabble he made (dbo.[user].id_last_color_used), NULL
-- when none is stored.
CREATE PROCEDURE dbo.getLastColorUsedForNewTabble @idLastColor int OUTPUT, @uname nvarchar(max), @pwd nvarchar(max), @noAuth int OUTPUT
AS
BEGIN
    SET NOCOUNT ON;
    DECLARE @idUser int = dbo.userIdOfNameAndPwd(@uname, @pwd);
    SELECT @noAuth = CASE WHEN @idUser IS NULL THEN 1 ELSE 0 END, @idLastColor = NULL;
    IF @idUser IS NULL RETURN;
    SELECT @idLastColor = id_last_color_used FROM dbo.[user] WHERE id = @idUser;
END
GO

-- The caller's cache of thumbnails: whether it is on, and its folder.
CREATE PROCEDURE dbo.saveThumbSettings @uname nvarchar(max), @pwd nvarchar(max), @noAuth int OUTPUT, @thumbPath nvarchar(255), @thumbEnabled bit
AS
BEGIN
    SET NOCOUNT ON;
    DECLARE @idUser int = dbo.userIdOfNameAndPwd(@uname, @pwd);
    SET @noAuth = CASE WHEN @idUser IS NULL THEN 1 ELSE 0 END;
    IF @idUser IS NULL RETURN;
    UPDATE dbo.[user] SET thumbnailCacheActive = @thumbEnabled, thumbnailCacheFolder = @thumbPath WHERE id = @idUser;
END
GO

-- ---------------------------------------------------------------------------------------------
-- Rules. The program names a rule by what it holds (it keeps no id): the tables of parsOfRule
-- (sqlServerInterop's Atrule4, AtrulePath, AtrulePattern and AtruleTag shapes, id_atrule 0).
-- The rules of the folders of sync groups belong to their groups and are not the user's rules.
-- ---------------------------------------------------------------------------------------------

-- The ids of the user's rules that hold just what the tables describe.
CREATE FUNCTION dbo.atrulesMatching (@idUser int, @Atrule dbo.Atrule4List READONLY, @Paths dbo.AtrulePathList READONLY,
    @Patterns dbo.AtrulePatternList READONLY, @Tags dbo.AtruleTagList READONLY)
RETURNS TABLE
AS
RETURN
SELECT a.id FROM dbo.atrule a
WHERE a.id_user_owner = @idUser AND a.id NOT IN (SELECT idRule FROM dbo.synced_folder)
  AND EXISTS (SELECT a.regexp, a.pattern_end, a.show_popup, a.pattern_match_whole_word, a.pattern_search_in_file_path,
                  a.pattern_search_in_file_name, a.pattern_search_in_file_content, a.pattern_neg_match_whole_word,
                  a.pattern_neg_search_in_file_path, a.pattern_neg_search_in_file_name, a.pattern_neg_search_in_file_content,
                  a.name, a.regexp_in_content, a.startMonth, a.startDay, a.startYear, a.endMonth, a.endDay, a.endYear
              INTERSECT
              SELECT r.regexp, r.pattern_end, r.show_popup, r.pattern_match_whole_word, r.pattern_search_in_file_path,
                  r.pattern_search_in_file_name, r.pattern_search_in_file_content, r.pattern_neg_match_whole_word,
                  r.pattern_neg_search_in_file_path, r.pattern_neg_search_in_file_name, r.pattern_neg_search_in_file_content,
                  r.name, r.regexp_in_content, r.startMonth, r.startDay, r.startYear, r.endMonth, r.endDay, r.endYear
              FROM @Atrule r)
  AND NOT EXISTS (SELECT diskId, path, match_subfolders FROM dbo.atrule_path WHERE idAtrule = a.id
                  EXCEPT SELECT diskId, path, match_subfolders FROM @Paths)
  AND NOT EXISTS (SELECT diskId, path, match_subfolders FROM @Paths
                  EXCEPT SELECT diskId, path, match_subfolders FROM dbo.atrule_path WHERE idAtrule = a.id)
  AND NOT EXISTS (SELECT neg, pattern FROM dbo.atrule_pattern WHERE id_atrule = a.id
                  EXCEPT SELECT neg, pattern FROM @Patterns)
  AND NOT EXISTS (SELECT neg, pattern FROM @Patterns
                  EXCEPT SELECT neg, pattern FROM dbo.atrule_pattern WHERE id_atrule = a.id)
  AND NOT EXISTS (SELECT t.name, t.id_user_owner FROM dbo.atrule_tag rt JOIN dbo.tag t ON t.id = rt.id_tag WHERE rt.id_atrule = a.id
                  EXCEPT SELECT tagName, tagIdOwner FROM @Tags)
  AND NOT EXISTS (SELECT tagName, tagIdOwner FROM @Tags
                  EXCEPT SELECT t.name, t.id_user_owner FROM dbo.atrule_tag rt JOIN dbo.tag t ON t.id = rt.id_tag WHERE rt.id_atrule = a.id);
GO

-- Deletes the rules, with their folders, patterns and tags (the caller holds the transaction).
CREATE PROCEDURE dbo.deleteAtrules @ids dbo.IntList READONLY
AS
BEGIN
    SET NOCOUNT ON;
    DELETE FROM dbo.atrule_path WHERE idAtrule IN (SELECT [int] FROM @ids);
    DELETE FROM dbo.atrule_pattern WHERE id_atrule IN (SELECT [int] FROM @ids);
    DELETE FROM dbo.atrule_tag WHERE id_atrule IN (SELECT [int] FROM @ids);
    DELETE FROM dbo.atrule WHERE id IN (SELECT [int] FROM @ids);
END
GO

-- Adds the rule that the tables describe, owned by the caller (the owner column the program sends
-- is his id); with @replace 1 the rule that the @del tables describe goes in its place. @error:
-- 1 a tag of the rule no longer exists; 2 the rule to replace no longer exists.
CREATE PROCEDURE dbo.addRule @uname nvarchar(max), @pwd nvarchar(max), @noAuth int OUTPUT,
    @Atrule dbo.Atrule4List READONLY, @Paths dbo.AtrulePathList READONLY, @Patterns dbo.AtrulePatternList READONLY, @Tags dbo.AtruleTagList READONLY,
    @delAtrule dbo.Atrule4List READONLY, @delPaths dbo.AtrulePathList READONLY, @delPatterns dbo.AtrulePatternList READONLY,
    @delTags dbo.AtruleTagList READONLY, @replace bit, @error int OUTPUT
AS
BEGIN
    SET NOCOUNT ON;
    DECLARE @idUser int = dbo.userIdOfNameAndPwd(@uname, @pwd), @idRule int;
    DECLARE @old dbo.IntList;
    SELECT @noAuth = CASE WHEN @idUser IS NULL THEN 1 ELSE 0 END, @error = 0;
    IF @idUser IS NULL RETURN;
    IF EXISTS (SELECT * FROM @Tags n LEFT JOIN dbo.tag t ON t.name = n.tagName AND t.id_user_owner = n.tagIdOwner WHERE t.id IS NULL)
    BEGIN SET @error = 1; RETURN; END
    IF @replace = 1
    BEGIN
        INSERT INTO @old ([int]) SELECT id FROM dbo.atrulesMatching(@idUser, @delAtrule, @delPaths, @delPatterns, @delTags);
        IF NOT EXISTS (SELECT * FROM @old) BEGIN SET @error = 2; RETURN; END
    END
    BEGIN TRANSACTION;
    EXEC dbo.deleteAtrules @old;
    INSERT INTO dbo.atrule (regexp, pattern_end, show_popup, id_user_owner, pattern_match_whole_word, pattern_search_in_file_path,
        pattern_search_in_file_name, pattern_search_in_file_content, pattern_neg_match_whole_word, pattern_neg_search_in_file_path,
        pattern_neg_search_in_file_name, pattern_neg_search_in_file_content, name, regexp_in_content,
        startMonth, startDay, startYear, endMonth, endDay, endYear)
    SELECT TOP 1 regexp, pattern_end, show_popup, @idUser, pattern_match_whole_word, pattern_search_in_file_path,
        pattern_search_in_file_name, pattern_search_in_file_content, pattern_neg_match_whole_word, pattern_neg_search_in_file_path,
        pattern_neg_search_in_file_name, pattern_neg_search_in_file_content, name, regexp_in_content,
        startMonth, startDay, startYear, endMonth, endDay, endYear
    FROM @Atrule;
    SET @idRule = SCOPE_IDENTITY();
    INSERT INTO dbo.atrule_path (idAtrule, diskId, path, match_subfolders) SELECT @idRule, diskId, path, match_subfolders FROM @Paths;
    INSERT INTO dbo.atrule_pattern (id_atrule, neg, pattern) SELECT @idRule, neg, pattern FROM @Patterns;
    INSERT INTO dbo.atrule_tag (id_atrule, id_tag)
    SELECT DISTINCT @idRule, t.id FROM @Tags n JOIN dbo.tag t ON t.name = n.tagName AND t.id_user_owner = n.tagIdOwner;
    COMMIT TRANSACTION;
END
GO

-- Deletes the caller's rules that hold just what the tables describe.
CREATE PROCEDURE dbo.deleteLogicalRule @uname nvarchar(max), @pwd nvarchar(max), @noAuth int OUTPUT,
    @Atrule dbo.Atrule4List READONLY, @Paths dbo.AtrulePathList READONLY, @Patterns dbo.AtrulePatternList READONLY, @Tags dbo.AtruleTagList READONLY
AS
BEGIN
    SET NOCOUNT ON;
    DECLARE @idUser int = dbo.userIdOfNameAndPwd(@uname, @pwd);
    DECLARE @ids dbo.IntList;
    SET @noAuth = CASE WHEN @idUser IS NULL THEN 1 ELSE 0 END;
    IF @idUser IS NULL RETURN;
    INSERT INTO @ids ([int]) SELECT id FROM dbo.atrulesMatching(@idUser, @Atrule, @Paths, @Patterns, @Tags);
    BEGIN TRANSACTION;
    EXEC dbo.deleteAtrules @ids;
    COMMIT TRANSACTION;
END
GO

-- The columns of a rule that the older result classes read: "whole path" is the search in the
-- file's path.
CREATE PROCEDURE dbo.getRuleOfId @idAtRule int
AS
SELECT id, regexp, pattern_end, show_popup, id_user_owner, pattern_match_whole_word,
    pattern_search_in_file_path AS pattern_match_whole_path, pattern_neg_match_whole_word,
    pattern_neg_search_in_file_path AS pattern_neg_whole_path
FROM dbo.atrule WHERE id = @idAtRule;
GO

-- The caller's rules in the five tables that the program reads (sqlServerInterop's
-- DataTablesLogicalRulesAsync): the rules (all the columns of atrule, and those of the older
-- result class: the "whole path" columns as in getRuleOfId, and id1, the owner's id), their
-- folders, their patterns, their tags, and the colours of those tags.
CREATE PROCEDURE dbo.getRulesOfUser @uname nvarchar(max), @pwd nvarchar(max), @noAuth int OUTPUT
AS
BEGIN
    SET NOCOUNT ON;
    DECLARE @idUser int = dbo.userIdOfNameAndPwd(@uname, @pwd);
    DECLARE @ids TABLE (id int PRIMARY KEY);
    SET @noAuth = CASE WHEN @idUser IS NULL THEN 1 ELSE 0 END;
    IF @idUser IS NULL RETURN;
    INSERT INTO @ids SELECT id FROM dbo.atrule WHERE id_user_owner = @idUser AND id NOT IN (SELECT idRule FROM dbo.synced_folder);
    SELECT a.*, a.pattern_search_in_file_path AS pattern_match_whole_path, a.pattern_neg_search_in_file_path AS pattern_neg_whole_path,
        a.id_user_owner AS id1
    FROM dbo.atrule a JOIN @ids i ON i.id = a.id ORDER BY a.id;
    SELECT p.idAtrule AS id_atrule, p.diskId, p.path, p.match_subfolders FROM dbo.atrule_path p JOIN @ids i ON i.id = p.idAtrule;
    SELECT p.id_atrule, p.neg, p.pattern FROM dbo.atrule_pattern p JOIN @ids i ON i.id = p.id_atrule;
    SELECT rt.id_atrule, t.name AS tagName, t.id_user_owner AS tagIdOwner
    FROM dbo.atrule_tag rt JOIN @ids i ON i.id = rt.id_atrule JOIN dbo.tag t ON t.id = rt.id_tag;
    SELECT DISTINCT t.name AS tagName, t.id_user_owner AS tagIdOwner, c.r, c.g, c.b, c.name AS colorName
    FROM dbo.atrule_tag rt JOIN @ids i ON i.id = rt.id_atrule JOIN dbo.tag t ON t.id = rt.id_tag JOIN dbo.color c ON c.id = t.id_color;
END
GO

-- The beginnings of the paths where the caller's organisation does not tag.
CREATE PROCEDURE dbo.getLocationsWhereTaggingIsForbidden @uname nvarchar(max), @pwd nvarchar(max), @noAuth int OUTPUT
AS
BEGIN
    SET NOCOUNT ON;
    DECLARE @idUser int = dbo.userIdOfNameAndPwd(@uname, @pwd);
    SET @noAuth = CASE WHEN @idUser IS NULL THEN 1 ELSE 0 END;
    IF @idUser IS NULL RETURN;
    SELECT l.prefixToPrevent FROM dbo.location_where_tagging_is_forbidden l JOIN dbo.[user] u ON u.id_organization = l.id_organization
    WHERE u.id = @idUser;
END
GO

-- ---------------------------------------------------------------------------------------------
-- Sync groups: folders of several machines that hold the same files (the group's shared folder,
-- uncPath, as each machine has it), kept tagged alike. Each folder has a rule on it (the folder
-- and its subfolders, no tags of its own, named after the group); resyncGroupNow gives each file
-- of a folder the tags of its twins, the files at the same place in the other folders.
-- ---------------------------------------------------------------------------------------------

-- The id of the sync group of that name in the user's organisation, NULL when there is none.
CREATE FUNCTION dbo.syncGroupOfName (@idUser int, @groupName nvarchar(max))
RETURNS int
AS
BEGIN
    RETURN (SELECT g.id FROM dbo.sync_folder_group g JOIN dbo.[user] u ON u.id_organization = g.idOrg
            WHERE u.id = @idUser AND g.name = @groupName);
END
GO

-- @error 1: the name is empty or too long, or the organisation has a sync group of that name.
CREATE PROCEDURE dbo.addSyncGroup @groupName nvarchar(max), @uncPath nvarchar(max), @uname nvarchar(max), @pwd nvarchar(max),
    @noAuth int OUTPUT, @error int OUTPUT
AS
BEGIN
    SET NOCOUNT ON;
    DECLARE @idUser int = dbo.userIdOfNameAndPwd(@uname, @pwd);
    SELECT @noAuth = CASE WHEN @idUser IS NULL THEN 1 ELSE 0 END, @error = 0;
    IF @idUser IS NULL RETURN;
    IF ISNULL(@groupName, N'') = N'' OR LEN(@groupName) > 150 OR dbo.syncGroupOfName(@idUser, @groupName) IS NOT NULL
    BEGIN SET @error = 1; RETURN; END
    INSERT INTO dbo.sync_folder_group (name, idOrg, uncPath)
    SELECT @groupName, id_organization, @uncPath FROM dbo.[user] WHERE id = @idUser;
END
GO

-- Deletes the group with its folders and their rules. @error 1: there is no such group.
CREATE PROCEDURE dbo.deleteSyncGroup @uname nvarchar(max), @pwd nvarchar(max), @noAuth int OUTPUT, @groupName nvarchar(max), @error int OUTPUT
AS
BEGIN
    SET NOCOUNT ON;
    DECLARE @idUser int = dbo.userIdOfNameAndPwd(@uname, @pwd), @idGroup int;
    DECLARE @rules dbo.IntList;
    SELECT @noAuth = CASE WHEN @idUser IS NULL THEN 1 ELSE 0 END, @error = 0;
    IF @idUser IS NULL RETURN;
    SET @idGroup = dbo.syncGroupOfName(@idUser, @groupName);
    IF @idGroup IS NULL BEGIN SET @error = 1; RETURN; END
    INSERT INTO @rules ([int]) SELECT idRule FROM dbo.synced_folder WHERE id_group = @idGroup;
    BEGIN TRANSACTION;
    DELETE FROM dbo.synced_folder WHERE id_group = @idGroup;
    EXEC dbo.deleteAtrules @rules;
    DELETE FROM dbo.sync_folder_group WHERE id = @idGroup;
    COMMIT TRANSACTION;
END
GO

-- Puts the folder of that machine in the group, with its rule owned by the caller. @error: 1 there
-- is no such group; 2 the folder is in a sync group already.
CREATE PROCEDURE dbo.AddFolderToSyncGroup @path nvarchar(max), @machineName nvarchar(max), @groupName nvarchar(max),
    @uname nvarchar(max), @pwd nvarchar(max), @noAuth int OUTPUT, @error int OUTPUT
AS
BEGIN
    SET NOCOUNT ON;
    DECLARE @idUser int = dbo.userIdOfNameAndPwd(@uname, @pwd), @idGroup int, @idRule int;
    SELECT @noAuth = CASE WHEN @idUser IS NULL THEN 1 ELSE 0 END, @error = 0;
    IF @idUser IS NULL RETURN;
    SET @idGroup = dbo.syncGroupOfName(@idUser, @groupName);
    IF @idGroup IS NULL BEGIN SET @error = 1; RETURN; END
    IF EXISTS (SELECT * FROM dbo.synced_folder s JOIN dbo.sync_folder_group g ON g.id = s.id_group
               WHERE s.path = @path AND s.machineName = @machineName AND g.idOrg = (SELECT idOrg FROM dbo.sync_folder_group WHERE id = @idGroup))
    BEGIN SET @error = 2; RETURN; END
    BEGIN TRANSACTION;
    INSERT INTO dbo.atrule (show_popup, id_user_owner, pattern_match_whole_word, pattern_search_in_file_path, pattern_search_in_file_name,
        pattern_search_in_file_content, pattern_neg_match_whole_word, pattern_neg_search_in_file_path, pattern_neg_search_in_file_name,
        pattern_neg_search_in_file_content, name)
    VALUES (0, @idUser, 0, 0, 0, 0, 0, 0, 0, 0, @groupName);
    SET @idRule = SCOPE_IDENTITY();
    INSERT INTO dbo.atrule_path (idAtrule, diskId, path, match_subfolders) VALUES (@idRule, @machineName, @path, 1);
    INSERT INTO dbo.synced_folder (id_group, idRule, path, machineName) VALUES (@idGroup, @idRule, @path, @machineName);
    COMMIT TRANSACTION;
END
GO

-- Takes the folder of that machine out of its sync group, with its rule. @error: 1 the caller may
-- not (the folder's rule is not his and he is not a supervisor: "administrator of the group");
-- 2 the folder is in no sync group of his organisation.
CREATE PROCEDURE dbo.removeFolderFromSyncGroup @path nvarchar(max), @machineName nvarchar(max), @uname nvarchar(max), @pwd nvarchar(max),
    @noAuth int OUTPUT, @error int OUTPUT
AS
BEGIN
    SET NOCOUNT ON;
    DECLARE @idUser int = dbo.userIdOfNameAndPwd(@uname, @pwd), @idFolder int, @idRule int;
    DECLARE @rules dbo.IntList;
    SELECT @noAuth = CASE WHEN @idUser IS NULL THEN 1 ELSE 0 END, @error = 0;
    IF @idUser IS NULL RETURN;
    SELECT @idFolder = s.id, @idRule = s.idRule FROM dbo.synced_folder s JOIN dbo.sync_folder_group g ON g.id = s.id_group
    JOIN dbo.[user] u ON u.id_organization = g.idOrg
    WHERE u.id = @idUser AND s.path = @path AND s.machineName = @machineName;
    IF @idFolder IS NULL BEGIN SET @error = 2; RETURN; END
    IF NOT EXISTS (SELECT * FROM dbo.atrule WHERE id = @idRule AND id_user_owner = @idUser)
       AND NOT EXISTS (SELECT * FROM dbo.[user] WHERE id = @idUser AND is_super_user = 1)
    BEGIN SET @error = 1; RETURN; END
    INSERT INTO @rules ([int]) VALUES (@idRule);
    BEGIN TRANSACTION;
    DELETE FROM dbo.synced_folder WHERE id = @idFolder;
    EXEC dbo.deleteAtrules @rules;
    COMMIT TRANSACTION;
END
GO

-- The folders of the group of that name in the caller's organisation.
CREATE PROCEDURE dbo.getFoldersInSyncGroup @uname nvarchar(max), @pwd nvarchar(max), @noAuth int OUTPUT, @groupName nvarchar(max)
AS
BEGIN
    SET NOCOUNT ON;
    DECLARE @idUser int = dbo.userIdOfNameAndPwd(@uname, @pwd);
    SET @noAuth = CASE WHEN @idUser IS NULL THEN 1 ELSE 0 END;
    IF @idUser IS NULL RETURN;
    SELECT id, idRule, path, machineName FROM dbo.synced_folder
    WHERE id_group = dbo.syncGroupOfName(@idUser, @groupName) ORDER BY machineName, path;
END
GO

-- The sync group (of the caller's organisation) of the folder that holds the path on that
-- machine, or is it; NULL and NULL when there is none.
CREATE PROCEDURE dbo.getSyncGroupOfFolderForUser @path nvarchar(max), @machineName nvarchar(max), @uname nvarchar(max), @pwd nvarchar(max),
    @noAuth int OUTPUT, @groupName nvarchar(max) OUTPUT, @idGroup int OUTPUT
AS
BEGIN
    SET NOCOUNT ON;
    DECLARE @idUser int = dbo.userIdOfNameAndPwd(@uname, @pwd);
    SELECT @noAuth = CASE WHEN @idUser IS NULL THEN 1 ELSE 0 END, @groupName = NULL, @idGroup = NULL;
    IF @idUser IS NULL RETURN;
    SELECT TOP 1 @groupName = g.name, @idGroup = g.id
    FROM dbo.synced_folder s JOIN dbo.sync_folder_group g ON g.id = s.id_group JOIN dbo.[user] u ON u.id_organization = g.idOrg
    WHERE u.id = @idUser AND s.machineName = @machineName AND (s.path = @path OR dbo.isUnder(@path, s.path) = 1)
    ORDER BY LEN(s.path) DESC;
END
GO

-- The sync groups of the caller's organisation whose name holds @filter (all of them when it is
-- NULL or empty).
CREATE PROCEDURE dbo.getSyncGroupsOfUser @uname nvarchar(max), @pwd nvarchar(max), @noAuth int OUTPUT, @filter nvarchar(max)
AS
BEGIN
    SET NOCOUNT ON;
    DECLARE @idUser int = dbo.userIdOfNameAndPwd(@uname, @pwd);
    SET @noAuth = CASE WHEN @idUser IS NULL THEN 1 ELSE 0 END;
    IF @idUser IS NULL RETURN;
    SELECT g.id, g.name, g.idOrg FROM dbo.sync_folder_group g JOIN dbo.[user] u ON u.id_organization = g.idOrg
    WHERE u.id = @idUser AND (ISNULL(@filter, N'') = N'' OR CHARINDEX(@filter, g.name) > 0)
    ORDER BY g.name;
END
GO

-- Gives each file and folder that the database holds in a folder of the group the tags of its
-- twins (the same path below another folder of the group), and returns those that got new tags.
-- Twins that the database does not hold yet are not made. @error 1: there is no such group.
CREATE PROCEDURE dbo.resyncGroupNow @uname nvarchar(max), @pwd nvarchar(max), @noAuth int OUTPUT, @groupName nvarchar(max), @error int OUTPUT
AS
BEGIN
    SET NOCOUNT ON;
    DECLARE @idUser int = dbo.userIdOfNameAndPwd(@uname, @pwd), @idGroup int;
    DECLARE @files TABLE (id_taggable int, id_folder int, relPath nvarchar(255), isDir bit);
    DECLARE @tagged TABLE (id_taggable int);
    SELECT @noAuth = CASE WHEN @idUser IS NULL THEN 1 ELSE 0 END, @error = 0;
    IF @idUser IS NULL RETURN;
    SET @idGroup = dbo.syncGroupOfName(@idUser, @groupName);
    IF @idGroup IS NULL BEGIN SET @error = 1; RETURN; END
    INSERT INTO @files (id_taggable, id_folder, relPath, isDir)
    SELECT f.id_taggable, s.id, SUBSTRING(f.path, LEN(s.path) + 1, 255), f.isDir
    FROM dbo.synced_folder s JOIN dbo.sync_folder_group g ON g.id = s.id_group
    JOIN dbo.[file] f ON f.id_organization = g.idOrg AND f.machineName = s.machineName AND dbo.isUnder(f.path, s.path) = 1
    WHERE s.id_group = @idGroup;
    INSERT INTO dbo.taggable_has_tag (id_taggable, id_tag, id_user_tagger)
    OUTPUT inserted.id_taggable INTO @tagged
    SELECT DISTINCT twin.id_taggable, h.id_tag, @idUser
    FROM @files f JOIN dbo.taggable_has_tag h ON h.id_taggable = f.id_taggable
    JOIN @files twin ON twin.relPath = f.relPath AND twin.isDir = f.isDir AND twin.id_folder <> f.id_folder
    WHERE NOT EXISTS (SELECT * FROM dbo.taggable_has_tag x WHERE x.id_taggable = twin.id_taggable AND x.id_tag = h.id_tag);
    SELECT f.path AS fiPath, f.isDir AS fiIsDir, f.id_organization AS fiIdOrg, f.machineName AS fiMachineName
    FROM dbo.[file] f WHERE f.id_taggable IN (SELECT id_taggable FROM @tagged);
END
GO

-- ---------------------------------------------------------------------------------------------
-- Folders watched for automatic tagging, or excluded from it
-- ---------------------------------------------------------------------------------------------

-- Adds the folder of that machine to the caller's watched (or, with @exclude, excluded) folders.
-- The return value is the error: 1 when the folder is on that list already.
CREATE PROCEDURE dbo.addFolderToWatch @uname nvarchar(max), @pwd nvarchar(max), @noAuth int OUTPUT, @path nvarchar(max), @machineName nvarchar(max), @exclude bit
AS
BEGIN
    SET NOCOUNT ON;
    DECLARE @idUser int = dbo.userIdOfNameAndPwd(@uname, @pwd);
    SET @noAuth = CASE WHEN @idUser IS NULL THEN 1 ELSE 0 END;
    IF @idUser IS NULL RETURN 0;
    IF EXISTS (SELECT * FROM dbo.atruleFolderToExcludeOrInclude WHERE idUser = @idUser AND path = @path AND machineName = @machineName AND exclude = @exclude)
        RETURN 1;
    INSERT INTO dbo.atruleFolderToExcludeOrInclude (path, machineName, idUser, exclude) VALUES (@path, @machineName, @idUser, @exclude);
    RETURN 0;
END
GO

CREATE PROCEDURE dbo.deleteFolderToWatchOrExclude @id int
AS
DELETE FROM dbo.atruleFolderToExcludeOrInclude WHERE id = @id;
GO

-- The caller's watched (or, with @exclude, excluded) folders of every machine.
CREATE PROCEDURE dbo.getFoldersToWatchOrExcludeFromAutoTagging @exclude bit, @uname nvarchar(max), @pwd nvarchar(max), @noAuth int OUTPUT
AS
BEGIN
    SET NOCOUNT ON;
    DECLARE @idUser int = dbo.userIdOfNameAndPwd(@uname, @pwd);
    SET @noAuth = CASE WHEN @idUser IS NULL THEN 1 ELSE 0 END;
    IF @idUser IS NULL RETURN;
    SELECT id, path, machineName, idUser, exclude FROM dbo.atruleFolderToExcludeOrInclude
    WHERE idUser = @idUser AND exclude = @exclude ORDER BY machineName, path;
END
GO

-- ---------------------------------------------------------------------------------------------
-- Disks, folder shortcuts and network drives
-- ---------------------------------------------------------------------------------------------

-- The label given to the disk, NULL when it has none.
CREATE PROCEDURE dbo.getDiskLabelOfDiskId @diskId nvarchar(max), @label nvarchar(max) OUTPUT
AS
SET @label = (SELECT label FROM dbo.name_of_diskid WHERE diskId = @diskId);
GO

-- @error 1: the disk id is empty or too long.
CREATE PROCEDURE dbo.setDiskLabelOfDiskId @diskId nvarchar(max), @label nvarchar(max), @error int OUTPUT
AS
BEGIN
    SET NOCOUNT ON;
    SET @error = 0;
    IF ISNULL(@diskId, N'') = N'' OR LEN(@diskId) > 250 BEGIN SET @error = 1; RETURN; END
    UPDATE dbo.name_of_diskid SET label = @label WHERE diskId = @diskId;
    IF @@ROWCOUNT = 0 INSERT INTO dbo.name_of_diskid (diskId, label) VALUES (@diskId, @label);
END
GO

-- The caller's folder shortcut of that path and machine gets the name, or is made with it.
-- @created 1 when it was made.
CREATE PROCEDURE dbo.updateNameOfDiskOrCreateNewFshortcut @name nvarchar(max), @machineName nvarchar(max), @path nvarchar(max),
    @uname nvarchar(max), @pwd nvarchar(max), @noAuth int OUTPUT, @created bit OUTPUT
AS
BEGIN
    SET NOCOUNT ON;
    DECLARE @idUser int = dbo.userIdOfNameAndPwd(@uname, @pwd), @idTabble int;
    SELECT @noAuth = CASE WHEN @idUser IS NULL THEN 1 ELSE 0 END, @created = 0;
    IF @idUser IS NULL RETURN;
    UPDATE dbo.fshortcut SET readable_name = @name WHERE id_user_owner = @idUser AND disk_Id = @machineName AND path = @path;
    IF @@ROWCOUNT > 0 RETURN;
    BEGIN TRANSACTION;
    INSERT INTO dbo.tabble (kind) VALUES (N'fsh');
    SET @idTabble = SCOPE_IDENTITY();
    INSERT INTO dbo.fshortcut (id_tabble, disk_Id, path, readable_name, id_user_owner) VALUES (@idTabble, @machineName, @path, @name, @idUser);
    COMMIT TRANSACTION;
    SET @created = 1;
END
GO

-- Deletes the caller's folder shortcut of that path and machine, wherever his tree holds it.
-- @nameOfFshDeleted: its name, NULL when he had none.
CREATE PROCEDURE dbo.deleteFolderShortcutWithPath @path nvarchar(max), @machineName nvarchar(max), @nameOfFshDeleted nvarchar(max) OUTPUT,
    @uname nvarchar(max), @pwd nvarchar(max), @noAuth int OUTPUT
AS
BEGIN
    SET NOCOUNT ON;
    DECLARE @idUser int = dbo.userIdOfNameAndPwd(@uname, @pwd), @idTabble int;
    SELECT @noAuth = CASE WHEN @idUser IS NULL THEN 1 ELSE 0 END, @nameOfFshDeleted = NULL;
    IF @idUser IS NULL RETURN;
    SELECT @idTabble = id_tabble, @nameOfFshDeleted = readable_name FROM dbo.fshortcut
    WHERE id_user_owner = @idUser AND disk_Id = @machineName AND path = @path;
    IF @idTabble IS NULL RETURN;
    BEGIN TRANSACTION;
    DELETE FROM dbo.tabble_is_child_of_tag_for_user WHERE id_tabble_child = @idTabble;
    DELETE FROM dbo.tabble_last_opened_by_user WHERE id_tabble = @idTabble;
    DELETE FROM dbo.combo_elem WHERE id_tabble = @idTabble;
    DELETE FROM dbo.fshortcut WHERE id_tabble = @idTabble;
    DELETE FROM dbo.tabble WHERE id = @idTabble;
    COMMIT TRANSACTION;
END
GO

-- @exists: whether the caller has a folder shortcut of that path and machine (0 or 1).
CREATE PROCEDURE dbo.folderShortcutExistsInDb @path nvarchar(max), @machineName nvarchar(max), @exists bit OUTPUT,
    @uname nvarchar(max), @pwd nvarchar(max), @noAuth int OUTPUT
AS
BEGIN
    SET NOCOUNT ON;
    DECLARE @idUser int = dbo.userIdOfNameAndPwd(@uname, @pwd);
    SET @noAuth = CASE WHEN @idUser IS NULL THEN 1 ELSE 0 END;
    SET @exists = CASE WHEN EXISTS (SELECT * FROM dbo.fshortcut WHERE id_user_owner = @idUser AND disk_Id = @machineName AND path = @path) THEN 1 ELSE 0 END;
END
GO

CREATE PROCEDURE dbo.renameFolderShortcut @path nvarchar(max), @machineName nvarchar(max), @name nvarchar(max),
    @uname nvarchar(max), @pwd nvarchar(max), @noAuth int OUTPUT
AS
BEGIN
    SET NOCOUNT ON;
    DECLARE @idUser int = dbo.userIdOfNameAndPwd(@uname, @pwd);
    SET @noAuth = CASE WHEN @idUser IS NULL THEN 1 ELSE 0 END;
    IF @idUser IS NULL RETURN;
    UPDATE dbo.fshortcut SET readable_name = @name WHERE id_user_owner = @idUser AND disk_Id = @machineName AND path = @path;
END
GO

-- A folder shortcut, with the item (idCt: the taggable, idFile: the file row) of its folder when
-- the database holds the folder.
CREATE PROCEDURE dbo.getDataOfFsh @idFsh int
AS
SELECT s.id, s.disk_Id, s.path, s.readable_name, s.id_tabble, s.id_user_owner, f.id_taggable AS idCt, f.id AS idFile
FROM dbo.fshortcut s JOIN dbo.[user] u ON u.id = s.id_user_owner
LEFT JOIN dbo.[file] f ON f.id_organization = u.id_organization AND f.machineName = s.disk_Id AND f.path = s.path AND f.isDir = 1
WHERE s.id = @idFsh;
GO

-- The user's folder shortcuts, as getDataOfFsh gives one.
CREATE PROCEDURE dbo.getDataOfFshsOfUser @idUser int
AS
SELECT s.id, s.disk_Id, s.path, s.readable_name, s.id_tabble, s.id_user_owner, f.id AS idFile, f.id_taggable AS idCt
FROM dbo.fshortcut s JOIN dbo.[user] u ON u.id = s.id_user_owner
LEFT JOIN dbo.[file] f ON f.id_organization = u.id_organization AND f.machineName = s.disk_Id AND f.path = s.path AND f.isDir = 1
WHERE s.id_user_owner = @idUser ORDER BY s.readable_name;
GO

-- The first time for the caller on this machine: the folder shortcuts of his usual folders (those
-- given, that he has no shortcut of yet), returned as tabbles. @shortcutsAreadyCreatedOnThisMachine
-- 1 (and no rows) when that was done before.
CREATE PROCEDURE dbo.createDefaultShortcutsIfNeeded @uname nvarchar(max), @pwd nvarchar(max), @noAuth int OUTPUT,
    @homeFolderPath nvarchar(max), @homeFolderName nvarchar(max), @desktopFolderPath nvarchar(max), @desktopFolderName nvarchar(max),
    @documentsFolderPath nvarchar(max), @documentsFolderName nvarchar(max), @videoFolderPath nvarchar(max), @videoFolderName nvarchar(max),
    @picturesFolderPath nvarchar(max), @picturesFolderName nvarchar(max), @downloadsFolderPath nvarchar(max), @downloadsFolderName nvarchar(max),
    @musicFolderPath nvarchar(max), @musicFolderName nvarchar(max), @machineName nvarchar(max), @shortcutsAreadyCreatedOnThisMachine bit OUTPUT
AS
BEGIN
    SET NOCOUNT ON;
    DECLARE @idUser int = dbo.userIdOfNameAndPwd(@uname, @pwd), @n int = 1, @idTabble int;
    DECLARE @folders TABLE (n int IDENTITY(1,1) PRIMARY KEY, path nvarchar(255), name nvarchar(200));
    DECLARE @made TABLE (id_tabble int);
    SELECT @noAuth = CASE WHEN @idUser IS NULL THEN 1 ELSE 0 END, @shortcutsAreadyCreatedOnThisMachine = 0;
    IF @idUser IS NULL RETURN;
    IF EXISTS (SELECT * FROM dbo.user_created_default_shortcuts_on_machine WHERE id_user = @idUser AND machineName = @machineName)
    BEGIN SET @shortcutsAreadyCreatedOnThisMachine = 1; RETURN; END
    INSERT INTO @folders (path, name)
    SELECT v.path, MIN(v.name) FROM (VALUES (@homeFolderPath, @homeFolderName), (@desktopFolderPath, @desktopFolderName),
        (@documentsFolderPath, @documentsFolderName), (@videoFolderPath, @videoFolderName), (@picturesFolderPath, @picturesFolderName),
        (@downloadsFolderPath, @downloadsFolderName), (@musicFolderPath, @musicFolderName)) v (path, name)
    WHERE ISNULL(v.path, N'') <> N''
      AND NOT EXISTS (SELECT * FROM dbo.fshortcut s WHERE s.id_user_owner = @idUser AND s.disk_Id = @machineName AND s.path = v.path)
    GROUP BY v.path;
    BEGIN TRANSACTION;
    WHILE @n <= (SELECT COUNT(*) FROM @folders)
    BEGIN
        INSERT INTO dbo.tabble (kind) VALUES (N'fsh');
        SET @idTabble = SCOPE_IDENTITY();
        INSERT INTO dbo.fshortcut (id_tabble, disk_Id, path, readable_name, id_user_owner)
        SELECT @idTabble, @machineName, path, ISNULL(name, path), @idUser FROM @folders WHERE n = @n;
        INSERT INTO @made (id_tabble) VALUES (@idTabble);
        SET @n += 1;
    END
    INSERT INTO dbo.user_created_default_shortcuts_on_machine (id_user, machineName) VALUES (@idUser, @machineName);
    COMMIT TRANSACTION;
    SELECT NULL AS tagName, NULL AS tagIdOwner, s.id_user_owner AS fshIdOwner, s.path AS fshPath, s.disk_Id AS fshMachineName,
        NULL AS extIdOwner, NULL AS extExt, NULL AS isAFolderIdOwner, NULL AS isTaggedIdOwner, NULL AS isUrlIdOwner,
        s.id_tabble AS idTabble, NULL AS idTag, NULL AS idExt, s.id AS idFsh, s.id_user_owner AS idOwner, s.readable_name AS fshName
    FROM dbo.fshortcut s JOIN @made m ON m.id_tabble = s.id_tabble;
END
GO

-- Stores how the paths of this machine read as network paths, for the caller's organisation: its
-- drive letters (letterColon) and, when it is a server, its shared folders (physicalPathOnServer).
-- A path already stored for the machine gets the new network path.
CREATE PROCEDURE dbo.autoCreatePathTranslationRules @uname nvarchar(max), @pwd nvarchar(max), @noAuth int OUTPUT, @machineName nvarchar(max),
    @letterAndUnc dbo.LetterAndUncList READONLY, @physicalPathOnServerAndUnc dbo.PhysicalPathOnServerAndUncList READONLY
AS
BEGIN
    SET NOCOUNT ON;
    DECLARE @idUser int = dbo.userIdOfNameAndPwd(@uname, @pwd), @idOrg int;
    SET @noAuth = CASE WHEN @idUser IS NULL THEN 1 ELSE 0 END;
    IF @idUser IS NULL RETURN;
    SELECT @idOrg = id_organization FROM dbo.[user] WHERE id = @idUser;
    MERGE dbo.path_translation_rule AS r
    USING (SELECT letterColon AS localPath, MIN(uncPath) AS uncPath FROM @letterAndUnc GROUP BY letterColon
           UNION SELECT physicalPathOnServer, MIN(uncPath) FROM @physicalPathOnServerAndUnc GROUP BY physicalPathOnServer) AS s
    ON r.id_organization = @idOrg AND r.machineName = @machineName AND r.localPath = s.localPath
    WHEN MATCHED THEN UPDATE SET uncPath = s.uncPath
    WHEN NOT MATCHED THEN INSERT (id_organization, machineName, localPath, uncPath) VALUES (@idOrg, @machineName, s.localPath, s.uncPath);
END
GO

-- A supervisor sets the drive letters that his organisation treats as network drives (these
-- replace the ones set before). @error 1: the caller is not a supervisor.
CREATE PROCEDURE dbo.setNetworkDrivesOrgLevel @uname nvarchar(max), @pwd nvarchar(max), @noAuth int OUTPUT, @letters dbo.StringList READONLY, @error int OUTPUT
AS
BEGIN
    SET NOCOUNT ON;
    DECLARE @idUser int = dbo.userIdOfNameAndPwd(@uname, @pwd), @idOrg int;
    SELECT @noAuth = CASE WHEN @idUser IS NULL THEN 1 ELSE 0 END, @error = 0;
    IF @idUser IS NULL RETURN;
    SELECT @idOrg = id_organization FROM dbo.[user] WHERE id = @idUser AND is_super_user = 1;
    IF @idOrg IS NULL BEGIN SET @error = 1; RETURN; END
    BEGIN TRANSACTION;
    DELETE FROM dbo.network_drive_org_level WHERE id_organization = @idOrg;
    INSERT INTO dbo.network_drive_org_level (id_organization, letter)
    SELECT DISTINCT @idOrg, [string] FROM @letters WHERE ISNULL([string], N'') <> N'';
    COMMIT TRANSACTION;
END
GO

-- The drive letters that the caller's organisation treats as network drives.
CREATE PROCEDURE dbo.getNetworkDrivesOrgLevel @uname nvarchar(max), @pwd nvarchar(max), @noAuth int OUTPUT
AS
BEGIN
    SET NOCOUNT ON;
    DECLARE @idUser int = dbo.userIdOfNameAndPwd(@uname, @pwd);
    SET @noAuth = CASE WHEN @idUser IS NULL THEN 1 ELSE 0 END;
    IF @idUser IS NULL RETURN;
    SELECT n.letter FROM dbo.network_drive_org_level n JOIN dbo.[user] u ON u.id_organization = n.id_organization
    WHERE u.id = @idUser ORDER BY n.letter;
END
GO

-- ---------------------------------------------------------------------------------------------
-- Export and upkeep
-- ---------------------------------------------------------------------------------------------

-- The caller's part of the database, as an export hands it to an import: result sets in the order
-- of Db.FromTabbles4.ReturnValueExportDb's lists, the colours first (the program's mapping of this
-- procedure reads them): colours, the caller, his groups with their members, the tags (his, and
-- with @exportTagsNotOwned those shared with his groups), what they tag (none with
-- @onlyDbStructure), his tree of tabbles, his extensions, folder shortcuts and rules with their
-- tags, folders and patterns. @idUser: the caller's id (0 when the name or password is wrong).
CREATE PROCEDURE dbo.exportDb @uname nvarchar(max), @pwd nvarchar(max), @noAuth int OUTPUT, @idUser int OUTPUT,
    @onlyDbStructure bit, @exportTagsNotOwned bit
AS
BEGIN
    SET NOCOUNT ON;
    DECLARE @tags TABLE (id int PRIMARY KEY);
    DECLARE @rules TABLE (id int PRIMARY KEY);
    SET @idUser = ISNULL(dbo.userIdOfNameAndPwd(@uname, @pwd), 0);
    SET @noAuth = CASE WHEN @idUser = 0 THEN 1 ELSE 0 END;
    IF @idUser = 0 RETURN;
    INSERT INTO @tags SELECT id FROM dbo.tag WHERE id_user_owner = @idUser
        UNION SELECT s.id_tag FROM dbo.tag_shared_with_group s JOIN dbo.user_belongs_to_group b ON b.id_group = s.id_group
        WHERE @exportTagsNotOwned = 1 AND b.id_user = @idUser AND b.is_member = 1;
    INSERT INTO @rules SELECT id FROM dbo.atrule WHERE id_user_owner = @idUser AND id NOT IN (SELECT idRule FROM dbo.synced_folder);

    SELECT c.id, c.r, c.g, c.b, c.name FROM dbo.color c
    WHERE c.id IN (SELECT id_color FROM dbo.color_is_in_palette_of_user WHERE id_user = @idUser)
       OR c.id IN (SELECT t.id_color FROM dbo.tag t JOIN @tags x ON x.id = t.id)
       OR c.id IN (SELECT id_color FROM dbo.fextension WHERE id_user_owner = @idUser);
    SELECT id, name, pwdHash, can_create_tags, can_delete_tags, can_rename_tags, can_share_tags, can_tag_files, can_untag_files,
        can_move_shared_tags, is_super_user
    FROM dbo.[user] WHERE id = @idUser;
    SELECT g.name AS groupName, g.is_all_users_special AS isAllUsersSpecialGroup, u.name AS username, m.admin, m.is_member
    FROM dbo.user_belongs_to_group b JOIN dbo.ugroup g ON g.id = b.id_group
    JOIN dbo.user_belongs_to_group m ON m.id_group = g.id JOIN dbo.[user] u ON u.id = m.id_user
    WHERE b.id_user = @idUser;
    SELECT t.id, t.name, t.id_user_owner, o.name AS ownerName, t.id_color AS tagIdColorOld, t.confid_level,
        t.is_computer_for_user AS isComputerForUser, t.is_favorites_for_user AS isFavoritesForUser, t.is_workspace_for_user AS isWorkspaceForUser
    FROM dbo.tag t JOIN @tags x ON x.id = t.id JOIN dbo.[user] o ON o.id = t.id_user_owner;
    SELECT h.id_tag AS idTag, f.path AS fiPath, f.machineName AS fiMachineName, f.isDir AS fiIsDir,
        u.url AS uUrl, u.description AS uDesc, gn.cmdLine AS gCmdLine, gn.description AS gDesc, gn.icon AS gIcon
    FROM dbo.taggable_has_tag h JOIN @tags x ON x.id = h.id_tag
    LEFT JOIN dbo.[file] f ON f.id_taggable = h.id_taggable
    LEFT JOIN dbo.url u ON u.id_taggable = h.id_taggable
    LEFT JOIN dbo.generic gn ON gn.id_taggable = h.id_taggable
    WHERE ISNULL(@onlyDbStructure, 0) = 0;
    SELECT p.name AS tagParentName, p.id_user_owner AS tagParentIdOwner, ct.name AS TagName, ct.id_user_owner AS TagIdOwner,
        e.ext AS ExtExt, e.id_user_owner AS ExtIdOwner, s.path AS FshPath, s.disk_Id AS FshMachineName,
        s.readable_name AS FshReadableName, s.id_user_owner AS FshIdOwner
    FROM dbo.tabble_is_child_of_tag_for_user c JOIN dbo.tag p ON p.id = c.id_tag_parent
    LEFT JOIN dbo.tag ct ON ct.id_tabble = c.id_tabble_child
    LEFT JOIN dbo.fextension e ON e.id_tabble = c.id_tabble_child
    LEFT JOIN dbo.fshortcut s ON s.id_tabble = c.id_tabble_child
    WHERE c.id_user = @idUser;
    SELECT e.ext, u.name AS ownerNameEmail, e.id_color AS idColor
    FROM dbo.fextension e JOIN dbo.[user] u ON u.id = e.id_user_owner WHERE e.id_user_owner = @idUser;
    SELECT u.name AS ownerNameEmail, s.readable_name AS readableName, s.path, s.disk_Id
    FROM dbo.fshortcut s JOIN dbo.[user] u ON u.id = s.id_user_owner WHERE s.id_user_owner = @idUser;
    SELECT a.* FROM dbo.atrule a JOIN @rules r ON r.id = a.id;
    SELECT rt.id_atrule, t.name AS tagName, t.id_user_owner AS tagIdOwner
    FROM dbo.atrule_tag rt JOIN @rules r ON r.id = rt.id_atrule JOIN dbo.tag t ON t.id = rt.id_tag;
    SELECT p.idAtrule, p.diskId, p.path, p.match_subfolders FROM dbo.atrule_path p JOIN @rules r ON r.id = p.idAtrule;
    SELECT p.id_atrule, p.neg, p.pattern FROM dbo.atrule_pattern p JOIN @rules r ON r.id = p.id_atrule;
END
GO

-- Deletes, in every organisation, the files and folders that no tag holds. Those with comments
-- stay (a comment holds its item).
CREATE PROCEDURE dbo.purgeFilesWithNoTagsInAllDb
AS
BEGIN
    SET NOCOUNT ON;
    DECLARE @ids TABLE (id int PRIMARY KEY);
    INSERT INTO @ids SELECT f.id_taggable FROM dbo.[file] f
    WHERE NOT EXISTS (SELECT * FROM dbo.taggable_has_tag h WHERE h.id_taggable = f.id_taggable)
      AND NOT EXISTS (SELECT * FROM dbo.comment c WHERE c.id_taggable = f.id_taggable);
    BEGIN TRANSACTION;
    DELETE FROM dbo.[file] WHERE id_taggable IN (SELECT id FROM @ids);
    DELETE FROM dbo.taggable WHERE id IN (SELECT id FROM @ids);
    COMMIT TRANSACTION;
END
GO

-- Deletes the rows that calls left in the work tables more than a day ago.
CREATE PROCEDURE dbo.purgeOldRowsInSpidTables
AS
BEGIN
    SET NOCOUNT ON;
    DECLARE @before datetime = DATEADD(day, -1, GETDATE());
    DELETE FROM dbo.spid_id WHERE inserted < @before;
    DELETE FROM dbo.spid_phCt WHERE inserted < @before;
    DELETE FROM dbo.spid_phTabble WHERE inserted < @before;
    DELETE FROM dbo.spid_initDataOfTabble WHERE inserted < @before;
    DELETE FROM dbo.spid_ctAndTag WHERE inserted < @before;
END
GO
