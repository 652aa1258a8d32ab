/*
 * Persisted entry, in table CookbookItems, for one position in a cookbook's contents: a recipe
 * reference, a chapter or a text page. Setters go through SetProperty so bindings are notified,
 * and Description is derived from ItemType at read time. Clone, CopyFrom and ValueEquals all work
 * on the six stored fields, while the sync conversion carries only four of them.
 */
using System.Runtime.Serialization;
using GarnoLio.Core.Interface.DataModel.SyncEntities;
using Localization.Core;
using GarnoLio.Core.Common;
using Sqlite.Core;

namespace GarnoLio.Core.DataModel
{
    [Table("CookbookItems")]
    public class CookbookItem : BindableBase
    {
        private int id;
        private string cookbookId;
        private int position;
        private CookbookItemType itemType;
        private string recipeId;
        private string title;

        [PrimaryKey, AutoIncrement]
        public int Id
        {
            get => id;
            set => SetProperty(ref id, value);
        }

        public string CookbookId
        {
            get => cookbookId;
            set => SetProperty(ref cookbookId, value);
        }

        public int Position
        {
            get => position;
            set => SetProperty(ref position, value);
        }

        public CookbookItemType ItemType
        {
            get => itemType;
            set => SetProperty(ref itemType, value);
        }

        public string RecipeId
        {
            get => recipeId;
            set => SetProperty(ref recipeId, value);
        }

        public string Title
        {
            get => title;
            set
            {
                // Description is raised as well because chapter and text page items show Title as
                // their description.
                SetProperty(ref title, value);
                OnPropertyChanged(nameof(Description));
            }
        }

        /// <summary>
        /// Computed on every read and kept out of the table and serialized data; a recipe item
        /// looks up RecipeId in the shared RecipeCollection and gives an empty string if no recipe
        /// is found, and any unknown ItemType also gives an empty string.
        /// </summary>
        [Ignore, IgnoreDataMember]
        public string Description
        {
            get
            {
                switch (ItemType)
                {
                    case CookbookItemType.Recipe:
                        var recipe = RecipeCollection.Instance.GetById(RecipeId);
                        return recipe?.Title ?? string.Empty;
                    case CookbookItemType.Chapter:
                        return Title;
                    case CookbookItemType.TextPage:
                        return Title;
                    default:
                        return string.Empty;
                }
            }
        }

        public CookbookItem Clone()
        {
            var clone = new CookbookItem();
            clone.CopyFrom(this);
            return clone;
        }

        /// <summary>
        /// Copies all six stored fields, Id included, through the property setters, so change
        /// notifications fire on the target.
        /// </summary>
        public void CopyFrom(CookbookItem cookbookItem)
        {
            this.Id = cookbookItem.Id;
            this.CookbookId = cookbookItem.CookbookId;
            this.Position = cookbookItem.Position;
            this.ItemType = cookbookItem.ItemType;
            this.RecipeId = cookbookItem.RecipeId;
            this.Title = cookbookItem.Title;
        }

        /// <summary>
        /// True only when all six stored fields match; the computed Description is not compared.
        /// </summary>
        public bool ValueEquals(CookbookItem cookbookItem)
        {
            return (this.Id == cookbookItem.Id) &&
                (this.CookbookId == cookbookItem.CookbookId) &&
                (this.Position == cookbookItem.Position) &&
                (this.ItemType == cookbookItem.ItemType) &&
                (this.RecipeId == cookbookItem.RecipeId) &&
                (this.Title == cookbookItem.Title);
        }

        /// <summary>
        /// Only Position, ItemType (as its int value), RecipeId and Title are carried; Id and
        /// CookbookId stay local.
        /// </summary>
        public SyncCookbookItem ToSyncEntity()
        {
            return new SyncCookbookItem
            {
                Position = this.Position,
                ItemType = (int)this.ItemType,
                RecipeId = this.RecipeId,
                Title = this.Title
            };
        }

        /// <summary>
        /// The int is cast back without a range check, so an unknown value becomes an ItemType that
        /// Description treats as empty; Id stays 0 and CookbookId null until set.
        /// </summary>
        public static CookbookItem FromSyncEntity(SyncCookbookItem syncCookbookItem)
        {
            return new CookbookItem
            {
                Position = syncCookbookItem.Position,
                ItemType = (CookbookItemType)syncCookbookItem.ItemType,
                RecipeId = syncCookbookItem.RecipeId,
                Title = syncCookbookItem.Title
            };
        }
    }
}
