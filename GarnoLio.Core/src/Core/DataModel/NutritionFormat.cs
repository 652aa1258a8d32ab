/*
 * Turns per-serving nutrition values into display text and back, with fixed units and localized
 * labels. Static methods convert between double? and text, either in the user's culture for
 * display and input or in the invariant culture for machine-read output. A missing value gives an
 * empty string, and text that cannot be parsed gives null. Each nutrient has a unit and three
 * instance members that pass that unit and its label to the shared private formatters; callers
 * reach them through the Instance singleton.
 */
using System;
using System.Globalization;
using Localization.Core;

namespace GarnoLio.Core.DataModel
{
    /// <summary>
    /// Reads and formats recipe nutrition values (per serving) with their labels and units.
    /// </summary>
    public class NutritionFormat
    {
        /// <summary>
        /// There is one shared instance; the per-nutrient members are instance members, so callers
        /// reach them through it.
        /// </summary>
        public static NutritionFormat Instance { get; } = new NutritionFormat();

        /// <summary>
        /// A value in the user's culture, e.g. "12.5"; no value gives an empty string.
        /// </summary>
        public static string FormatNutritionValue(double? value)
        {
            // The "0.##" format keeps at most two decimals and drops trailing zeros: 3.14159 gives
            // "3.14", 2.0 gives "2", and 12.5 in a culture with a decimal comma gives "12,5".
            return value.HasValue ? value.Value.ToString("0.##", CultureInfo.CurrentCulture) : string.Empty;
        }

        /// <summary>
        /// A value for machine-read output such as schema.org markup.
        /// </summary>
        public static string FormatNutritionValueInvariantCulture(double? value)
        {
            // The rounding is the same, but the separator is always a point: 12.5 gives "12.5" in
            // every culture.
            return value.HasValue ? value.Value.ToString("0.##", CultureInfo.InvariantCulture) : string.Empty;
        }

        /// <summary>
        /// A value typed by the user; text that is no number gives null.
        /// </summary>
        public static double? NutrtionValueFromString(string value)
        {
            double result;
            // Null input stays null through ?. so TryParse fails and the result is null, as it is
            // for empty text. NumberStyles.Float accepts a sign, a decimal separator and an
            // exponent but no thousands separator, so "1,000" in an English culture gives null.
            return double.TryParse(value?.Trim(), NumberStyles.Float, CultureInfo.CurrentCulture, out result) ? result : (double?)null;
        }

        public static double? NutrtionValueFromStringInvariantCulture(string value)
        {
            double result;
            // Only a point counts as a decimal separator here: "12.5" gives 12.5, while "12,5"
            // gives null.
            return double.TryParse(value?.Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out result) ? result : (double?)null;
        }

        public string ServingSizeWithLabel(string servingSize)
        {
            // There is no null check; a null servingSize leaves just the label and the colon.
            return string.Format("{0}: {1}", AppResources.Recipe_Nutrition_Serving_size, servingSize);
        }

        /// <summary>
        /// The units are fixed strings and are not localized; only the labels come from
        /// AppResources.
        /// </summary>
        public string CaloriesUnit { get { return "kcal"; } }
        public string CaloriesLabelWithUnit { get { return LabelWithUnit(AppResources.Recipe_Calories, CaloriesUnit); } }
        /// <summary>
        /// Calories are formatted the same way as the other nutrients: 250 gives "250 kcal".
        /// </summary>
        public string CaloriesFormattedValueWithUnit(double? value) { return FormattedValueWithUnit(value, CaloriesUnit); }
        public string CaloriesFormattedValueWithLabelAndUnit(double? value) { return FormattedValueWithLabelAndUnit(AppResources.Recipe_Calories, value, CaloriesUnit); }

        public string TotalFatUnit { get { return "g"; } }
        public string TotalFatLabelWithUnit { get { return LabelWithUnit(AppResources.Recipe_Total_Fat, TotalFatUnit); } }
        public string TotalFatFormattedValueWithUnit(double? value) { return FormattedValueWithUnit(value, TotalFatUnit); }
        public string TotalFatFormattedValueWithLabelAndUnit(double? value) { return FormattedValueWithLabelAndUnit(AppResources.Recipe_Total_Fat, value, TotalFatUnit); }

        public string SaturatedFatUnit { get { return "g"; } }
        public string SaturatedFatLabelWithUnit { get { return LabelWithUnit(AppResources.Recipe_Saturated_Fat, SaturatedFatUnit); } }
        public string SaturatedFatFormattedValueWithUnit(double? value) { return FormattedValueWithUnit(value, SaturatedFatUnit); }
        public string SaturatedFatFormattedValueWithLabelAndUnit(double? value) { return FormattedValueWithLabelAndUnit(AppResources.Recipe_Saturated_Fat, value, SaturatedFatUnit); }

        /// <summary>
        /// Cholesterol and sodium use milligrams; the other nutrients below use grams.
        /// </summary>
        public string CholesterolUnit { get { return "mg"; } }
        public string CholesterolLabelWithUnit { get { return LabelWithUnit(AppResources.Recipe_Cholesterol, CholesterolUnit); } }
        public string CholesterolFormattedValueWithUnit(double? value) { return FormattedValueWithUnit(value, CholesterolUnit); }
        public string CholesterolFormattedValueWithLabelAndUnit(double? value) { return FormattedValueWithLabelAndUnit(AppResources.Recipe_Cholesterol, value, CholesterolUnit); }

        public string SodiumUnit { get { return "mg"; } }
        public string SodiumLabelWithUnit { get { return LabelWithUnit(AppResources.Recipe_Sodium, SodiumUnit); } }
        public string SodiumFormattedValueWithUnit(double? value) { return FormattedValueWithUnit(value, SodiumUnit); }
        public string SodiumFormattedValueWithLabelAndUnit(double? value) { return FormattedValueWithLabelAndUnit(AppResources.Recipe_Sodium, value, SodiumUnit); }

        public string TotalCarbohydrateUnit { get { return "g"; } }
        public string TotalCarbohydrateLabelWithUnit { get { return LabelWithUnit(AppResources.Recipe_Total_Carbohydrate, TotalCarbohydrateUnit); } }
        public string TotalCarbohydrateFormattedValueWithUnit(double? value) { return FormattedValueWithUnit(value, TotalCarbohydrateUnit); }
        public string TotalCarbohydrateFormattedValueWithLabelAndUnit(double? value) { return FormattedValueWithLabelAndUnit(AppResources.Recipe_Total_Carbohydrate, value, TotalCarbohydrateUnit); }

        public string DietaryFiberUnit { get { return "g"; } }
        public string DietaryFiberLabelWithUnit { get { return LabelWithUnit(AppResources.Recipe_Dietary_Fiber, DietaryFiberUnit); } }
        public string DietaryFiberFormattedValueWithUnit(double? value) { return FormattedValueWithUnit(value, DietaryFiberUnit); }
        public string DietaryFiberFormattedValueWithLabelAndUnit(double? value) { return FormattedValueWithLabelAndUnit(AppResources.Recipe_Dietary_Fiber, value, DietaryFiberUnit); }

        public string SugarsUnit { get { return "g"; } }
        public string SugarsLabelWithUnit { get { return LabelWithUnit(AppResources.Recipe_Sugars, SugarsUnit); } }
        public string SugarsFormattedValueWithUnit(double? value) { return FormattedValueWithUnit(value, SugarsUnit); }
        public string SugarsFormattedValueWithLabelAndUnit(double? value) { return FormattedValueWithLabelAndUnit(AppResources.Recipe_Sugars, value, SugarsUnit); }

        public string ProteinUnit { get { return "g"; } }
        public string ProteinLabelWithUnit { get { return LabelWithUnit(AppResources.Recipe_Protein, ProteinUnit); } }
        public string ProteinFormattedValueWithUnit(double? value) { return FormattedValueWithUnit(value, ProteinUnit); }
        public string ProteinFormattedValueWithLabelAndUnit(double? value) { return FormattedValueWithLabelAndUnit(AppResources.Recipe_Protein, value, ProteinUnit); }

        private static string LabelWithUnit(string label, string unit)
        {
            // For example, the label Protein with the unit g gives "Protein (g)".
            return string.Format("{0} ({1})", label, unit);
        }

        private static string FormattedValueWithUnit(double? value, string unit)
        {
            // For example, 12.5 with "g" gives "12.5 g"; a missing value gives an empty string,
            // not the unit on its own.
            return value.HasValue ? string.Format("{0} {1}", FormatNutritionValue(value), unit) : string.Empty;
        }

        private static string FormattedValueWithLabelAndUnit(string label, double? value, string unit)
        {
            // For example, Protein, 12.5 and g give "Protein: 12.5 g"; a missing value gives an
            // empty string rather than "Protein: ".
            return value.HasValue ? string.Format("{0}: {1}", label, FormattedValueWithUnit(value, unit)) : string.Empty;
        }
    }
}
