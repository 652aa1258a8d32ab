using GarnoLio.Core.Common;
using Sqlite.Core;


namespace GarnoLio.Core.DataModel;

// Tracks categories on a per recipe basis
// Showing categories for a recipe is done  by doing a query of the categories looking for the recipe id
[Table("RecipeCategories")]
public class RecipeCategory : BindableBase
{
    private int id;
    private string recipeId;
    private string name;

    /// <summary>
    /// The key is assigned by the database on insert. Rows with the same RecipeId and Name are not
    /// prevented here.
    /// </summary>
    [PrimaryKey] [AutoIncrement]
    public int Id {
        get => id;
        set => SetProperty(ref id, value);
    }

    /// <summary>
    /// This stores the recipe's id as a string. It is not a foreign key, so rows stay when their
    /// recipe is deleted.
    /// </summary>
    public string RecipeId {
        get => recipeId;
        set => SetProperty(ref recipeId, value);
    }

    public string Name {
        get => name;
        set => SetProperty(ref name, value);
    }
}
