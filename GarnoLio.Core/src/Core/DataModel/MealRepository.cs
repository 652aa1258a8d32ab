/*
 * Repository for Meal entities; all of its behaviour comes from RepositoryBase.
 */
namespace GarnoLio.Core.DataModel
{
    public class MealRepository : RepositoryBase<Meal, MealRepository>
    {
    }
}
