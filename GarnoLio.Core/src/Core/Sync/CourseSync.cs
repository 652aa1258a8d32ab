/*
 * Configures the generic entity sync client for courses: a request batch size of 10000, with its
 * last-modified sync mark kept in the AppSettings.LastCourseSyncMaxLastModified setting.
 */
using GarnoLio.Core.DataModel;
using GarnoLio.Core.Interface.DataModel.SyncEntities;
using System;

namespace GarnoLio.Core.Sync
{
    public class CourseSync : EntitySyncClient<Course, SyncCourse, CourseRepository>
    {
        protected override int RequestBatchSize => 10000;

        protected override DateTime LastSyncMaxLastModified
        {
            get => AppSettings.LastCourseSyncMaxLastModified;
            set => AppSettings.LastCourseSyncMaxLastModified = value;
        }
    }
}
