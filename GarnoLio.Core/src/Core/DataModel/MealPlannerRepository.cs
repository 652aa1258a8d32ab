/*
 * Repository for MealPlanner entities; all of its behaviour comes from RepositoryBase.
 */
namespace GarnoLio.Core.DataModel
{
    public class MealPlannerRepository : RepositoryBase<MealPlanner, MealPlannerRepository>
    {
    }
}
