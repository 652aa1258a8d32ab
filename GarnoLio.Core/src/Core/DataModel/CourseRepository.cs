/*
 * Course repository that adds nothing to RepositoryBase; all its behaviour is inherited.
 */
namespace GarnoLio.Core.DataModel
{
    public class CourseRepository : RepositoryBase<Course, CourseRepository>
    {
    }
}
