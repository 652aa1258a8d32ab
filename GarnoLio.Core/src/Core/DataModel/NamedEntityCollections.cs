using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using GarnoLio.Core.Common.Controls;

namespace GarnoLio.Core.DataModel
{
    /// <summary>
    /// The courses in use, loaded once and kept current from Course's data-updated event.
    /// </summary>
    public class CourseCollection : IEditableList<Course>
    {
        private static CourseCollection instance;
        public static CourseCollection Instance => instance ?? (instance = new CourseCollection());

        public ObservableCollection<Course> List { get; }

        public event Action CollectionUpdatedEvent;

        /// <summary>
        /// Called by SyncManager once a sync has brought changes, since sync writes don't raise the
        /// event. A collection not loaded yet has no listeners.
        /// </summary>
        public static void RaiseCollectionUpdatedEvent() => instance?.CollectionUpdatedEvent?.Invoke();

        private CourseCollection()
        {
            List = new ObservableCollection<Course>(new CourseRepository().GetAllExceptDeleted().OrderBy(c => c.Name, StringComparer.CurrentCultureIgnoreCase));
            Course.OnDataUpdatedEvent += (course, previousCourse, raiseCollectionUpdatedEvent) =>
            {
                NamedEntityList.Update(List, course, c => c.Id, !course.IsDeleted, c => c.Name);
                if (raiseCollectionUpdatedEvent)
                {
                    CollectionUpdatedEvent?.Invoke();
                }
            };
        }

        /// <summary>
        /// The names, sorted ignoring case.
        /// </summary>
        public List<string> Names => List.Select(c => c.Name).ToList();

        public Course GetById(string id) => List.FirstOrDefault(c => c.Id == id);

        public bool ContainsName(string name) => List.Any(c => string.Equals(c.Name, name, StringComparison.CurrentCultureIgnoreCase));

        public Task CreateItem(string name) => Course.AddNew(name);
    }

    /// <summary>
    /// The categories in use, loaded once and kept current from Category's data-updated event.
    /// </summary>
    public class CategoryCollection : IEditableList<Category>
    {
        private static CategoryCollection instance;
        public static CategoryCollection Instance => instance ?? (instance = new CategoryCollection());

        public ObservableCollection<Category> List { get; }

        public event Action CollectionUpdatedEvent;

        /// <summary>
        /// Called by SyncManager once a sync has brought changes, since sync writes don't raise the
        /// event. A collection not loaded yet has no listeners.
        /// </summary>
        public static void RaiseCollectionUpdatedEvent() => instance?.CollectionUpdatedEvent?.Invoke();

        private CategoryCollection()
        {
            List = new ObservableCollection<Category>(new CategoryRepository().GetAllExceptDeleted().OrderBy(c => c.Name, StringComparer.CurrentCultureIgnoreCase));
            Category.OnDataUpdatedEvent += (category, previousCategory, raiseCollectionUpdatedEvent) =>
            {
                NamedEntityList.Update(List, category, c => c.Id, !category.IsDeleted, c => c.Name);
                if (raiseCollectionUpdatedEvent)
                {
                    CollectionUpdatedEvent?.Invoke();
                }
            };
        }

        public List<string> Names => List.Select(c => c.Name).ToList();

        public Category GetById(string id) => List.FirstOrDefault(c => c.Id == id);

        public bool ContainsName(string name) => List.Any(c => string.Equals(c.Name, name, StringComparison.CurrentCultureIgnoreCase));

        public Task CreateItem(string name) => Category.AddNew(name);
    }

    /// <summary>
    /// The user's recipe collections, loaded once and kept current from Collection's data-updated
    /// event.
    /// </summary>
    public class CollectionCollection : IEditableList<Collection>
    {
        private static CollectionCollection instance;
        public static CollectionCollection Instance => instance ?? (instance = new CollectionCollection());

        public ObservableCollection<Collection> List { get; }

        public event Action CollectionUpdatedEvent;

        /// <summary>
        /// Called by SyncManager once a sync has brought changes, since sync writes don't raise the
        /// event. A collection not loaded yet has no listeners.
        /// </summary>
        public static void RaiseCollectionUpdatedEvent() => instance?.CollectionUpdatedEvent?.Invoke();

        private CollectionCollection()
        {
            List = new ObservableCollection<Collection>(new CollectionRepository().GetAllExceptDeleted().OrderBy(c => c.Name, StringComparer.CurrentCultureIgnoreCase));
            Collection.OnDataUpdatedEvent += (collection, previousCollection, raiseCollectionUpdatedEvent) =>
            {
                NamedEntityList.Update(List, collection, c => c.Id, !collection.IsDeleted, c => c.Name);
                if (raiseCollectionUpdatedEvent)
                {
                    CollectionUpdatedEvent?.Invoke();
                }
            };
        }

        public List<string> Names => List.Select(c => c.Name).ToList();

        public Collection GetById(string id) => List.FirstOrDefault(c => c.Id == id);

        public bool ContainsName(string name) => List.Any(c => string.Equals(c.Name, name, StringComparison.CurrentCultureIgnoreCase));

        public Task CreateItem(string name) => Collection.AddNew(name);
    }

    /// <summary>
    /// Keeps a loaded list in step with one saved or deleted entity.
    /// </summary>
    internal static class NamedEntityList
    {
        /// <summary>
        /// The stored copy (found by Id) is removed, and the entity put back in name order unless
        /// it is deleted, hidden or was removed from the database.
        /// </summary>
        public static void Update<T>(IList<T> list, T entity, Func<T, string> getId, bool keep, Func<T, string> sortKey)
        {
            var id = getId(entity);
            var existing = list.FirstOrDefault(e => getId(e) == id);
            if (existing != null)
            {
                list.Remove(existing);
            }

            if (keep)
            {
                var index = 0;
                while (index < list.Count && StringComparer.CurrentCultureIgnoreCase.Compare(sortKey(list[index]), sortKey(entity)) <= 0)
                {
                    index++;
                }

                list.Insert(index, entity);
            }
        }
    }
}
