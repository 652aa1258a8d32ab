/*
 * Plain holder of public fields with no logic; any field left unset keeps its type default.
 */
namespace GarnoLio.Core.DataModel
{
    public class CoursePageNavigationParameters
    {
        public CoursePageMode CoursePageMode;
        public CollectionType CollectionType;
        public string Collection;

        public RecipeGroupType RecipeGroupType;
        public string CourseOrCategory;

        public bool IsFavourite;
    }
}
