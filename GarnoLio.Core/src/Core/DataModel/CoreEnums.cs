namespace GarnoLio.Core.DataModel
{
    /// <summary>
    /// How a filter on several values (courses, categories, collections) matches a recipe.
    /// Any is first so a new query matches any of its values.
    /// </summary>
    public enum MultipleValueSearchMode
    {
        Any,
        All,
        None
    }

    /// <summary>
    /// How the words of an advanced search match; All is the default.
    /// </summary>
    public enum SearchWordMatch
    {
        All,
        Exact,
        Any,
        None
    }

    public enum ValueComparer
    {
        LessThan,
        MoreThan
    }

    public enum CookbookTextSize
    {
        ExtraSmall,
        Small,
        Medium,
        Large,
        ExtraLarge
    }

    public enum CookbookCoverPageLayout
    {
        PhotoTop,
        PhotoMiddle,
        PhotoBottom,
        Top,
        Middle,
        Bottom,
        TopOutlineBorder,
        TopFilledBorder,
        CentreSquareOutline,
        CentreSquareFilled,
        CentreCircleOutline,
        CentreCircleFilled,
        TopRectangleFilled,
        MiddleRectangleFilled,
        BottomRectangleFilled
    }

    public enum CookbookTableOfContentsLayout
    {
        ChaptersAndRecipes,
        ChaptersOnly,
        None
    }

    public enum CookbookTextAlignment
    {
        LeftAligned,
        Centered,
        RightAligned
    }

    public enum CookbookItemType
    {
        Chapter,
        Recipe,
        TextPage
    }

    public enum CookbookAddRecipeGroupType
    {
        Course,
        Category,
        None,
        Title
    }

    public enum AddToCookbookItemType
    {
        Chapter,
        Recipe,
        AllRecipes
    }

    public enum AddToShoppingListItemType
    {
        Recipe,
        Ingredient
    }

    public enum ShoppingListItemGroupType
    {
        Category,
        Recipe,
        None
    }

    public enum ShoppingListItemSortOrder
    {
        Manual,
        Alphabetical
    }

    public enum ShoppingListDisplayType
    {
        Group,
        Item
    }

    public enum ShoppingListPrintPageColumnLayoutOptions
    {
        SingleColumn,
        MultipleColumns
    }

    /// <summary>
    /// The outside list service a shopping list is kept in step with.
    /// </summary>
    public enum ExternalListType
    {
        Alexa
    }

    public enum MealPlannerPageMode
    {
        Default,
        SelectingForCopyMove,
        Copying,
        Moving,
        SelectingForAddToShoppingList
    }

    public enum MealPlannerCalendarType
    {
        Weekly,
        Monthly
    }

    public enum DefaultMealType
    {
        Breakfast,
        Lunch,
        Dinner,
        Snack
    }

    public enum RecipeListEditMode
    {
        AddCourse,
        RemoveCourse,
        AddCategory,
        RemoveCategory,
        AddCollection,
        RemoveCollection
    }

    public enum RecipeListViewSize
    {
        Small,
        Medium,
        Large
    }

    public enum RecipeSortOrder
    {
        Title,
        Relevance
    }

    public enum HelpItemType
    {
        Group,
        Item
    }

    public enum ColourScheme
    {
        Light,
        Dark
    }

    public enum HomePageRecipeGroupType
    {
        Courses,
        Categories,
        Favourites,
        RecentlyViewed
    }

    public enum AlexaAccountLinkedStatus
    {
        Unknown,
        Linked,
        NotLinked
    }

    /// <summary>
    /// Whether a home page selection is the favourites or one of the user's collections.
    /// </summary>
    public enum CollectionType
    {
        Favourites,
        User
    }

    public enum RecipeGroupType
    {
        Course,
        Category
    }

    public enum CoursePageMode
    {
        Course,
        Category
    }

    public enum ScanPageMode
    {
        Photo,
        PDF
    }
}
