CREATE TABLE MealTypes (Id varchar primary key not null, IsDeleted integer default 0, IsDirty integer default 0, VersionNo integer default 0, LastModified bigint, Name varchar, MealTime integer, Colour integer, IsHidden integer default 0)
GO
ALTER TABLE Meals ADD COLUMN MealTime integer default 0
GO
ALTER TABLE Meals ADD COLUMN MealTypeName varchar
GO
ALTER TABLE Meals ADD COLUMN Colour integer default 0
GO
ALTER TABLE Meals ADD COLUMN Notes varchar
