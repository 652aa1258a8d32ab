/*
 * Repository for MealType entities; all of its behaviour comes from RepositoryBase.
 */
namespace GarnoLio.Core.DataModel
{
    public class MealTypeRepository : RepositoryBase<MealType, MealTypeRepository>
    {
    }
}
