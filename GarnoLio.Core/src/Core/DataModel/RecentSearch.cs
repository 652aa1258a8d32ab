using System;
using System.Collections.ObjectModel;
using System.Linq;

namespace GarnoLio.Core.DataModel
{
    /// <summary>
    /// A search the user ran, kept so it can be run again; a pinned one stays in the list.
    /// </summary>
    public class RecentSearch
    {
        public string Description { get; set; }

        public bool IsPinned { get; set; }
    }

    /// <summary>
    /// The recent searches, pinned ones first, then the latest first; kept in
    /// AppSettings.RecentSearches as lines of "1|text" (pinned) or "0|text".
    /// </summary>
    public class RecentSearchCollection
    {
        public const int MaximumUnpinnedSearches = 10;

        private static RecentSearchCollection instance;
        public static RecentSearchCollection Instance => instance ?? (instance = new RecentSearchCollection());

        public ObservableCollection<RecentSearch> RecentSearches { get; }

        private RecentSearchCollection()
        {
            RecentSearches = new ObservableCollection<RecentSearch>(AppSettings.RecentSearches
                .Split(new[] { '\n' }, StringSplitOptions.RemoveEmptyEntries)
                .Where(l => l.Length > 2)
                .Select(l => new RecentSearch { IsPinned = l[0] == '1', Description = l.Substring(2) }));
        }

        /// <summary>
        /// Puts the search at the top of the unpinned ones, dropping the oldest beyond the maximum.
        /// A pinned search of the same text stays where it is.
        /// </summary>
        public void Add(string description)
        {
            description = description?.Replace('\n', ' ').Trim();
            if (string.IsNullOrEmpty(description))
            {
                return;
            }

            var existing = RecentSearches.FirstOrDefault(s => string.Equals(s.Description, description, StringComparison.CurrentCultureIgnoreCase));
            if (existing != null && existing.IsPinned)
            {
                return;
            }

            if (existing != null)
            {
                RecentSearches.Remove(existing);
            }

            RecentSearches.Insert(RecentSearches.Count(s => s.IsPinned), new RecentSearch { Description = description });
            foreach (var old in RecentSearches.Where(s => !s.IsPinned).Skip(MaximumUnpinnedSearches).ToList())
            {
                RecentSearches.Remove(old);
            }

            Save();
        }

        public void Pin(RecentSearch recentSearch)
        {
            RecentSearches.Remove(recentSearch);
            recentSearch.IsPinned = true;
            RecentSearches.Insert(RecentSearches.Count(s => s.IsPinned), recentSearch);
            Save();
        }

        public void Unpin(RecentSearch recentSearch)
        {
            RecentSearches.Remove(recentSearch);
            recentSearch.IsPinned = false;
            RecentSearches.Insert(RecentSearches.Count(s => s.IsPinned), recentSearch);
            Save();
        }

        private void Save()
        {
            AppSettings.RecentSearches = string.Join("\n", RecentSearches.Select(s => (s.IsPinned ? "1|" : "0|") + s.Description));
        }
    }
}
