ALTER TABLE ShoppingLists ADD COLUMN ExternalListType integer
GO
ALTER TABLE ShoppingLists ADD COLUMN IsSyncedToExternalList integer
GO
ALTER TABLE ShoppingListItems ADD COLUMN CheckedDate bigint
GO
ALTER TABLE ShoppingListItems ADD COLUMN RecipeId varchar
