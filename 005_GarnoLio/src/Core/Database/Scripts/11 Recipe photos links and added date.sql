ALTER TABLE Recipes ADD COLUMN AddedDate bigint
GO
ALTER TABLE Recipes ADD COLUMN HasPhoto integer default 0
GO
UPDATE Recipes SET HasPhoto = (Photo IS NOT NULL)
GO
ALTER TABLE Recipes ADD COLUMN AdditionalPhotos blob
GO
CREATE TABLE LinkedRecipes (Id integer primary key autoincrement not null, RecipeId varchar, LinkedRecipeId varchar)
