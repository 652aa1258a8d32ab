/*
 * Checks how a recipe's serving size becomes a scale and how the scale changes ingredient text.
 * ServingSizeScaler turns a number of servings into a multiplier string and back, and RecipeScaler
 * applies that string to each ingredient line and steps it up or down.
 */
using GarnoLio.Core.DataModel;
using Xunit;

namespace GarnoLio.Tests
{
    public class RecipeScalingTests
    {
        [Fact]
        public void ServingsChosenOnTheScaleControlScaleTheIngredients()
        {
            // The 4 in the serving size is the base that chosen servings are divided by.
            var scaler = new ServingSizeScaler("Serves 4");

            Assert.Equal("4", scaler.DefaultScale);
            // 6 servings of a recipe for 4 is a multiplier of 1.5, shown back as 6 servings.
            var scale = scaler.ConvertScaleDisplayValueToScale("6");
            Assert.Equal("1.5", scale);
            Assert.Equal("6", scaler.GetScaleDisplayValue(scale));

            // 1 1/2 × 1.5 = 9/4, written back as the mixed fraction 2 1/4.
            Assert.Equal("2 1/4 cups flour", RecipeScaler.ScaleText("1 1/2 cups flour", scale));
            Assert.Equal("375 g butter", RecipeScaler.ScaleText("250 g butter", scale));
            // 0,5 × 1.5 = 0,75; the comma as decimal mark is kept in the result.
            Assert.Equal("0,75 l milk", RecipeScaler.ScaleText("0,5 l milk", scale));
            // The single character ½ is read as 1/2; ½ × 1.5 = 3/4 comes back in slash form.
            Assert.Equal("3/4 tsp salt", RecipeScaler.ScaleText("½ tsp salt", scale));
        }

        [Fact]
        public void WithoutANumberInTheServingSizeTheScaleIsAPlainMultiplier()
        {
            // With no number to divide by, the display value and the multiplier are the same
            // string.
            var scaler = new ServingSizeScaler("a big bowl");

            Assert.Equal("1", scaler.DefaultScale);
            Assert.Equal("2", scaler.ConvertScaleDisplayValueToScale("2"));
            // Text that is no number falls back to the unscaled recipe.
            Assert.Equal("1", scaler.ConvertScaleDisplayValueToScale("lots"));
            // Zero is also refused and falls back to 1.
            Assert.Equal("1", scaler.ConvertScaleDisplayValueToScale("0"));
        }

        [Fact]
        public void ScaleStepsGoByHalvesBelowOneAndByWholeNumbersAbove()
        {
            Assert.Equal("3", RecipeScaler.IncreaseScale("2"));
            Assert.Equal("1", RecipeScaler.IncreaseScale("0.5"));
            Assert.Equal("1", RecipeScaler.DecreaseScale("2"));
            // A fraction is accepted as input: 1/2 goes down to 0.25, answered as a decimal.
            Assert.Equal("0.25", RecipeScaler.DecreaseScale("1/2"));
            Assert.True(RecipeScaler.IsDefaultScale(""));
            // A mixed fraction worth 1.5 is not the default, while empty text counts as the
            // default of 1.
            Assert.False(RecipeScaler.IsDefaultScale("1 1/2"));
        }
    }
}
