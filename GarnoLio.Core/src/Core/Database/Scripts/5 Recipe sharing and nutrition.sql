ALTER TABLE Recipes ADD COLUMN ShareId varchar
GO
ALTER TABLE Recipes ADD COLUMN NutServingSize varchar
GO
ALTER TABLE Recipes ADD COLUMN NutCalories float
GO
ALTER TABLE Recipes ADD COLUMN NutTotalFat float
GO
ALTER TABLE Recipes ADD COLUMN NutSaturatedFat float
GO
ALTER TABLE Recipes ADD COLUMN NutCholesterol float
GO
ALTER TABLE Recipes ADD COLUMN NutSodium float
GO
ALTER TABLE Recipes ADD COLUMN NutTotalCarbohydrate float
GO
ALTER TABLE Recipes ADD COLUMN NutDietaryFiber float
GO
ALTER TABLE Recipes ADD COLUMN NutSugars float
GO
ALTER TABLE Recipes ADD COLUMN NutProtein float
