using GarnoLio.Core.Common;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace GarnoLio.Core.DataModel
{
    /// <summary>
    /// The meals not deleted, loaded once and kept current from Meal's data-updated event, and the
    /// meal planner's calendar: a week or a month around CurrentDate.
    /// </summary>
    public class MealCollection
    {
        private static MealCollection instance;
        public static MealCollection Instance => instance ?? (instance = new MealCollection());

        public List<Meal> List { get; }

        /// <summary>
        /// Raised after a change saved in the app has been applied to List.
        /// </summary>
        public event Action CollectionUpdatedEvent;

        /// <summary>
        /// Called by SyncManager once a sync has brought changes, since sync writes don't raise the
        /// event. A collection not loaded yet has no listeners.
        /// </summary>
        public static void RaiseCollectionUpdatedEvent() => instance?.CollectionUpdatedEvent?.Invoke();

        private MealCollection()
        {
            List = new MealRepository().GetAll(m => m.IsDeleted == false);
            Meal.OnDataUpdatedEvent += OnMealDataUpdated;
            CurrentDate = DateTime.Today;
        }

        /// <summary>
        /// A day of the week or month the calendar shows.
        /// </summary>
        public DateTime CurrentDate { get; set; }

        public MealPlannerCalendarType CalendarType
        {
            get => AppSettings.MealPlannerCalendarType;
            set => AppSettings.MealPlannerCalendarType = value;
        }

        public DayOfWeek FirstDayOfWeek
        {
            get => AppSettings.MealPlannerFirstDayOfWeek;
            set => AppSettings.MealPlannerFirstDayOfWeek = value;
        }

        /// <summary>
        /// The first day shown: the start of the week of CurrentDate, or of the first of its month,
        /// so the month's grid has whole weeks in its seven columns.
        /// </summary>
        public DateTime CalendarStartDate
        {
            get
            {
                var date = CalendarType == MealPlannerCalendarType.Monthly ? new DateTime(CurrentDate.Year, CurrentDate.Month, 1) : CurrentDate.Date;
                var offset = ((int)date.DayOfWeek - (int)FirstDayOfWeek + 7) % 7;
                return date.AddDays(-offset);
            }
        }

        /// <summary>
        /// The last day shown: the end of the week, or of the week of the month's last day.
        /// </summary>
        public DateTime CalendarEndDate
        {
            get
            {
                if (CalendarType == MealPlannerCalendarType.Monthly)
                {
                    var lastOfMonth = new DateTime(CurrentDate.Year, CurrentDate.Month, 1).AddMonths(1).AddDays(-1);
                    return lastOfMonth.AddDays(((int)FirstDayOfWeek + 6 - (int)lastOfMonth.DayOfWeek) % 7);
                }

                return CalendarStartDate.AddDays(6);
            }
        }

        /// <summary>
        /// The days shown, e.g. "7 Dec - 13 Dec" for a week or "December 2026" for a month.
        /// </summary>
        public string CalendarShortDateDescription => CalendarType == MealPlannerCalendarType.Monthly
            ? CurrentDate.ToString("MMMM yyyy")
            : string.Format("{0:%d MMM} - {1:%d MMM}", CalendarStartDate, CalendarEndDate);

        /// <summary>
        /// The meals of one day, by meal time.
        /// </summary>
        public List<Meal> GetMealsForDate(DateTime date)
        {
            return List.Where(m => m.MealDate.Date == date.Date).OrderBy(m => m.MealTime).ThenBy(m => m.Title).ToList();
        }

        /// <summary>
        /// The colours of the meals of one day, for the calendar's markers.
        /// </summary>
        public List<PortableColor> GetMealColoursForDate(DateTime date)
        {
            return GetMealsForDate(date).Select(m => m.MealTypeColor).ToList();
        }

        /// <summary>
        /// One group per day shown, each with that day's meals, none selected.
        /// </summary>
        public ObservableCollection<MealDayGroup> GetMealDayGroups()
        {
            var groups = new ObservableCollection<MealDayGroup>();
            var index = 0;
            for (var date = CalendarStartDate; date <= CalendarEndDate; date = date.AddDays(1))
            {
                groups.Add(new MealDayGroup
                {
                    Date = date,
                    FormattedDate = Formatting.CalendarFormattedDate(date, index, CalendarType),
                    Meals = new ObservableCollection<SelectableObject<Meal>>(GetMealsForDate(date).Select(m => new SelectableObject<Meal> { Value = m }))
                });
                index++;
            }

            return groups;
        }

        public static void UnselectAllMeals(IEnumerable<MealDayGroup> mealDayGroups)
        {
            foreach (var meal in mealDayGroups.SelectMany(mdg => mdg.Meals))
            {
                meal.IsChecked = false;
            }
        }

        private void OnMealDataUpdated(Meal meal, Meal previousMeal, bool raiseCollectionUpdatedEvent)
        {
            List.RemoveAll(m => m.Id == meal.Id);
            if (!meal.IsDeleted)
            {
                List.Add(meal);
            }

            if (raiseCollectionUpdatedEvent)
            {
                CollectionUpdatedEvent?.Invoke();
            }
        }
    }
}
