using GarnoLio.Core.Interface.DataModel;
using GarnoLio.Core.Interface.DataModel.SyncEntities;
using GarnoLio.Core.Sync;
using Sqlite.Core;
using System;
using System.Runtime.Serialization;
using System.Threading.Tasks;

namespace GarnoLio.Core.DataModel
{
    /// <summary>
    /// Stored in the Courses table.
    /// </summary>
    [Table("Courses")]
    public class Course : EntityBase<Course, CourseRepository>
    {
        private string name;
        public string Name
        {
            get => name;
            set => SetProperty(ref name, value);
        }

        public override void CopyFrom(Course course)
        {
            base.CopyFrom(course);

            Name = course.Name;
        }

        /// <summary>
        /// Compares the base sync fields as well as Name, so a difference in version or dirty state
        /// alone makes two courses unequal.
        /// </summary>
        public override bool ValueEquals(Course course)
        {
            return base.ValueEquals(course)

                && Name == course.Name;
        }

        /// <summary>
        /// The entity must be a SyncCourse; any other type throws InvalidCastException.
        /// </summary>
        public override void CopyToSyncEntity(SyncEntityBase syncEntity)
        {
            var course = (SyncCourse)syncEntity;

            CopyToSyncEntityBase(syncEntity);

            course.Name = Name;
        }

        /// <summary>
        /// The entity must be a SyncCourse. VersionNo and IsDirty are not copied from sync.
        /// </summary>
        public override void CopyFromSyncEntity(SyncEntityBase syncEntity)
        {
            var completeRecipe = (SyncCourse)syncEntity;

            CopyFromSyncEntityBase(syncEntity);

            Name = completeRecipe.Name;
        }

        // Raised on the UI thread whenever a course is inserted, updated or deleted.
        [IgnoreDataMember]
        public static DataUpdated OnDataUpdatedEvent;

        /// <summary>
        /// Id is left empty, so SaveChanges inserts it with a new GUID.
        /// </summary>
        public static async Task AddNew(string name)
        {
            var course = new Course()
            {
                Name = name
            };

            await course.SaveChanges();
        }

        /// <summary>
        /// A soft delete: the course is flagged and saved, so the deletion can be synced.
        /// </summary>
        public async Task DeleteCourse()
        {
            IsDeleted = true;
            await SaveChanges();
        }

        /// <summary>
        /// Saved before the recipes are updated; originalCourse gives the old values, so matching
        /// recipes can be found and changed.
        /// </summary>
        public async Task SaveCourseFromEdit(Course originalCourse)
        {
            await SaveChanges();

            // This will update all associated recipes.
            await RecipeCollection.Instance.UpdateRecipeCourses(originalCourse, this);
        }

        public async Task DeleteCourseFromEdit()
        {
            await DeleteCourse();

            // This will update all associated recipes.
            await RecipeCollection.Instance.RemoveRecipeCourses(this);
        }

        /// <summary>
        /// Runs only for changes made in the UI: it marks the course dirty and raises the
        /// data-updated event, while sync writes go through InsertOrUpdateFromSync and
        /// DeleteFromSync.
        /// </summary>
        public async Task SaveChanges()
        {
            var courseRepository = new CourseRepository();

            using (ISQLiteConnection db = courseRepository.BeginTransaction())
            {
                // Update the last modified version in the database before saving.
                // This guarantees that if we sync we'll be using the latest state of the database.
                // We'll only do this when the object is saved straight from the UI, since LastModified is set by sync manager during syncs.
                LastModified = courseRepository.GetCurrentLastModified(Id);

                // Set the dirty flag.
                IsDirty = true;

                // We should always save an object when it's freshly deleted in the UI.
                // When it's loaded from the dirty list we should check whether an object has ever been synced before.
                // It's a deleted object coming from the dirty list, LastModified is only populated after a sync.
                // If it's never been synced there's no need to save it in its deleted state, we can do a hard delete from the database.
                if (!IsDeleted || IsDeleted && LastModified != null)
                    await InsertOrUpdate(db, true);
                else
                    await Delete(db, true);

                // Committed before the sync is queued, so the sync sees the saved state.
                courseRepository.Commit(db);
            }

            // Queue up a sync to run - don't wait for it to finish.
            SyncManager.Instance.QueueCourseSync(syncIfPreviouslyRun: false);
        }

        /// <summary>
        /// Writes a course received from sync without setting IsDirty, so it is not sent back as a
        /// local change.
        /// </summary>
        public async override Task InsertOrUpdateFromSync()
        {
            var courseRepository = new CourseRepository();

            using (ISQLiteConnection db = courseRepository.BeginTransaction())
            {
                await InsertOrUpdate(db, false);
                courseRepository.Commit(db);
            }
        }

        /// <summary>
        /// previousVersion is null when the course was newly inserted.
        /// </summary>
        public async Task InsertOrUpdate(ISQLiteConnection db, bool raiseDataUpdatedEvent)
        {
            var previousVersion = InsertOrUpdate(db);

            // Raise an event so anything that's listening for the course being updated can update itself.
            if (OnDataUpdatedEvent != null)
                await ServiceLocator.UIDispatcher.InvokeOnUI(() =>
                    OnDataUpdatedEvent(this, previousVersion, raiseDataUpdatedEvent));
        }

        public override async Task DeleteFromSync()
        {
            var courseRepository = new CourseRepository();

            using (ISQLiteConnection db = courseRepository.BeginTransaction())
            {
                await Delete(db, false);
                courseRepository.Commit(db);
            }
        }

        /// <summary>
        /// previousItem is null if no stored row matched Id.
        /// </summary>
        public async Task Delete(ISQLiteConnection db, bool raiseDataUpdatedEvent)
        {
            var previousItem = Delete(db);

            // Raise an event so anything that's listening for the course being deleted can update itself.
            if (OnDataUpdatedEvent != null)
                await ServiceLocator.UIDispatcher.InvokeOnUI(() => 
                    OnDataUpdatedEvent(this, previousItem, raiseDataUpdatedEvent));
        }

        /// <summary>
        /// previousCourse is null for a new course. raiseCollectionUpdatedEvent is true for UI
        /// saves and false for sync writes.
        /// </summary>
        public delegate void DataUpdated(Course course, Course previousCourse, bool raiseCollectionUpdatedEvent);
    }
}
