/*
 * Converts between a scale factor and the value displayed for it, anchored on the first number
 * parsed from a recipe's serving-size text. When no number is parsed, the factor passes through
 * unchanged and the header shows an adjust label.
 */
using System;
using Localization.Core;
using GarnoLio.Core.Interface;

namespace GarnoLio.Core.DataModel
{
    public class ServingSizeScaler
    {
        /// <summary>
        /// Each property and method below branches on whether this is null.
        /// </summary>
        private RecipeScaler.NumberToken originalRecipeServingSize;

        public string ScaleHeader
        { 
            get
            {
                return (originalRecipeServingSize == null) ? AppResources.Recipe_Adjust + " +/-" :
                    AppResources.Recipe_Serving_size;
            }
        }

        public string DefaultScale 
        { 
            get
            {
                return (originalRecipeServingSize == null) ? "1" :
                    originalRecipeServingSize.ParsedValue;            
            }
        }

        public ServingSizeScaler(string servingSize)
        {
            originalRecipeServingSize = RecipeScaler.GetScalingSizeFirstNumber(servingSize);
        }

        public string GetScaleDisplayValue(string scale)
        {
            return (originalRecipeServingSize != null) ? RecipeScaler.ScaleServingSize(originalRecipeServingSize.ParsedValue, scale) :
                scale;
        }

        public string ConvertScaleDisplayValueToScale(string scaleDisplayValue)
        {
            scaleDisplayValue = scaleDisplayValue.Trim();
            float scale;
            if (RecipeScaler.TryParseScale(scaleDisplayValue, out scale))
            {
                // Example: with a Value of 4, input "6" gives 6 / 4 = 1.5; the format keeps at
                // most five decimals and drops trailing zeros.
                return (originalRecipeServingSize != null) ? (scale / originalRecipeServingSize.Value).ToString("0.#####") :
                    scaleDisplayValue;
            }
            // Input that does not parse as a scale falls back to a factor of 1.
            return "1";
        }
    }
}
