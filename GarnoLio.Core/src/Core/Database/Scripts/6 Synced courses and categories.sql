CREATE TABLE Courses_v6 (Id varchar primary key not null, IsDeleted integer default 0, IsDirty integer default 0, VersionNo integer default 0, LastModified bigint, Name varchar)
GO
INSERT INTO Courses_v6 (Id, IsDeleted, IsDirty, VersionNo, LastModified, Name) SELECT Id, 0, 1, 0, null, Name FROM Courses
GO
DROP TABLE Courses
GO
ALTER TABLE Courses_v6 RENAME TO Courses
GO
CREATE TABLE Categories_v6 (Id varchar primary key not null, IsDeleted integer default 0, IsDirty integer default 0, VersionNo integer default 0, LastModified bigint, Name varchar)
GO
INSERT INTO Categories_v6 (Id, IsDeleted, IsDirty, VersionNo, LastModified, Name) SELECT Id, 0, 1, 0, null, Name FROM Categories
GO
DROP TABLE Categories
GO
ALTER TABLE Categories_v6 RENAME TO Categories
GO
CREATE TABLE RecipeCourses (Id integer primary key autoincrement not null, RecipeId varchar, Name varchar)
