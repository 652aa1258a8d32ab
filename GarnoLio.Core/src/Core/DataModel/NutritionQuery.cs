/*
 * Holds a nutrition filter: for each of nine nutrients, an optional target value and a
 * ValueComparer that says how to compare against it. Every property setter goes through
 * SetProperty from BindableBase, and the short JsonProperty keys fix the JSON form, while the
 * computed members are marked IgnoreDataMember. HasQuery reports whether any target is set, and
 * CopyFrom and ValueEquals copy or compare all eighteen members. The three description properties
 * all call GetDescription, which asks ItemDescription for one phrase per set nutrient and then
 * caps how many phrases are shown.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GarnoLio.Core;
using GarnoLio.Core.Common;
using Localization.Core;
using Newtonsoft.Json;
using System.Runtime.Serialization;

namespace GarnoLio.Core.DataModel
{
    public class NutritionQuery : BindableBase
    {
        /// <summary>
        /// A null value means there is no filter on that nutrient; HasQuery and ItemDescription
        /// both treat null as unset.
        /// </summary>
        private double? nutCalories ;
        private double? nutTotalFat ;
        private double? nutSaturatedFat ;
        private double? nutCholesterol ;
        private double? nutSodium ;
        private double? nutTotalCarbohydrate ;
        private double? nutDietaryFiber ;
        private double? nutSugars ;
        private double? nutProtein ;
        /// <summary>
        /// Comparers are stored apart from their values, so a comparer can be set while its value
        /// is null; HasQuery and the descriptions ignore such a pair, but ValueEquals still
        /// compares it.
        /// </summary>
        private ValueComparer nutCaloriesValueComparer;
        private ValueComparer nutTotalFatValueComparer;
        private ValueComparer nutSaturatedFatValueComparer;
        private ValueComparer nutCholesterolValueComparer;
        private ValueComparer nutSodiumValueComparer;
        private ValueComparer nutTotalCarbohydrateValueComparer;
        private ValueComparer nutDietaryFiberValueComparer;
        private ValueComparer nutSugarsValueComparer;
        private ValueComparer nutProteinValueComparer;

        #region Nutrition Fields

        /// <summary>
        /// Changing a key changes the JSON form, so JSON written with the old key would no longer
        /// fill this property on reading.
        /// </summary>
        [JsonProperty ("CA")]
        public double? NutCalories
        {
            get { return nutCalories; }
            set { SetProperty(ref nutCalories, value); }
        }

        [JsonProperty ("TF")]
        public double? NutTotalFat
        {
            get { return nutTotalFat; }
            set { SetProperty(ref nutTotalFat, value); }
        }

        [JsonProperty ("SF")]
        public double? NutSaturatedFat
        {
            get { return nutSaturatedFat; }
            set { SetProperty(ref nutSaturatedFat, value); }
        }

        [JsonProperty ("CH")]
        public double? NutCholesterol
        {
            get { return nutCholesterol; }
            set { SetProperty(ref nutCholesterol, value); }
        }

        [JsonProperty ("SO")]
        public double? NutSodium
        {
            get { return nutSodium; }
            set { SetProperty(ref nutSodium, value); }
        }

        [JsonProperty ("CB")]
        public double? NutTotalCarbohydrate
        {
            get { return nutTotalCarbohydrate; }
            set { SetProperty(ref nutTotalCarbohydrate, value); }
        }

        [JsonProperty ("DF")]
        public double? NutDietaryFiber
        {
            get { return nutDietaryFiber; }
            set { SetProperty(ref nutDietaryFiber, value); }
        }

        [JsonProperty ("SU")]
        public double? NutSugars
        {
            get { return nutSugars; }
            set { SetProperty(ref nutSugars, value); }
        }

        [JsonProperty ("PR")]
        public double? NutProtein
        {
            get { return nutProtein; }
            set { SetProperty(ref nutProtein, value); }
        }

        #endregion

        #region Nutrition Value Comparers

        /// <summary>
        /// Each comparer key is its value's key plus C, for example CA and CAC for calories.
        /// </summary>
        [JsonProperty ("CAC")]
        public ValueComparer NutCaloriesValueComparer
        {
            get { return nutCaloriesValueComparer; }
            set { SetProperty(ref nutCaloriesValueComparer, value); }
        }

        [JsonProperty ("TFC")]
        public ValueComparer NutTotalFatValueComparer
        {
            get { return nutTotalFatValueComparer; }
            set { SetProperty(ref nutTotalFatValueComparer, value); }
        }

        [JsonProperty ("SFC")]
        public ValueComparer NutSaturatedFatValueComparer
        {
            get { return nutSaturatedFatValueComparer; }
            set { SetProperty(ref nutSaturatedFatValueComparer, value); }
        }

        [JsonProperty ("CHC")]
        public ValueComparer NutCholesterolValueComparer
        {
            get { return nutCholesterolValueComparer; }
            set { SetProperty(ref nutCholesterolValueComparer, value); }
        }

        [JsonProperty ("SOC")]
        public ValueComparer NutSodiumValueComparer
        {
            get { return nutSodiumValueComparer; }
            set { SetProperty(ref nutSodiumValueComparer, value); }
        }

        [JsonProperty ("CBC")]
        public ValueComparer NutTotalCarbohydrateValueComparer
        {
            get { return nutTotalCarbohydrateValueComparer; }
            set { SetProperty(ref nutTotalCarbohydrateValueComparer, value); }
        }

        [JsonProperty ("DFC")]
        public ValueComparer NutDietaryFiberValueComparer
        {
            get { return nutDietaryFiberValueComparer; }
            set { SetProperty(ref nutDietaryFiberValueComparer, value); }
        }

        [JsonProperty ("SUC")]
        public ValueComparer NutSugarsValueComparer
        {
            get { return nutSugarsValueComparer; }
            set { SetProperty(ref nutSugarsValueComparer, value); }
        }

        [JsonProperty ("PRC")]
        public ValueComparer NutProteinValueComparer
        {
            get { return nutProteinValueComparer; }
            set { SetProperty(ref nutProteinValueComparer, value); }
        }

        #endregion

        /// <summary>
        /// True once any single nutrient value is non-null; comparers are not checked, so a query
        /// with only comparers set counts as empty.
        /// </summary>
        [IgnoreDataMember]
        public bool HasQuery {
            get
            {
                return this.NutCalories != null ||
                    this.NutTotalFat != null ||
                    this.NutSaturatedFat != null ||
                    this.NutCholesterol != null ||
                    this.NutSodium != null ||
                    this.NutTotalCarbohydrate != null ||
                    this.NutDietaryFiber != null ||
                    this.NutSugars != null ||
                    this.NutProtein != null;
            }
        }


        /// <summary>
        /// Long form listing every set nutrient; int.MaxValue is far above the nine possible
        /// phrases, so nothing is cut off.
        /// </summary>
        [IgnoreDataMember]
        public string Description
        {
            get
            {
                return GetDescription(false, int.MaxValue);
            }
        }

        /// <summary>
        /// Same phrases as Description, but each one uses the comparer's ShortDescription label.
        /// </summary>
        [IgnoreDataMember]
        public string ShortDescription
        {
            get
            {
                return GetDescription(true, int.MaxValue);
            }
        }

        /// <summary>
        /// Shows only the first set nutrient in the fixed order and appends a count of the others;
        /// with calories and protein set, the result is the calories phrase followed by " +1".
        /// </summary>
        [IgnoreDataMember]
        public string DescriptionForRecipeSearchFilter
        {
            get
            {
                return GetDescription(true, maxItemsToDisplay: 1);
            }
        }

        /// <summary>
        /// Writes the backing fields directly, bypassing SetProperty, unlike CopyFrom, which
        /// assigns through the properties.
        /// </summary>
        public NutritionQuery(double? nutCalories, double? nutTotalFat, double? nutSaturatedFat, double? nutCholesterol, double? nutSodium, double? nutTotalCarbohydrate, double? nutDietaryFiber, double? nutSugars, double? nutProtein, ValueComparer nutCaloriesValueComparer, ValueComparer nutTotalFatValueComparer, ValueComparer nutSaturatedFatValueComparer, ValueComparer nutCholesterolValueComparer, ValueComparer nutSodiumValueComparer, ValueComparer nutTotalCarbohydrateValueComparer, ValueComparer nutDietaryFiberValueComparer, ValueComparer nutSugarsValueComparer, ValueComparer nutProteinValueComparer)
        {
            this.nutCalories = nutCalories;
            this.nutTotalFat = nutTotalFat;
            this.nutSaturatedFat = nutSaturatedFat;
            this.nutCholesterol = nutCholesterol;
            this.nutSodium = nutSodium;
            this.nutTotalCarbohydrate = nutTotalCarbohydrate;
            this.nutDietaryFiber = nutDietaryFiber;
            this.nutSugars = nutSugars;
            this.nutProtein = nutProtein;
            this.nutCaloriesValueComparer = nutCaloriesValueComparer;
            this.nutTotalFatValueComparer = nutTotalFatValueComparer;
            this.nutSaturatedFatValueComparer = nutSaturatedFatValueComparer;
            this.nutCholesterolValueComparer = nutCholesterolValueComparer;
            this.nutSodiumValueComparer = nutSodiumValueComparer;
            this.nutTotalCarbohydrateValueComparer = nutTotalCarbohydrateValueComparer;
            this.nutDietaryFiberValueComparer = nutDietaryFiberValueComparer;
            this.nutSugarsValueComparer = nutSugarsValueComparer;
            this.nutProteinValueComparer = nutProteinValueComparer;
        }

        /// <summary>
        /// Leaves every value and comparer at its default, so HasQuery is false; as the public
        /// parameterless constructor, it is the one Json.NET uses before filling properties.
        /// </summary>
        public NutritionQuery()
        {

        }

        /// <summary>
        /// Assigns through the public setters, so each property goes through its own SetProperty
        /// call; nq is read without a null check, so a null argument throws.
        /// </summary>
        public void CopyFrom(NutritionQuery nq)
        {
            this.NutCalories = nq.NutCalories;
            this.NutTotalFat = nq.NutTotalFat;
            this.NutSaturatedFat = nq.NutSaturatedFat;
            this.NutCholesterol = nq.NutCholesterol;
            this.NutSodium = nq.NutSodium;
            this.NutTotalCarbohydrate = nq.NutTotalCarbohydrate;
            this.NutDietaryFiber = nq.NutDietaryFiber;
            this.NutSugars = nq.NutSugars;
            this.NutProtein = nq.NutProtein;
            this.NutCaloriesValueComparer = nq.NutCaloriesValueComparer;
            this.NutTotalFatValueComparer = nq.NutTotalFatValueComparer;
            this.NutSaturatedFatValueComparer = nq.NutSaturatedFatValueComparer;
            this.NutCholesterolValueComparer = nq.NutCholesterolValueComparer;
            this.NutSodiumValueComparer = nq.NutSodiumValueComparer;
            this.NutTotalCarbohydrateValueComparer = nq.NutTotalCarbohydrateValueComparer;
            this.NutDietaryFiberValueComparer = nq.NutDietaryFiberValueComparer;
            this.NutSugarsValueComparer = nq.NutSugarsValueComparer;
            this.NutProteinValueComparer = nq.NutProteinValueComparer;
        }

        /// <summary>
        /// Double? values use lifted ==, so two nulls are equal and null against a number is
        /// unequal; comparers are compared even where their value is null, so two empty queries
        /// with different comparers are not equal. A null nq throws.
        /// </summary>
        public bool ValueEquals(NutritionQuery nq)
        {
            return this.NutCalories == nq.NutCalories &&
                this.NutTotalFat == nq.NutTotalFat &&
                this.NutSaturatedFat == nq.NutSaturatedFat &&
                this.NutCholesterol == nq.NutCholesterol &&
                this.NutSodium == nq.NutSodium &&
                this.NutTotalCarbohydrate == nq.NutTotalCarbohydrate &&
                this.NutDietaryFiber == nq.NutDietaryFiber &&
                this.NutSugars == nq.NutSugars &&
                this.NutProtein == nq.NutProtein &&
                this.NutCaloriesValueComparer == nq.NutCaloriesValueComparer &&
                this.NutTotalFatValueComparer == nq.NutTotalFatValueComparer &&
                this.NutSaturatedFatValueComparer == nq.NutSaturatedFatValueComparer &&
                this.NutCholesterolValueComparer == nq.NutCholesterolValueComparer &&
                this.NutSodiumValueComparer == nq.NutSodiumValueComparer &&
                this.NutTotalCarbohydrateValueComparer == nq.NutTotalCarbohydrateValueComparer &&
                this.NutDietaryFiberValueComparer == nq.NutDietaryFiberValueComparer &&
                this.NutSugarsValueComparer == nq.NutSugarsValueComparer &&
                this.NutProteinValueComparer == nq.NutProteinValueComparer;
        }

        /// <summary>
        /// Builds one phrase per nutrient in a fixed order (calories, total fat, saturated fat,
        /// cholesterol, sodium, carbohydrate, fiber, sugars, protein), drops the empty phrases of
        /// unset nutrients, then keeps the first maxItemsToDisplay and reports the rest as a count.
        /// </summary>
        private string GetDescription(bool useShortDescription, int maxItemsToDisplay)
        {
            // Formatted values are computed for all nine nutrients, so NutritionFormat is also
            // called with null for unset ones before ItemDescription discards them.
            var allDescriptions = new List<string>
                {
                    ItemDescription(AppResources.Recipe_Calories, this.NutCaloriesValueComparer, this.NutCalories, NutritionFormat.Instance.CaloriesFormattedValueWithUnit(this.NutCalories), useShortDescription),
                    ItemDescription(AppResources.Recipe_Total_Fat, this.NutTotalFatValueComparer, this.NutTotalFat, NutritionFormat.Instance.TotalFatFormattedValueWithUnit(this.NutTotalFat), useShortDescription),
                    ItemDescription(AppResources.Recipe_Saturated_Fat, this.NutSaturatedFatValueComparer, this.NutSaturatedFat, NutritionFormat.Instance.SaturatedFatFormattedValueWithUnit(this.NutSaturatedFat), useShortDescription),
                    ItemDescription(AppResources.Recipe_Cholesterol, this.NutCholesterolValueComparer, this.NutCholesterol, NutritionFormat.Instance.CholesterolFormattedValueWithUnit(this.NutCholesterol), useShortDescription),
                    ItemDescription(AppResources.Recipe_Sodium, this.NutSodiumValueComparer, this.NutSodium, NutritionFormat.Instance.SodiumFormattedValueWithUnit(this.NutSodium), useShortDescription),
                    ItemDescription(AppResources.Recipe_Total_Carbohydrate, this.NutTotalCarbohydrateValueComparer, this.NutTotalCarbohydrate, NutritionFormat.Instance.TotalCarbohydrateFormattedValueWithUnit(this.NutTotalCarbohydrate), useShortDescription),
                    ItemDescription(AppResources.Recipe_Dietary_Fiber, this.NutDietaryFiberValueComparer, this.NutDietaryFiber, NutritionFormat.Instance.DietaryFiberFormattedValueWithUnit(this.NutDietaryFiber), useShortDescription),
                    ItemDescription(AppResources.Recipe_Sugars, this.NutSugarsValueComparer, this.NutSugars, NutritionFormat.Instance.SugarsFormattedValueWithUnit(this.NutSugars), useShortDescription),
                    ItemDescription(AppResources.Recipe_Protein, this.NutProteinValueComparer, this.NutProtein, NutritionFormat.Instance.ProteinFormattedValueWithUnit(this.NutProtein), useShortDescription),
                }
                .Where(s => !string.IsNullOrEmpty(s))
                .ToList();

            // With four set nutrients and a limit of 1, Take keeps one phrase and Skip leaves 3,
            // giving the first phrase plus " +3"; with no set nutrients the result is an empty
            // string.
            var itemsToDisplay = allDescriptions.Take(maxItemsToDisplay);
            var extraItems = allDescriptions.Skip(maxItemsToDisplay).Count();
            return string.Join(", ", itemsToDisplay) + (extraItems > 0 ? $" +{extraItems}" : string.Empty);
        }
        /// <summary>
        /// Returns empty for an unset value so that GetDescription can filter it out; otherwise
        /// joins name, comparer label and formatted value with single spaces. First throws
        /// InvalidOperationException when valueComparer has no entry in ValueComparerItems, so a
        /// set value with an unlisted comparer makes every description throw.
        /// </summary>
        private string ItemDescription(string itemName, ValueComparer valueComparer, double? value, string formattedValue, bool useShortDescription)
        {
            // Both branches give the same result apart from the label: Description in the long
            // form and ShortDescription in the short one.
            if (!useShortDescription)
            {
                if (value == null) return string.Empty;
                return itemName + " " + ValueComparerItem.ValueComparerItems.First(vci => vci.ValueComparer == valueComparer).Description + " " + formattedValue;
            }
            else
            {
                if (value == null) return string.Empty;
                return itemName + " " + ValueComparerItem.ValueComparerItems.First(vci => vci.ValueComparer == valueComparer).ShortDescription + " " + formattedValue;
            }
        }
    }
}
