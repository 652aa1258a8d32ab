/*
 * Stores meal planner entries in SQLite and keeps them in step with the in-memory meal list and
 * with sync. Edits made in the app go through SaveAllChanges, which writes each meal in one
 * transaction, marks it dirty, and queues a meal planner sync after the commit. Writes coming from
 * sync use InsertOrUpdateFromSync and DeleteFromSync, which neither mark the meal dirty nor queue
 * a sync. Each write through InsertOrUpdate or Delete raises the static OnDataUpdatedEvent on the
 * UI thread when it has subscribers, passing the version stored before the write; MealCollection
 * uses this to update its List.
 */
using GarnoLio.Core.Interface.DataModel;
using GarnoLio.Core.Interface.DataModel.SyncEntities;
using GarnoLio.Core.Sync;
using Sqlite.Core;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Threading.Tasks;

namespace GarnoLio.Core.DataModel
{
    /// <summary>
    /// A meal in the meal planner: a title (usually a recipe's) on a date, with its meal type's
    /// name, time and colour copied onto it.
    /// </summary>
    [Table("Meals")]
    public class Meal : EntityBase<Meal, MealRepository>
    {
        /// <summary>
        /// The arguments are the meal as now saved, the version returned by the base write (its
        /// state before the write), and whether listeners should also raise their
        /// collection-updated event; sync writes pass false.
        /// </summary>
        public delegate void DataUpdated(Meal meal, Meal previousMeal, bool raiseCollectionUpdatedEvent);

        /// <summary>
        /// Static, so it is shared by all meals, and [IgnoreDataMember] keeps it out of
        /// serialization; MealCollection subscribes once, when it is first built.
        /// </summary>
        [IgnoreDataMember]
        public static DataUpdated OnDataUpdatedEvent;

        private DateTime mealDate;
        /// <summary>
        /// The day of the meal; its time of day is not used.
        /// </summary>
        public DateTime MealDate { get => mealDate; set => SetProperty(ref mealDate, value); }

        private int mealTime;
        /// <summary>
        /// Minutes after midnight.
        /// </summary>
        public int MealTime { get => mealTime; set => SetProperty(ref mealTime, value); }

        private string mealTypeName;
        public string MealTypeName { get => mealTypeName; set => SetProperty(ref mealTypeName, value); }

        private string title;
        public string Title { get => title; set => SetProperty(ref title, value); }

        private int colour;
        /// <summary>
        /// Index into MealTypeData.MealTypeColours.
        /// </summary>
        public int Colour { get => colour; set => SetProperty(ref colour, value); }

        private string scale;
        /// <summary>
        /// The recipe scale for this meal, e.g. "1" or "2".
        /// </summary>
        public string Scale { get => scale; set => SetProperty(ref scale, value); }

        private string notes;
        /// <summary>
        /// The user's notes on the meal.
        /// </summary>
        public string Notes { get => notes; set => SetProperty(ref notes, value); }

        /// <summary>
        /// This is not a table column ([Ignore]) and is not serialized; it is derived from Colour
        /// on each read, so changing Colour changes it.
        /// </summary>
        [Ignore]
        [IgnoreDataMember]
        public PortableColor MealTypeColor => MealTypeData.MealTypeColour(Colour);

        public override void CopyFrom(Meal meal)
        {
            // The base part is copied first and the fields below are Meal's own; a field added to
            // Meal must be added here, in ValueEquals and in both sync copies.
            base.CopyFrom(meal);

            MealDate = meal.MealDate;
            MealTime = meal.MealTime;
            MealTypeName = meal.MealTypeName;
            Title = meal.Title;
            Colour = meal.Colour;
            Scale = meal.Scale;
            Notes = meal.Notes;
        }

        public override bool ValueEquals(Meal meal)
        {
            // Strings are compared ordinally, so a Scale of "1" and one of "1.0" count as
            // different.
            return base.ValueEquals(meal)
                && MealDate == meal.MealDate
                && MealTime == meal.MealTime
                && MealTypeName == meal.MealTypeName
                && Title == meal.Title
                && Colour == meal.Colour
                && Scale == meal.Scale
                && Notes == meal.Notes;
        }

        public override void CopyToSyncEntity(SyncEntityBase syncEntity)
        {
            // Throws InvalidCastException if it is given any other sync entity type.
            var sync = (SyncMeal)syncEntity;

            CopyToSyncEntityBase(syncEntity);

            sync.MealDate = MealDate;
            sync.MealTime = MealTime;
            sync.MealTypeName = MealTypeName;
            sync.Title = Title;
            sync.Colour = Colour;
            sync.Scale = Scale;
            sync.Notes = Notes;
        }

        public override void CopyFromSyncEntity(SyncEntityBase syncEntity)
        {
            var sync = (SyncMeal)syncEntity;

            CopyFromSyncEntityBase(syncEntity);

            MealDate = sync.MealDate;
            MealTime = sync.MealTime;
            MealTypeName = sync.MealTypeName;
            Title = sync.Title;
            Colour = sync.Colour;
            Scale = sync.Scale;
            Notes = sync.Notes;
        }

        /// <summary>
        /// Saves new meals in one transaction; null entries (days with no meal found) are skipped.
        /// </summary>
        public static async Task AddMeals(IEnumerable<Meal> meals)
        {
            await SaveAllChanges(meals, true);
        }

        public async Task SaveChanges()
        {
            await SaveAllChanges(new List<Meal> { this }, true);
        }

        /// <summary>
        /// A soft delete, so the deletion can be synced.
        /// </summary>
        public async Task DeleteMeal()
        {
            IsDeleted = true;
            await SaveChanges();
        }

        /// <summary>
        /// Saves changes made in the app: each meal is marked dirty, a deleted meal never synced is
        /// removed outright, and a meal sync is queued after the commit.
        /// </summary>
        public static async Task SaveAllChanges(IEnumerable<Meal> meals, bool raiseDataUpdatedEvent)
        {
            var repository = new MealRepository();

            using (var db = repository.BeginTransaction())
            {
                foreach (var meal in meals)
                {
                    if (meal == null)
                    {
                        continue;
                    }

                    // LastModified is taken from the repository for this Id, not from the meal
                    // held in memory.
                    meal.LastModified = repository.GetCurrentLastModified(meal.Id);
                    meal.IsDirty = true;

                    // This reduces to keeping the row unless the meal is deleted and has no
                    // LastModified. A deleted meal that has a LastModified value is written with
                    // IsDeleted set, so the deletion stays in the table.
                    if (!meal.IsDeleted || (meal.IsDeleted && meal.LastModified.HasValue))
                    {
                        await meal.InsertOrUpdate(db, raiseDataUpdatedEvent);
                    }
                    else
                    {
                        await meal.Delete(db, raiseDataUpdatedEvent);
                    }
                }

                // If any write throws, Commit and the sync queued below are both skipped.
                repository.Commit(db);
            }

            SyncManager.Instance.QueueMealPlannerSync(false);
        }

        public override async Task InsertOrUpdateFromSync()
        {
            var repository = new MealRepository();

            using (var db = repository.BeginTransaction())
            {
                // Passing false means MealCollection still updates its List but raises no
                // CollectionUpdatedEvent; SyncManager raises it once for the whole sync.
                await InsertOrUpdate(db, false);
                repository.Commit(db);
            }
        }

        public async Task InsertOrUpdate(ISQLiteConnection db, bool raiseDataUpdatedEvent)
        {
            // The base write returns the version that was stored before it, and that version is
            // passed to the event as previousMeal.
            var previousVersion = InsertOrUpdate(db);

            if (OnDataUpdatedEvent != null)
            {
                // Listeners run on the UI thread and are awaited, so within SaveAllChanges each
                // meal's event has run before the next meal is written.
                await ServiceLocator.UIDispatcher.InvokeOnUI(() => OnDataUpdatedEvent(this, previousVersion, raiseDataUpdatedEvent));
            }
        }

        public override async Task DeleteFromSync()
        {
            var repository = new MealRepository();

            using (var db = repository.BeginTransaction())
            {
                await Delete(db, false);
                repository.Commit(db);
            }
        }

        public async Task Delete(ISQLiteConnection db, bool raiseDataUpdatedEvent)
        {
            var previousItem = Delete(db);

            if (OnDataUpdatedEvent != null)
            {
                await ServiceLocator.UIDispatcher.InvokeOnUI(() => OnDataUpdatedEvent(this, previousItem, raiseDataUpdatedEvent));
            }
        }
    }
}
