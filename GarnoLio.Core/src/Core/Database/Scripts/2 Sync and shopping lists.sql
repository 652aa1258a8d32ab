CREATE TABLE Recipes_v2 (Id varchar primary key not null, IsDeleted integer default 0, IsDirty integer default 0, VersionNo integer default 0, LastModified bigint, Title varchar, Course varchar, Source varchar, ServingSize varchar, PreparationTime integer, CookingTime integer, Ingredients varchar, Directions varchar, Notes varchar, Rating integer, IsFavourite integer, Photo blob)
GO
INSERT INTO Recipes_v2 (Id, IsDeleted, IsDirty, VersionNo, LastModified, Title, Course, Source, ServingSize, PreparationTime, CookingTime, Ingredients, Directions, Notes, Rating, IsFavourite, Photo) SELECT Id, 0, 1, 0, null, Title, Course, Source, ServingSize, PreparationTime, CookingTime, Ingredients, Directions, Notes, Rating, IsFavourite, Photo FROM Recipes
GO
DROP TABLE Recipes
GO
ALTER TABLE Recipes_v2 RENAME TO Recipes
GO
CREATE TABLE RecipeCategories_v2 (Id integer primary key autoincrement not null, RecipeId varchar, Name varchar)
GO
INSERT INTO RecipeCategories_v2 (Id, RecipeId, Name) SELECT Id, RecipeId, Name FROM RecipeCategories
GO
DROP TABLE RecipeCategories
GO
ALTER TABLE RecipeCategories_v2 RENAME TO RecipeCategories
GO
CREATE TABLE ShoppingLists (Id varchar primary key not null, IsDeleted integer default 0, IsDirty integer default 0, VersionNo integer default 0, LastModified bigint, Name varchar, Position integer)
GO
CREATE TABLE ShoppingListItems (Id varchar primary key not null, IsDeleted integer default 0, IsDirty integer default 0, VersionNo integer default 0, LastModified bigint, ShoppingListId varchar, Name varchar, Position integer, IsChecked integer)
