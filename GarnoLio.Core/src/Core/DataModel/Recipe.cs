using GarnoLio.Core.Common;
using GarnoLio.Core.Interface.DataModel;
using GarnoLio.Core.Interface.DataModel.SyncEntities;
using GarnoLio.Core.Sync;
using Localization.Core;
using Sqlite.Core;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading.Tasks;

namespace GarnoLio.Core.DataModel
{
    /// <summary>
    /// A recipe, stored in the Recipes table. Its courses, categories, collections and linked
    /// recipes are rows of their own tables, which RecipeRepository reads and writes with it.
    /// </summary>
    [Table("Recipes")]
    public partial class Recipe : EntityBase<Recipe, RecipeRepository>
    {
        public delegate void DataUpdated(Recipe recipe, Recipe previousRecipe, bool raiseCollectionUpdatedEvent);

        /// <summary>
        /// Raised on the UI thread whenever a recipe is inserted, updated or deleted.
        /// </summary>
        [IgnoreDataMember]
        public static DataUpdated OnDataUpdatedEvent;

        private string title;
        public string Title { get => title; set => SetProperty(ref title, value); }

        private string course;
        /// <summary>
        /// The single course of the first schema versions; a value read from it is moved into
        /// Courses.
        /// </summary>
        public string Course { get => course; set => SetProperty(ref course, value); }

        private string source;
        public string Source { get => source; set => SetProperty(ref source, value); }

        private string servingSize;
        public string ServingSize { get => servingSize; set => SetProperty(ref servingSize, value); }

        private int preparationTime;
        /// <summary>
        /// Minutes; 0 when not known.
        /// </summary>
        public int PreparationTime { get => preparationTime; set => SetProperty(ref preparationTime, value); }

        private int cookingTime;
        /// <summary>
        /// Minutes; 0 when not known.
        /// </summary>
        public int CookingTime { get => cookingTime; set => SetProperty(ref cookingTime, value); }

        private string ingredients;
        /// <summary>
        /// One ingredient per line.
        /// </summary>
        public string Ingredients { get => ingredients; set => SetProperty(ref ingredients, value); }

        private string directions;
        public string Directions { get => directions; set => SetProperty(ref directions, value); }

        private string notes;
        public string Notes { get => notes; set => SetProperty(ref notes, value); }

        private int rating;
        /// <summary>
        /// 0 (not rated) to 5.
        /// </summary>
        public int Rating { get => rating; set => SetProperty(ref rating, value); }

        private bool isFavourite;
        public bool IsFavourite { get => isFavourite; set => SetProperty(ref isFavourite, value); }

        private DateTime? addedDate;
        /// <summary>
        /// UTC time the recipe was first saved.
        /// </summary>
        public DateTime? AddedDate { get => addedDate; set => SetProperty(ref addedDate, value); }

        private byte[] photo;
        /// <summary>
        /// The main photo; null when the recipe has none. The queries that load recipes without
        /// photos fill only HasPhoto, so a stored photo is read on first use.
        /// </summary>
        public byte[] Photo
        {
            get
            {
                if (photo == null && HasPhoto && !string.IsNullOrEmpty(Id))
                {
                    photo = new RecipeRepository().GetPhoto(Id);
                }

                return photo;
            }
            set
            {
                SetProperty(ref photo, value);
                HasPhoto = value != null;
            }
        }

        /// <summary>
        /// The main photo as stored, read afresh and not kept on the recipe, for lists that show
        /// many recipes.
        /// </summary>
        [Ignore]
        [IgnoreDataMember]
        public byte[] PhotoDb => string.IsNullOrEmpty(Id) || photo != null || !HasPhoto ? photo : new RecipeRepository().GetPhoto(Id);

        private bool hasPhoto;
        public bool HasPhoto { get => hasPhoto; set => SetProperty(ref hasPhoto, value); }

        /// <summary>
        /// The photos after the main one, Photo1 to Photo9; null until read.
        /// </summary>
        private byte[][] additionalPhotos;

        /// <summary>
        /// The queries that load recipes without photos leave the photos after the main one
        /// unread; they are read together on first use.
        /// </summary>
        private byte[][] AdditionalPhotoSlots
        {
            get
            {
                if (additionalPhotos == null)
                {
                    additionalPhotos = HasPhoto && !string.IsNullOrEmpty(Id)
                        ? new RecipeRepository().GetAdditionalPhotos(Id)
                        : new byte[MaximumPhotos - 1][];
                }

                return additionalPhotos;
            }
        }

        private byte[] GetAdditionalPhoto(int number)
        {
            return AdditionalPhotoSlots[number - 1];
        }

        /// <summary>
        /// Setting one photo slot (as reading a stored row does) takes the others as read too.
        /// </summary>
        private void SetAdditionalPhoto(int number, byte[] value)
        {
            if (additionalPhotos == null)
            {
                additionalPhotos = new byte[MaximumPhotos - 1][];
            }

            additionalPhotos[number - 1] = value;
            OnPropertyChanged("Photo" + number);
        }

        /// <summary>
        /// A recipe holds the main photo and nine more.
        /// </summary>
        public const int MaximumPhotos = 10;

        public byte[] Photo1 { get => GetAdditionalPhoto(1); set => SetAdditionalPhoto(1, value); }

        public byte[] Photo2 { get => GetAdditionalPhoto(2); set => SetAdditionalPhoto(2, value); }

        public byte[] Photo3 { get => GetAdditionalPhoto(3); set => SetAdditionalPhoto(3, value); }

        public byte[] Photo4 { get => GetAdditionalPhoto(4); set => SetAdditionalPhoto(4, value); }

        public byte[] Photo5 { get => GetAdditionalPhoto(5); set => SetAdditionalPhoto(5, value); }

        public byte[] Photo6 { get => GetAdditionalPhoto(6); set => SetAdditionalPhoto(6, value); }

        public byte[] Photo7 { get => GetAdditionalPhoto(7); set => SetAdditionalPhoto(7, value); }

        public byte[] Photo8 { get => GetAdditionalPhoto(8); set => SetAdditionalPhoto(8, value); }

        public byte[] Photo9 { get => GetAdditionalPhoto(9); set => SetAdditionalPhoto(9, value); }

        /// <summary>
        /// Every photo there is, the main one first.
        /// </summary>
        [Ignore]
        [IgnoreDataMember]
        public List<byte[]> Photos
        {
            get
            {
                var photos = new List<byte[]>();
                if (Photo != null)
                {
                    photos.Add(Photo);
                }

                photos.AddRange(AdditionalPhotoSlots.Where(p => p != null));
                return photos;
            }
        }

        private string shareId;
        public string ShareId
        {
            get => shareId;
            set
            {
                SetProperty(ref shareId, value);
                OnPropertyChanged(nameof(IsShared));
            }
        }

        [Ignore]
        [IgnoreDataMember]
        public bool IsShared => !string.IsNullOrEmpty(ShareId);

        private string nutServingSize;
        public string NutServingSize { get => nutServingSize; set => SetProperty(ref nutServingSize, value); }

        private double? nutCalories;
        public double? NutCalories { get => nutCalories; set => SetProperty(ref nutCalories, value); }

        private double? nutTotalFat;
        public double? NutTotalFat { get => nutTotalFat; set => SetProperty(ref nutTotalFat, value); }

        private double? nutSaturatedFat;
        public double? NutSaturatedFat { get => nutSaturatedFat; set => SetProperty(ref nutSaturatedFat, value); }

        private double? nutCholesterol;
        public double? NutCholesterol { get => nutCholesterol; set => SetProperty(ref nutCholesterol, value); }

        private double? nutSodium;
        public double? NutSodium { get => nutSodium; set => SetProperty(ref nutSodium, value); }

        private double? nutTotalCarbohydrate;
        public double? NutTotalCarbohydrate { get => nutTotalCarbohydrate; set => SetProperty(ref nutTotalCarbohydrate, value); }

        private double? nutDietaryFiber;
        public double? NutDietaryFiber { get => nutDietaryFiber; set => SetProperty(ref nutDietaryFiber, value); }

        private double? nutSugars;
        public double? NutSugars { get => nutSugars; set => SetProperty(ref nutSugars, value); }

        private double? nutProtein;
        public double? NutProtein { get => nutProtein; set => SetProperty(ref nutProtein, value); }

        private List<string> courses = new List<string>();
        [Ignore]
        public List<string> Courses { get => courses; set => SetProperty(ref courses, value); }

        private List<string> categories = new List<string>();
        [Ignore]
        public List<string> Categories { get => categories; set => SetProperty(ref categories, value); }

        private List<string> collections = new List<string>();
        [Ignore]
        public List<string> Collections { get => collections; set => SetProperty(ref collections, value); }

        private List<string> linkedRecipeIds = new List<string>();
        /// <summary>
        /// Ids of the recipes linked from this one, in the order they were linked.
        /// </summary>
        [Ignore]
        public List<string> LinkedRecipeIds { get => linkedRecipeIds; set => SetProperty(ref linkedRecipeIds, value); }

        /// <summary>
        /// Whether the recipe is pinned to the home page; setting it pins or unpins it.
        /// </summary>
        [Ignore]
        [IgnoreDataMember]
        public bool IsPinned
        {
            get => PinnedRecipeCollection.Instance.IsPinned(Id);
            set
            {
                PinnedRecipeCollection.Instance.SetPinned(Id, value);
                OnPropertyChanged();
            }
        }

        [Ignore]
        [IgnoreDataMember]
        public string CoursesList => string.Join(", ", Courses);

        [Ignore]
        [IgnoreDataMember]
        public string CategoriesList => string.Join(", ", Categories);

        [Ignore]
        [IgnoreDataMember]
        public string CollectionsList => string.Join(", ", Collections);

        [Ignore]
        [IgnoreDataMember]
        public bool HasTitle => !string.IsNullOrWhiteSpace(Title);

        [Ignore]
        [IgnoreDataMember]
        public bool HasIngredients => !string.IsNullOrWhiteSpace(Ingredients);

        [Ignore]
        [IgnoreDataMember]
        public bool HasDirections => !string.IsNullOrWhiteSpace(Directions);

        [Ignore]
        [IgnoreDataMember]
        public bool HasServingSize => !string.IsNullOrWhiteSpace(ServingSize);

        [Ignore]
        [IgnoreDataMember]
        public bool HasPreparationTime => PreparationTime > 0;

        [Ignore]
        [IgnoreDataMember]
        public bool HasCookingTime => CookingTime > 0;

        /// <summary>
        /// True when any nutrition value is known.
        /// </summary>
        [Ignore]
        [IgnoreDataMember]
        public bool HasNutrition =>
            NutCalories.HasValue || NutTotalFat.HasValue || NutSaturatedFat.HasValue || NutCholesterol.HasValue ||
            NutSodium.HasValue || NutTotalCarbohydrate.HasValue || NutDietaryFiber.HasValue || NutSugars.HasValue ||
            NutProtein.HasValue;

        private static readonly Regex LineBreak = new Regex(@"\r\n|\r|\n");

        /// <summary>
        /// The ingredients, one formatted line each, with the quantity marked highlighted.
        /// </summary>
        [Ignore]
        [IgnoreDataMember]
        public IEnumerable<AttributedString> IngredientsAsLines => AsLines(Ingredients).Select(HighlightQuantity).ToList();

        [Ignore]
        [IgnoreDataMember]
        public IEnumerable<AttributedString> DirectionsAsLines => AsLines(Directions);

        [Ignore]
        [IgnoreDataMember]
        public IEnumerable<AttributedString> NotesAsLines => AsLines(Notes);

        [Ignore]
        [IgnoreDataMember]
        public string ShareUri => RecipeSharing.ShareUri(this);

        /// <summary>
        /// The ingredients with every quantity multiplied by scale ("2" doubles them).
        /// </summary>
        public IEnumerable<AttributedString> ScaledIngredientsAsLines(string scale)
        {
            return AsLines(Ingredients).Select(line => HighlightQuantity(new AttributedString(RecipeScaler.ScaleText(line.ToFormattedValue(), scale))));
        }

        /// <summary>
        /// The serving size with its numbers multiplied by scale.
        /// </summary>
        public string ScaledServingSize(string scale)
        {
            return RecipeScaler.ScaleServingSize(ServingSize, scale);
        }

        private static IEnumerable<AttributedString> AsLines(string text)
        {
            if (string.IsNullOrEmpty(text))
            {
                return new List<AttributedString>();
            }

            return LineBreak.Split(text).Select(line => new AttributedString(line)).ToList();
        }

        /// <summary>
        /// The line with its quantity marked highlighted: the first amount, a range ("1-2") and
        /// the unit after it, so "1 1/2 cups flour" marks "1 1/2 cups".
        /// </summary>
        private static AttributedString HighlightQuantity(AttributedString line)
        {
            var tokens = RecipeScaler.Tokenize(line.UnformattedValue);
            var last = tokens.FindIndex(t => t is RecipeScaler.NumberToken);
            if (last < 0)
            {
                return line;
            }

            var start = tokens.Take(last).Sum(t => t.Text.Length);
            if (last + 2 < tokens.Count && new[] { "-", "–", "to" }.Contains(tokens[last + 1].Text.Trim()) && tokens[last + 2] is RecipeScaler.NumberToken)
            {
                last += 2;
            }
            var end = tokens.Take(last + 1).Sum(t => t.Text.Length);
            var next = last + 1 < tokens.Count ? tokens[last + 1].Text : string.Empty;
            var unit = UnitAfterNumber.Match(next);
            if (unit.Success && (unit.Length == next.Length || !char.IsLetter(next[unit.Length])))
            {
                end += unit.Length;
            }

            // Runs that the quantity starts or ends in are split, keeping their formatting.
            var highlighted = new AttributedString();
            var index = 0;
            foreach (var item in line.Items)
            {
                var itemEnd = index + item.Text.Length;
                var cuts = new[] { index, Math.Clamp(start, index, itemEnd), Math.Clamp(end, index, itemEnd), itemEnd };
                for (var i = 0; i < 3; i++)
                {
                    if (cuts[i + 1] > cuts[i])
                    {
                        highlighted.Append(new AttributedStringItem(item.Text.Substring(cuts[i] - index, cuts[i + 1] - cuts[i]), item.IsBold, item.IsItalic, i == 1, item.IsLink));
                    }
                }
                index = itemEnd;
            }
            return highlighted;
        }

        /// <summary>
        /// Takes the fields a scan or an extract call found.
        /// </summary>
        public void CopyFromScannedRecipe(ScannedRecipe scannedRecipe)
        {
            Title = scannedRecipe.Title;
            Source = scannedRecipe.Source;
            ServingSize = scannedRecipe.ServingSize;
            PreparationTime = scannedRecipe.PreparationTime;
            CookingTime = scannedRecipe.CookingTime;
            Ingredients = scannedRecipe.Ingredients;
            Directions = scannedRecipe.Directions;
            Notes = scannedRecipe.Notes;
        }

        public void CopyToScannedRecipe(ScannedRecipe scannedRecipe)
        {
            scannedRecipe.Title = Title;
            scannedRecipe.Source = Source;
            scannedRecipe.ServingSize = ServingSize;
            scannedRecipe.PreparationTime = PreparationTime;
            scannedRecipe.CookingTime = CookingTime;
            scannedRecipe.Ingredients = Ingredients;
            scannedRecipe.Directions = Directions;
            scannedRecipe.Notes = Notes;
        }

        /// <summary>
        /// Gives the recipe a share id, so it can be shared as a link, and saves it.
        /// </summary>
        public async Task CreateShareId()
        {
            ShareId = RecipeSharing.CreateShareId();
            await SaveChanges();
        }

        public async Task RemoveShareId()
        {
            ShareId = null;
            await SaveChanges();
        }

        public const int MaximumLinkedRecipes = 100;

        [Ignore]
        [IgnoreDataMember]
        public bool HasRating => Rating > 0;

        [Ignore]
        [IgnoreDataMember]
        public bool HasSource => !string.IsNullOrWhiteSpace(Source);

        /// <summary>
        /// The courses, then the categories, comma separated.
        /// </summary>
        [Ignore]
        [IgnoreDataMember]
        public string CourseAndCategoriesList => string.Join(", ", Courses.Concat(Categories));

        /// <summary>
        /// The linked recipes that still exist, in the order they were linked.
        /// </summary>
        [Ignore]
        [IgnoreDataMember]
        public List<Recipe> LinkedRecipes => LinkedRecipeIds.Select(id => RecipeCollection.Instance.GetById(id)).Where(r => r != null).ToList();

        /// <summary>
        /// The day of the latest meal with this recipe's title up to today, formatted; empty when
        /// it has never been planned.
        /// </summary>
        [Ignore]
        [IgnoreDataMember]
        public string LastMealDate
        {
            get
            {
                var meals = MealCollection.Instance.List.Where(m => m.Title == Title && m.MealDate.Date <= DateTime.Today).ToList();
                return meals.Any() ? Formatting.FormatRecipeLastMealDate(meals.Max(m => m.MealDate)) : string.Empty;
            }
        }

        [Ignore]
        [IgnoreDataMember]
        public bool HasLastMealDate => !string.IsNullOrEmpty(LastMealDate);

        /// <summary>
        /// The platform's picture for a recipe without a photo, in lists.
        /// </summary>
        public static object DefaultSmallImage => ServiceLocator.ImageUtils.DefaultSmallRecipeImage;

        /// <summary>
        /// The platform's picture for a recipe without a photo, on its own page.
        /// </summary>
        public static object DefaultLargeImage => ServiceLocator.ImageUtils.DefaultLargeRecipeImage;

        /// <summary>
        /// The size of an image scaled down to fit within maxWidthHeight, keeping its shape; an
        /// image already within it keeps its size.
        /// </summary>
        public static void GetScaledImageSize(int width, int height, int maxWidthHeight, out int scaledWidth, out int scaledHeight)
        {
            var scale = Math.Min(1.0, (double)maxWidthHeight / Math.Max(width, height));
            scaledWidth = Math.Max(1, (int)Math.Round(width * scale));
            scaledHeight = Math.Max(1, (int)Math.Round(height * scale));
        }

        /// <summary>
        /// Keeps a crop rectangle inside the image, then gives the size the crop scales to within
        /// maxWidthHeight.
        /// </summary>
        public static void GetScaledCroppedImageSize(int width, int height, int clipX, int clipY, int clipWidth, int clipHeight, int maxWidthHeight,
            out int adjustedClipX, out int adjustedClipY, out int adjustedClipWidth, out int adjustedClipHeight, out int scaledWidth, out int scaledHeight)
        {
            adjustedClipX = Math.Max(0, Math.Min(clipX, width - 1));
            adjustedClipY = Math.Max(0, Math.Min(clipY, height - 1));
            adjustedClipWidth = Math.Max(1, Math.Min(clipWidth, width - adjustedClipX));
            adjustedClipHeight = Math.Max(1, Math.Min(clipHeight, height - adjustedClipY));
            GetScaledImageSize(adjustedClipWidth, adjustedClipHeight, maxWidthHeight, out scaledWidth, out scaledHeight);
        }

        /// <summary>
        /// False, after telling the user, when the recipe already links the most recipes it may.
        /// </summary>
        public async Task<bool> CanAddLinkedRecipe(object sender)
        {
            if (LinkedRecipeIds.Count < MaximumLinkedRecipes)
            {
                return true;
            }

            await ServiceLocator.MessageBoxUtils.ShowMessageBox(sender, AppResources.RecipeView_A_maximum_of_100_recipes_can_be_linked, AppResources.RecipeView_Link_to_another_recipe);
            return false;
        }

        /// <summary>
        /// Links the recipe after those already linked; a recipe already linked, or this recipe
        /// itself, is not linked again.
        /// </summary>
        public void AddLinkedRecipe(Recipe recipe)
        {
            if (recipe.Id != Id && !LinkedRecipeIds.Contains(recipe.Id))
            {
                LinkedRecipeIds = new List<string>(LinkedRecipeIds) { recipe.Id };
            }
        }

        public void RemoveLinkedRecipe(Recipe recipe)
        {
            LinkedRecipeIds = LinkedRecipeIds.Where(id => id != recipe.Id).ToList();
        }

        /// <summary>
        /// Writes the ingredients and serving size at the scale, so the recipe keeps them as
        /// scaled, and saves it.
        /// </summary>
        public async Task ScaleIngredients(string scale)
        {
            Ingredients = string.Join(Environment.NewLine, LineBreak.Split(Ingredients ?? string.Empty).Select(line => RecipeScaler.ScaleText(line, scale)));
            ServingSize = ScaledServingSize(scale);
            await SaveChanges();
        }

        /// <summary>
        /// A unit of measure: the words it is written as, and how many of its system's base unit
        /// (ml, g, cm for metric; tsp, oz, in for imperial) one of it holds.
        /// </summary>
        private class MeasureUnit
        {
            public string Name;
            public string[] Words;
            public RecipeScaler.UnitSystem System;
            public string Quantity;
            public double BaseAmount;

            public MeasureUnit(string name, RecipeScaler.UnitSystem system, string quantity, double baseAmount, params string[] words)
            {
                Name = name;
                System = system;
                Quantity = quantity;
                BaseAmount = baseAmount;
                Words = words;
            }
        }

        private static readonly MeasureUnit[] MeasureUnits =
        {
            new MeasureUnit("ml", RecipeScaler.UnitSystem.Metric, "volume", 1, "ml", "millilitre", "millilitres", "milliliter", "milliliters"),
            new MeasureUnit("l", RecipeScaler.UnitSystem.Metric, "volume", 1000, "l", "litre", "litres", "liter", "liters"),
            new MeasureUnit("g", RecipeScaler.UnitSystem.Metric, "weight", 1, "g", "gram", "grams"),
            new MeasureUnit("kg", RecipeScaler.UnitSystem.Metric, "weight", 1000, "kg", "kilogram", "kilograms"),
            new MeasureUnit("cm", RecipeScaler.UnitSystem.Metric, "length", 1, "cm", "centimetre", "centimetres", "centimeter", "centimeters"),
            new MeasureUnit("tsp", RecipeScaler.UnitSystem.Imperial, "volume", 1, "tsp", "teaspoon", "teaspoons"),
            new MeasureUnit("tbsp", RecipeScaler.UnitSystem.Imperial, "volume", 3, "tbsp", "tbs", "tablespoon", "tablespoons"),
            new MeasureUnit("fl oz", RecipeScaler.UnitSystem.Imperial, "volume", 6, "fl oz", "floz", "fluid ounce", "fluid ounces"),
            new MeasureUnit("cups", RecipeScaler.UnitSystem.Imperial, "volume", 48, "cup", "cups"),
            new MeasureUnit("pints", RecipeScaler.UnitSystem.Imperial, "volume", 96, "pint", "pints", "pt"),
            new MeasureUnit("oz", RecipeScaler.UnitSystem.Imperial, "weight", 1, "oz", "ounce", "ounces"),
            new MeasureUnit("lb", RecipeScaler.UnitSystem.Imperial, "weight", 16, "lb", "lbs", "pound", "pounds"),
            new MeasureUnit("in", RecipeScaler.UnitSystem.Imperial, "length", 1, "inch", "inches")
        };

        /// <summary>
        /// Metric base units per imperial base unit: ml per tsp, g per oz, cm per inch.
        /// </summary>
        private static readonly Dictionary<string, double> MetricPerImperial = new Dictionary<string, double>
        {
            { "volume", 4.92892 }, { "weight", 28.3495 }, { "length", 2.54 }
        };

        private static readonly Regex UnitAfterNumber = new Regex(
            @"^(\s*)(fl\.?\s?oz|fluid ounces?|millilit(?:re|er)s?|lit(?:re|er)s?|kilograms?|grams?|centimet(?:re|er)s?|teaspoons?|tablespoons?|cups?|pints?|ounces?|pounds?|inch(?:es)?|tbsp|tbs|tsp|kg|ml|cm|lbs?|oz|pt|g|l|°\s?[CF])",
            RegexOptions.IgnoreCase);

        /// <summary>
        /// Rewrites the amounts of the ingredients, directions and notes in the other unit system
        /// (cups to ml, g to oz, °F to °C and so on) and saves the recipe.
        /// </summary>
        public async Task ConvertUnits(RecipeScaler.UnitSystem unitSystem)
        {
            Ingredients = ConvertUnits(Ingredients, unitSystem);
            Directions = ConvertUnits(Directions, unitSystem);
            Notes = ConvertUnits(Notes, unitSystem);
            await SaveChanges();
        }

        private static string ConvertUnits(string text, RecipeScaler.UnitSystem unitSystem)
        {
            if (string.IsNullOrEmpty(text))
            {
                return text;
            }

            var tokens = RecipeScaler.Tokenize(text);
            var converted = new StringBuilder();
            for (var i = 0; i < tokens.Count; i++)
            {
                var number = tokens[i] as RecipeScaler.NumberToken;
                var next = i + 1 < tokens.Count ? tokens[i + 1].Text : null;
                var match = number != null && next != null ? UnitAfterNumber.Match(next) : Match.Empty;
                if (!match.Success || (match.Length < next.Length && char.IsLetter(next[match.Length])))
                {
                    converted.Append(tokens[i].Text);
                    continue;
                }

                var unitText = match.Groups[2].Value;
                string amount;
                if (unitText.StartsWith("°"))
                {
                    var isCelsius = char.ToUpperInvariant(unitText[unitText.Length - 1]) == 'C';
                    if (isCelsius == (unitSystem == RecipeScaler.UnitSystem.Metric))
                    {
                        converted.Append(tokens[i].Text);
                        continue;
                    }

                    amount = isCelsius
                        ? Math.Round(number.Value * 9 / 5 + 32).ToString(CultureInfo.InvariantCulture) + "°F"
                        : Math.Round((number.Value - 32) * 5 / 9).ToString(CultureInfo.InvariantCulture) + "°C";
                }
                else
                {
                    var unitWord = Regex.Replace(unitText.ToLowerInvariant().Replace(".", string.Empty), @"\s+", " ");
                    var unit = MeasureUnits.First(u => u.Words.Contains(unitWord));
                    if (unit.System == unitSystem)
                    {
                        converted.Append(tokens[i].Text);
                        continue;
                    }

                    var baseAmount = number.Value * unit.BaseAmount;
                    var targetBase = unitSystem == RecipeScaler.UnitSystem.Metric
                        ? baseAmount * MetricPerImperial[unit.Quantity]
                        : baseAmount / MetricPerImperial[unit.Quantity];
                    var target = MeasureUnits
                        .Where(u => u.System == unitSystem && u.Quantity == unit.Quantity && u.Name != "pints" && u.Name != "fl oz")
                        .OrderByDescending(u => u.BaseAmount)
                        .FirstOrDefault(u => targetBase / u.BaseAmount >= (unitSystem == RecipeScaler.UnitSystem.Metric ? 1 : 0.25))
                        ?? MeasureUnits.Where(u => u.System == unitSystem && u.Quantity == unit.Quantity).OrderBy(u => u.BaseAmount).First();
                    var value = targetBase / target.BaseAmount;
                    amount = (unitSystem == RecipeScaler.UnitSystem.Metric
                        ? (value >= 10 ? Math.Round(value).ToString(CultureInfo.InvariantCulture) : Math.Round(value, 1).ToString(CultureInfo.InvariantCulture))
                        : Formatting.FormatAsNearestFraction((float)value)) + " " + (value <= 1 && target.Name == "cups" ? "cup" : target.Name);
                }

                converted.Append(amount);
                converted.Append(next.Substring(match.Length));
                i++;
            }

            return converted.ToString();
        }

        /// <summary>
        /// The first photo added becomes the main photo, later ones fill Photo1 to Photo9; a photo
        /// beyond those is not kept.
        /// </summary>
        public void AddPhoto(byte[] photo)
        {
            if (Photo == null)
            {
                Photo = photo;
                return;
            }

            var slots = AdditionalPhotoSlots;
            var free = Array.IndexOf(slots, null);
            if (free >= 0)
            {
                SetAdditionalPhoto(free + 1, photo);
            }
        }

        public void ClearPhotos()
        {
            Photo = null;
            additionalPhotos = new byte[MaximumPhotos - 1][];
        }

        public override void CopyFrom(Recipe recipe)
        {
            base.CopyFrom(recipe);

            Title = recipe.Title;
            Course = recipe.Course;
            Source = recipe.Source;
            ServingSize = recipe.ServingSize;
            PreparationTime = recipe.PreparationTime;
            CookingTime = recipe.CookingTime;
            Ingredients = recipe.Ingredients;
            Directions = recipe.Directions;
            Notes = recipe.Notes;
            Rating = recipe.Rating;
            IsFavourite = recipe.IsFavourite;
            AddedDate = recipe.AddedDate;
            Photo = recipe.Photo;
            HasPhoto = recipe.HasPhoto;
            additionalPhotos = (byte[][])recipe.AdditionalPhotoSlots.Clone();
            ShareId = recipe.ShareId;
            NutServingSize = recipe.NutServingSize;
            NutCalories = recipe.NutCalories;
            NutTotalFat = recipe.NutTotalFat;
            NutSaturatedFat = recipe.NutSaturatedFat;
            NutCholesterol = recipe.NutCholesterol;
            NutSodium = recipe.NutSodium;
            NutTotalCarbohydrate = recipe.NutTotalCarbohydrate;
            NutDietaryFiber = recipe.NutDietaryFiber;
            NutSugars = recipe.NutSugars;
            NutProtein = recipe.NutProtein;
            Courses = new List<string>(recipe.Courses);
            Categories = new List<string>(recipe.Categories);
            Collections = new List<string>(recipe.Collections);
            LinkedRecipeIds = new List<string>(recipe.LinkedRecipeIds);
        }

        /// <summary>
        /// Photos are compared by whether they are there, not byte by byte.
        /// </summary>
        public override bool ValueEquals(Recipe recipe)
        {
            return base.ValueEquals(recipe)
                && Title == recipe.Title
                && Course == recipe.Course
                && Source == recipe.Source
                && ServingSize == recipe.ServingSize
                && PreparationTime == recipe.PreparationTime
                && CookingTime == recipe.CookingTime
                && Ingredients == recipe.Ingredients
                && Directions == recipe.Directions
                && Notes == recipe.Notes
                && Rating == recipe.Rating
                && IsFavourite == recipe.IsFavourite
                && AddedDate == recipe.AddedDate
                && HasPhoto == recipe.HasPhoto
                && ShareId == recipe.ShareId
                && NutServingSize == recipe.NutServingSize
                && NutCalories == recipe.NutCalories
                && NutTotalFat == recipe.NutTotalFat
                && NutSaturatedFat == recipe.NutSaturatedFat
                && NutCholesterol == recipe.NutCholesterol
                && NutSodium == recipe.NutSodium
                && NutTotalCarbohydrate == recipe.NutTotalCarbohydrate
                && NutDietaryFiber == recipe.NutDietaryFiber
                && NutSugars == recipe.NutSugars
                && NutProtein == recipe.NutProtein
                && Courses.SequenceEqual(recipe.Courses)
                && Categories.SequenceEqual(recipe.Categories)
                && Collections.SequenceEqual(recipe.Collections)
                && LinkedRecipeIds.SequenceEqual(recipe.LinkedRecipeIds);
        }

        public override void CopyToSyncEntity(SyncEntityBase syncEntity)
        {
            var sync = (SyncRecipe)syncEntity;

            CopyToSyncEntityBase(syncEntity);

            sync.Title = Title;
            sync.Course = Course;
            sync.Courses = new List<string>(Courses);
            sync.Categories = new List<string>(Categories);
            sync.Collections = new List<string>(Collections);
            sync.Source = Source;
            sync.ServingSize = ServingSize;
            sync.PreparationTime = PreparationTime;
            sync.CookingTime = CookingTime;
            sync.Ingredients = Ingredients;
            sync.Directions = Directions;
            sync.Notes = Notes;
            sync.Rating = Rating;
            sync.IsFavourite = IsFavourite;
            sync.AddedDate = AddedDate;
            sync.Photo = Photo;
            sync.Photos = new List<byte[]>(AdditionalPhotoSlots);
            sync.ShareId = ShareId;
            sync.LinkedRecipeIds = new List<string>(LinkedRecipeIds);
            sync.NutServingSize = NutServingSize;
            sync.NutCalories = NutCalories;
            sync.NutTotalFat = NutTotalFat;
            sync.NutSaturatedFat = NutSaturatedFat;
            sync.NutCholesterol = NutCholesterol;
            sync.NutSodium = NutSodium;
            sync.NutTotalCarbohydrate = NutTotalCarbohydrate;
            sync.NutDietaryFiber = NutDietaryFiber;
            sync.NutSugars = NutSugars;
            sync.NutProtein = NutProtein;
        }

        /// <summary>
        /// The sync entity's Photo is the main photo and its Photos the ones after it.
        /// </summary>
        public override void CopyFromSyncEntity(SyncEntityBase syncEntity)
        {
            var sync = (SyncRecipe)syncEntity;

            CopyFromSyncEntityBase(syncEntity);

            Title = sync.Title;
            Course = sync.Course;
            Courses = sync.Courses != null ? new List<string>(sync.Courses) : new List<string>();
            Categories = sync.Categories != null ? new List<string>(sync.Categories) : new List<string>();
            Collections = sync.Collections != null ? new List<string>(sync.Collections) : new List<string>();
            Source = sync.Source;
            ServingSize = sync.ServingSize;
            PreparationTime = sync.PreparationTime;
            CookingTime = sync.CookingTime;
            Ingredients = sync.Ingredients;
            Directions = sync.Directions;
            Notes = sync.Notes;
            Rating = sync.Rating;
            IsFavourite = sync.IsFavourite;
            AddedDate = sync.AddedDate;
            Photo = sync.Photo;
            additionalPhotos = new byte[MaximumPhotos - 1][];
            if (sync.Photos != null)
            {
                for (var i = 0; i < sync.Photos.Count && i < additionalPhotos.Length; i++)
                {
                    additionalPhotos[i] = sync.Photos[i];
                }
            }
            ShareId = sync.ShareId;
            LinkedRecipeIds = sync.LinkedRecipeIds != null ? new List<string>(sync.LinkedRecipeIds) : new List<string>();
            NutServingSize = sync.NutServingSize;
            NutCalories = sync.NutCalories;
            NutTotalFat = sync.NutTotalFat;
            NutSaturatedFat = sync.NutSaturatedFat;
            NutCholesterol = sync.NutCholesterol;
            NutSodium = sync.NutSodium;
            NutTotalCarbohydrate = sync.NutTotalCarbohydrate;
            NutDietaryFiber = sync.NutDietaryFiber;
            NutSugars = sync.NutSugars;
            NutProtein = sync.NutProtein;
        }

        /// <summary>
        /// Saves a recipe made or changed by the user: a new one (no Id) is added with a new id and
        /// today's AddedDate, an existing one is updated.
        /// </summary>
        public async Task AddUpdateRecipe()
        {
            if (string.IsNullOrEmpty(Id) && !AddedDate.HasValue)
            {
                AddedDate = DateTime.UtcNow;
            }

            await SaveChanges();
        }

        /// <summary>
        /// A soft delete, so the deletion can be synced.
        /// </summary>
        public async Task DeleteRecipe()
        {
            IsDeleted = true;
            await SaveChanges();
        }

        /// <summary>
        /// Saves a change made in the app: marks the recipe dirty, writes it with its child rows in
        /// one transaction and queues a recipe sync after the commit. A deleted recipe that was
        /// never synced is removed outright.
        /// </summary>
        public async Task SaveChanges()
        {
            var repository = new RecipeRepository();

            using (var db = repository.BeginTransaction())
            {
                LastModified = repository.GetCurrentLastModified(Id);
                IsDirty = true;

                if (!IsDeleted || (IsDeleted && LastModified.HasValue))
                {
                    await InsertOrUpdate(db, raiseDataUpdatedEvent: true);
                }
                else
                {
                    await Delete(db, raiseDataUpdatedEvent: true);
                }

                repository.Commit(db);
            }

            SyncManager.Instance.QueueRecipeSync(false);
        }

        public override async Task InsertOrUpdateFromSync()
        {
            var repository = new RecipeRepository();

            using (var db = repository.BeginTransaction())
            {
                await InsertOrUpdate(db, raiseDataUpdatedEvent: false);
                repository.Commit(db);
            }
        }

        public async Task InsertOrUpdate(ISQLiteConnection db, bool raiseDataUpdatedEvent)
        {
            var previousVersion = InsertOrUpdate(db);

            if (OnDataUpdatedEvent != null)
            {
                await ServiceLocator.UIDispatcher.InvokeOnUI(() => OnDataUpdatedEvent(this, previousVersion, raiseDataUpdatedEvent));
            }
        }

        public override async Task DeleteFromSync()
        {
            var repository = new RecipeRepository();

            using (var db = repository.BeginTransaction())
            {
                await Delete(db, raiseDataUpdatedEvent: false);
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

    /// <summary>
    /// A course of a recipe.
    /// </summary>
    [Table("RecipeCourses")]
    public class RecipeCourse
    {
        [PrimaryKey]
        [AutoIncrement]
        public int Id { get; set; }

        public string RecipeId { get; set; }

        public string Name { get; set; }
    }

    /// <summary>
    /// A collection a recipe belongs to.
    /// </summary>
    [Table("RecipeCollections")]
    public class RecipeCollectionEntity
    {
        [PrimaryKey]
        [AutoIncrement]
        public int Id { get; set; }

        public string RecipeId { get; set; }

        public string Name { get; set; }
    }

    /// <summary>
    /// A link from one recipe to another; row ids keep the order the links were made in.
    /// </summary>
    [Table("LinkedRecipes")]
    public class LinkedRecipe
    {
        [PrimaryKey]
        [AutoIncrement]
        public int Id { get; set; }

        public string RecipeId { get; set; }

        public string LinkedRecipeId { get; set; }
    }
}
