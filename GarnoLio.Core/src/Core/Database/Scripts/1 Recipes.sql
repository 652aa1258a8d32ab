CREATE TABLE Recipes (Id integer primary key autoincrement not null, Title varchar, Course varchar, Source varchar, ServingSize varchar, PreparationTime integer, CookingTime integer, Ingredients varchar, Directions varchar, Notes varchar, Rating integer, IsFavourite integer, Photo blob)
GO
CREATE TABLE RecipeCategories (Id integer primary key autoincrement not null, RecipeId integer, Name varchar)
GO
CREATE TABLE Categories (Id integer primary key autoincrement not null, Name varchar)
GO
CREATE TABLE Courses (Id integer primary key autoincrement not null, Name varchar)
