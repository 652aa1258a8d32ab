/*
 * A persisted, syncable meal type stored in the MealTypes table: a name, a time of day in minutes,
 * a palette colour index and a hidden flag. User edits go through SaveChanges, which refreshes
 * LastModified, marks the row dirty, writes it inside a transaction and then queues a meal type
 * sync. Rows arriving from sync use InsertOrUpdateFromSync or DeleteFromSync instead, which change
 * neither flag nor queue a sync. Every write hands the new and previous versions to the static
 * OnDataUpdatedEvent on the UI thread.
 */
using GarnoLio.Core.Common;
using GarnoLio.Core.Interface.DataModel;
using GarnoLio.Core.Interface.DataModel.SyncEntities;
using GarnoLio.Core.Sync;
using Localization.Core;
using Sqlite.Core;
using System;
using System.Runtime.Serialization;
using System.Threading.Tasks;

namespace GarnoLio.Core.DataModel
{
    [Table("MealTypes")]
    public class MealType : EntityBase<MealType, MealTypeRepository>
    {
		/// <summary>
		/// Listeners receive this item, the stored version from before the write, and a flag passed
		/// through from the caller: true from SaveChanges and false from the sync paths.
		/// </summary>
		public delegate void DataUpdated(MealType mealType, MealType previousMealType, bool raiseCollectionUpdatedEvent);

		/// <summary>
		/// A static delegate shared by all instances and left out of serialization; any handler
		/// attached here sees writes from every MealType.
		/// </summary>
		[IgnoreDataMember]
		public static DataUpdated OnDataUpdatedEvent;

        private bool isHidden;
		public bool IsHidden
        {
            get { return isHidden; }
            set { SetProperty(ref isHidden, value); }
        }

		private string name;
		public string Name
		{
            get { return name; }
            set { SetProperty(ref name, value); }
		}

		private int mealTime;
		public int MealTime
		{
            get { return mealTime; }
            set { SetProperty(ref mealTime, value); }
		}

		/// <summary>
		/// An index into MealTypeData.MealTypeColours; MealTypeColour turns any index outside that
		/// list into black.
		/// </summary>
		private int colour;
		public int Colour
        {
            get { return colour; }
            set { SetProperty(ref colour, value); }
		}

		/// <summary>
		/// Derived from MealTime and skipped by both the table mapping and serialization, so it is
		/// never stored.
		/// </summary>
		[Ignore]
		[IgnoreDataMember]
		public string MealTimeFormatted
		{
			get { return Formatting.FormatMealTime(MealTime); }
		}

        [Ignore]
		[IgnoreDataMember]
		public PortableColor MealTypeColour
		{
            get { return MealTypeData.MealTypeColour(Colour); }
        }

        /// <summary>
        /// Base fields are copied first, then the four meal type fields. A new persisted field must
        /// be added here, in ValueEquals, and in both sync copy methods.
        /// </summary>
        public override void CopyFrom(MealType mealType)
        {
            base.CopyFrom(mealType);

            IsHidden = mealType.IsHidden;
            Name = mealType.Name;
            MealTime = mealType.MealTime;
            Colour = mealType.Colour;
        }

        public override bool ValueEquals(MealType mealType)
        {
            return
                base.ValueEquals(mealType) &&
                this.IsHidden == mealType.IsHidden &&
                this.Name == mealType.Name &&
                this.MealTime == mealType.MealTime &&
                this.Colour == mealType.Colour;
        }

        public override void CopyToSyncEntity(SyncEntityBase syncEntity)
        {
            // The cast requires a SyncMealType; any other non-null subtype throws
            // InvalidCastException.
            SyncMealType sync = (SyncMealType) syncEntity;

            CopyToSyncEntityBase(syncEntity);
            sync.IsHidden = this.IsHidden;
            sync.Name = this.Name;
			sync.MealTime = this.MealTime;
			sync.Colour = this.Colour;
        }

        public override void CopyFromSyncEntity(SyncEntityBase syncEntity)
        {
            SyncMealType sync = (SyncMealType) syncEntity;

            CopyFromSyncEntityBase(syncEntity);
            IsHidden = sync.IsHidden;
            Name = sync.Name;
			MealTime = sync.MealTime;
			Colour = sync.Colour;
        }

		/// <summary>
		/// IsHidden and Colour stay at their defaults, so a new type is visible and uses palette
		/// index 0; 720 minutes is 12:00.
		/// </summary>
		public static MealType CreateNewMealType(string name)
		{
			return new MealType
			{
				Name = name,
				MealTime = 720 // 12.00pm - default to midday
			};
		}

		/// <summary>
		/// Save to the database.
		/// </summary>
		/// <returns>The asynchronous task.</returns>
		public async Task SaveMealTypeFromEdit()
		{
			await SaveChanges();
		}

		/// <summary>
		/// Hide the meal type and save it to the database.
		/// </summary>
		/// <returns>The asynchronous task.</returns>
		public async Task DeleteMealTypeFromEdit()
		{
			await HideMealType();
		}

        /// <summary>
        /// A soft delete: the row is kept with IsHidden set and goes through the normal save path,
        /// which also queues a sync.
        /// </summary>
        private async Task HideMealType()
        {
            IsHidden = true;
            await SaveChanges();
        }

        public async Task SaveChanges()
        {
            MealTypeRepository repository = new MealTypeRepository();

            using (var db = repository.BeginTransaction())
            {
                // Reloaded from the stored row, so a null value means this Id has never been
                // written to the database.
                LastModified = repository.GetCurrentLastModified(Id);
                IsDirty = true;

				// only insert if this is a not a deleted item that has never been saved to db before
				if (!IsDeleted || (IsDeleted && LastModified.HasValue)) {
                	await InsertOrUpdate(db, raiseDataUpdatedEvent: true);
				} else {
					// Reached only for an item that is flagged deleted and has no stored row.
					await Delete(db, raiseDataUpdatedEvent: true);
				}

                repository.Commit(db);
            }

            // Runs after the transaction has committed. Only this edit path queues a sync; writes
            // that come from sync do not.
            SyncManager.Instance.QueueMealTypeSync(false);
        }

        /// <summary>
        /// Unlike SaveChanges, this leaves LastModified and IsDirty as received and passes false to
        /// listeners.
        /// </summary>
        public override async Task InsertOrUpdateFromSync()
        {
			MealTypeRepository repository = new MealTypeRepository();

			using (var db = repository.BeginTransaction())
			{
				await InsertOrUpdate(db, raiseDataUpdatedEvent: false);
				repository.Commit(db);
			}
        }

        /// <summary>
        /// base.InsertOrUpdate returns the previously stored version. The handler is awaited on the
        /// UI thread, so the caller's transaction stays uncommitted until every listener has
        /// returned.
        /// </summary>
        public async Task InsertOrUpdate(ISQLiteConnection db, bool raiseDataUpdatedEvent)
        {
            MealType previousVersion = base.InsertOrUpdate(db);

            if (OnDataUpdatedEvent != null)
            {
                await ServiceLocator.UIDispatcher.InvokeOnUI(() => OnDataUpdatedEvent(this, previousVersion, raiseDataUpdatedEvent));
            }
        }

        public override async Task DeleteFromSync()
        {
			MealTypeRepository repository = new MealTypeRepository();

			using (var db = repository.BeginTransaction())
			{
				await Delete(db, false);
				repository.Commit(db);
			}
        }

        /// <summary>
        /// Mirrors InsertOrUpdate: base.Delete returns the removed version, which is passed to
        /// listeners on the UI thread before the caller commits.
        /// </summary>
        public async Task Delete(ISQLiteConnection db, bool raiseDataUpdatedEvent)
        {
            MealType previousItem = base.Delete(db);

			if (OnDataUpdatedEvent != null)
            {
                await ServiceLocator.UIDispatcher.InvokeOnUI(() => OnDataUpdatedEvent(this, previousItem, raiseDataUpdatedEvent));
            }
        }
    }
}
