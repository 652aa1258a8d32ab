ALTER TABLE Recipes ADD COLUMN AddedDate bigint
GO
ALTER TABLE Recipes ADD COLUMN HasPhoto integer default 0
GO
UPDATE Recipes SET HasPhoto = (Photo IS NOT NULL)
GO
ALTER TABLE Recipes ADD COLUMN Photo1 blob
GO
ALTER TABLE Recipes ADD COLUMN Photo2 blob
GO
ALTER TABLE Recipes ADD COLUMN Photo3 blob
GO
ALTER TABLE Recipes ADD COLUMN Photo4 blob
GO
ALTER TABLE Recipes ADD COLUMN Photo5 blob
GO
ALTER TABLE Recipes ADD COLUMN Photo6 blob
GO
ALTER TABLE Recipes ADD COLUMN Photo7 blob
GO
ALTER TABLE Recipes ADD COLUMN Photo8 blob
GO
ALTER TABLE Recipes ADD COLUMN Photo9 blob
GO
CREATE TABLE LinkedRecipes (Id integer primary key autoincrement not null, RecipeId varchar, LinkedRecipeId varchar)
