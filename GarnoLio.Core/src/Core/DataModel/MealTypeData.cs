using GarnoLio.Core.Common;
using Localization.Core;
using System;
using System.Collections.Generic;
using System.Linq;

namespace GarnoLio.Core.DataModel
{
    /// <summary>
    /// Fixed colour palette and the four built-in meal types; their ids are constants so every
    /// device refers to the same rows.
    /// </summary>
    public class MealTypeData
    {
		public static List<PortableColor> MealTypeColours = new List<PortableColor>()
        {
			new PortableColor(0xEA, 0x44, 0x36), // 234,68,54,255
			new PortableColor(0xfb, 0xbd, 0x06), // 251,189,6,255
			new PortableColor(0xff, 0xeb, 0x3b), // 255,235,59,255
			new PortableColor(0x34, 0xa9, 0x52), // 52,169,82,255
			new PortableColor(0x42, 0x85, 0xF5), // 66,133,245,255
			new PortableColor(0x7b, 0x1f, 0xa2), // 123,31,162,255
			new PortableColor(0x96, 0x4b, 0x00), // 150,75,0,255
			new PortableColor(0x9e, 0x9e, 0x9e)	// 158,158,158,255
        };

		private const int DefaultBreakfastColour = 3; // case 13475
		private const int DefaultLunchColour = 4;
		private const int DefaultDinnerColour = 0;
		private const int DefaultSnackColour = 1;

		private const int DefaultBreakfastMealTime = 480;  //  8.00am
		private const int DefaultLunchMealTime = 720;      // 12.00pm
		private const int DefaultDinnerMealTime = 1080;    //  6.00pm
		private const int DefaultSnackMealTime = 1200;     //  8.00pm

		public static readonly MealType BreakfastMealType = new MealType
        {
			Id = "68EE644B-C931-434B-954F-A393646155CE",
			Name = AppResources.MealType_Breakfast,
			Colour = DefaultBreakfastColour,
			MealTime = DefaultBreakfastMealTime
		};

		public static readonly MealType LunchMealType = new MealType
		{
			Id = "81495C43-3329-49BD-81D5-17FF5FCEB85F",
			Name = AppResources.MealType_Lunch,
			Colour = DefaultLunchColour,
			MealTime = DefaultLunchMealTime
		};

		public static readonly MealType DinnerMealType = new MealType
		{
			Id = "509D325D-D42E-4CA1-8097-52241787E529",
			Name = AppResources.MealType_Dinner,
			Colour = DefaultDinnerColour,
			MealTime = DefaultDinnerMealTime
		};

		public static readonly MealType SnackMealType = new MealType
		{
			Id = "90DE8A9F-3519-4259-B448-A017D673524C",
			Name = AppResources.MealType_Snack,
			Colour = DefaultSnackColour,
			MealTime = DefaultSnackMealTime
		};

		/// <summary>
		/// Any index outside the palette, including a negative one, maps to black rather than
		/// throwing.
		/// </summary>
		public static PortableColor MealTypeColour(int colour)
        {
            if (colour < 0 || colour >= MealTypeColours.Count) {
				return new PortableColor(0x00, 0x00, 0x00);
            }

            return MealTypeColours[colour];
        }

		/// <summary>
		/// Gets a list of the 4 default meal types.
		/// </summary>
		/// <value>The default meal types.</value>
		public static List<MealType> DefaultMealTypes => new List<MealType>
		{
			BreakfastMealType,
			LunchMealType,
			DinnerMealType,
			SnackMealType
		};

		/// <summary>
		/// Gets a representative legacy 'MealType' enum value based on the specified 'DefaultMealType'.
		/// </summary>
		/// <returns>The legacy meal type.</returns>
		/// <param name="mealType">Meal type.</param>
		public static MealType GetLegacyMealType(DefaultMealType mealType)
		{
			// Any value without its own case falls back to breakfast.
			switch (mealType)
			{
				case DefaultMealType.Lunch:
					return LunchMealType;
				case DefaultMealType.Dinner:
					return DinnerMealType;
				case DefaultMealType.Snack:
					return SnackMealType;
				default:
					return BreakfastMealType;
			}
		}

		/// <summary>
		/// Gets the nearest legacy meal type based on the specified 'MealType' name and 'MealTime' values.
		/// </summary>
		/// <returns>The nearest legacy meal type.</returns>
		/// <param name="mealTypeName">Meal type name.</param>
		/// <param name="mealTime">Meal time.</param>
		public static DefaultMealType GetNearestLegacyMealType(string mealTypeName, int mealTime)
		{
			if (mealTypeName == BreakfastMealType.Name)
			{
				return DefaultMealType.Breakfast;
			}

			if (mealTypeName == LunchMealType.Name)
			{
				return DefaultMealType.Lunch;
			}

			if (mealTypeName == DinnerMealType.Name)
			{
				return DefaultMealType.Dinner;
			}

			if (mealTypeName == SnackMealType.Name)
			{
				return DefaultMealType.Snack;
			}

			// Guess the meal type if not one of the default types
			// case 13435 - meal times are stored per meal
			// Info purpose only: BF meal time = 480 (8.00am), LUNCH = 720 (12.00pm), DINNER = 1080 (6.00pm)
			// BF mid-point = 10.00am => 600, LUNCH/DINNER mid-point = 3.00pm => 900
			// Breakfast - 0 to 600, Lunch - 601 to 900, Dinner - 901 and higher

			if (mealTime <= 600)
			{
				return DefaultMealType.Breakfast;
			}

			if (mealTime <= 900)
			{
				return DefaultMealType.Lunch;
			}

			return DefaultMealType.Dinner;
		}
    }
}
