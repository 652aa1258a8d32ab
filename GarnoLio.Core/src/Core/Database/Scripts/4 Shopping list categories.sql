CREATE TABLE ShoppingListCategories (Id varchar primary key not null, IsDeleted integer default 0, IsDirty integer default 0, VersionNo integer default 0, LastModified bigint, Name varchar, Position integer, IsHidden integer default 0)
GO
CREATE TABLE ShoppingListCategoryItems (Id varchar primary key not null, IsDeleted integer default 0, IsDirty integer default 0, VersionNo integer default 0, LastModified bigint, Name varchar, ShoppingListCategoryId varchar, IsUserItem integer default 0, UsedCount integer default 0, IsHidden integer default 0)
