CREATE TABLE Collections (Id varchar primary key not null, IsDeleted integer default 0, IsDirty integer default 0, VersionNo integer default 0, LastModified bigint, Name varchar)
GO
CREATE TABLE RecipeCollections (Id integer primary key autoincrement not null, RecipeId varchar, Name varchar)
