// Part of the stand-in for the GarnoLio web service: its reading of a recipe out of plain text,
// by plain line rules.
using GarnoLio.Core.Interface.DataModel;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace GarnoLioService
{
    /// <summary>
    /// Line rules: headings ("Ingredients", "Method", "Notes"...) open a section; "Serves 4",
    /// "Prep time: 10 min", "Cook time: 1 hour" lines give the serving size and times; the
    /// first other line is the title. Without headings, a line that starts with a quantity or a
    /// bullet is an ingredient and any other line a direction. Bullets, step numbers and
    /// hashtag-only lines are dropped.
    /// </summary>
    public static class RecipeTextExtractor
    {
        private static readonly Regex IngredientsHeading = new Regex(@"^(ingredients?|what you('ll| will) need|you('ll| will) need)\s*:?$", RegexOptions.IgnoreCase);
        private static readonly Regex DirectionsHeading = new Regex(@"^(directions?|method|instructions?|preparation|steps?)\s*:?$", RegexOptions.IgnoreCase);
        private static readonly Regex NotesHeading = new Regex(@"^(notes?|tips?)\s*:?$", RegexOptions.IgnoreCase);
        private static readonly Regex ServingSizeLine = new Regex(@"^(serves|servings|serving size|makes|yield|portions)\b\s*:?\s*(?<value>.+)$", RegexOptions.IgnoreCase);
        private static readonly Regex PreparationTimeLine = new Regex(@"^prep(aration)?\.?\s+time\s*:?\s*(?<value>.+)$", RegexOptions.IgnoreCase);
        private static readonly Regex CookingTimeLine = new Regex(@"^cook(ing)?\s+time\s*:?\s*(?<value>.+)$", RegexOptions.IgnoreCase);
        private static readonly Regex Bullet = new Regex(@"^([\u2022\u25CF\u25AA\-\*\u2013\u00B7]|\d+[\.\)])\s+");
        private static readonly Regex StepNumber = new Regex(@"^((step\s*)?\d+[\.\):]|step\s*\d+)\s*", RegexOptions.IgnoreCase);
        private static readonly Regex Quantity = new Regex(@"^([\d\u00BC-\u00BE\u2150-\u215E]|(a|an|one|two|three|half|pinch|handful)\s)", RegexOptions.IgnoreCase);
        private static readonly Regex InlineIngredients = new Regex(@"\s*[,;]\s+(?=[\d\u00BC-\u00BE\u2150-\u215E])|\s+[\u2022\u25CF\u25AA\u00B7]\s+");
        private static readonly Regex InlineSteps = new Regex(@"\s+(?=(?:step\s*)?\d+[\.\):]\s)", RegexOptions.IgnoreCase);
        private static readonly Regex HashtagsOnly = new Regex(@"^(#\S+\s*)+$");

        private enum Section { None, Ingredients, Directions, Notes }

        /// <summary>
        /// The parts of a recipe found in the text; a part not found is null (times 0).
        /// </summary>
        public static ScannedRecipe Extract(string text)
        {
            var recipe = new ScannedRecipe();
            var ingredients = new List<string>();
            var directions = new List<string>();
            var notes = new List<string>();
            var section = Section.None;

            foreach (var rawLine in SplitLines(text))
            {
                var line = rawLine.Trim();
                if (line.Length == 0 || HashtagsOnly.IsMatch(line))
                {
                    continue;
                }

                Match match;
                if (IngredientsHeading.IsMatch(line)) { section = Section.Ingredients; }
                else if (DirectionsHeading.IsMatch(line)) { section = Section.Directions; }
                else if (NotesHeading.IsMatch(line)) { section = Section.Notes; }
                else if ((match = ServingSizeLine.Match(line)).Success && recipe.ServingSize == null) { recipe.ServingSize = match.Groups["value"].Value.Trim(); }
                else if ((match = PreparationTimeLine.Match(line)).Success) { recipe.PreparationTime = ParseMinutes(match.Groups["value"].Value); }
                else if ((match = CookingTimeLine.Match(line)).Success) { recipe.CookingTime = ParseMinutes(match.Groups["value"].Value); }
                else if (recipe.Title == null && section == Section.None) { recipe.Title = line; }
                else if (section == Section.Ingredients) { ingredients.Add(Bullet.Replace(line, string.Empty)); }
                else if (section == Section.Directions) { directions.Add(StepNumber.Replace(Bullet.Replace(line, string.Empty), string.Empty)); }
                else if (section == Section.Notes) { notes.Add(Bullet.Replace(line, string.Empty)); }
                else if (Quantity.IsMatch(line) || Bullet.IsMatch(line)) { ingredients.Add(Bullet.Replace(line, string.Empty)); }
                else { directions.Add(StepNumber.Replace(line, string.Empty)); }
            }

            recipe.Ingredients = Join(ingredients);
            recipe.Directions = Join(directions);
            recipe.Notes = Join(notes);
            return recipe;
        }

        /// <summary>
        /// A line that opens the ingredients, directions or notes.
        /// </summary>
        public static bool IsHeading(string line)
        {
            return IngredientsHeading.IsMatch(line) || DirectionsHeading.IsMatch(line) || NotesHeading.IsMatch(line);
        }

        /// <summary>
        /// "1 hour 10 minutes", "1h 10m", "70 min", "1:10" and "1.5 hours" in minutes; 0 when none.
        /// </summary>
        public static int ParseMinutes(string value)
        {
            value = value.Trim().ToLowerInvariant();
            var clock = Regex.Match(value, @"^(\d+):(\d{2})$");
            if (clock.Success)
            {
                return int.Parse(clock.Groups[1].Value) * 60 + int.Parse(clock.Groups[2].Value);
            }

            double minutes = 0;
            foreach (Match part in Regex.Matches(value, @"(\d+(?:[\.,]\d+)?)\s*(h|hr|hrs|hour|hours|m|min|mins|minute|minutes)\b"))
            {
                var amount = double.Parse(part.Groups[1].Value.Replace(',', '.'), System.Globalization.CultureInfo.InvariantCulture);
                minutes += part.Groups[2].Value.StartsWith("h") ? amount * 60 : amount;
            }

            if (minutes == 0 && Regex.IsMatch(value, @"^\d+$"))
            {
                minutes = int.Parse(value);
            }

            return (int)Math.Round(minutes);
        }

        /// <summary>
        /// The text cleaned for one recipe part: the single line of a title or serving size,
        /// the minutes of a time, the lines (without bullets or step numbers) of the others.
        /// </summary>
        public static string CleanForPart(string text, ExtractProperty part)
        {
            var lines = SplitLines(text).Select(l => l.Trim()).Where(l => l.Length > 0).ToList();
            switch (part)
            {
                case ExtractProperty.Title:
                case ExtractProperty.ServingSize:
                case ExtractProperty.Source:
                    return string.Join(" ", lines);
                case ExtractProperty.PreparationTime:
                case ExtractProperty.CookingTime:
                    return ParseMinutes(string.Join(" ", lines)).ToString();
                case ExtractProperty.Directions:
                    return Join(lines.Select(l => StepNumber.Replace(Bullet.Replace(l, string.Empty), string.Empty)));
                default:
                    return Join(lines.Select(l => Bullet.Replace(l, string.Empty)));
            }
        }

        /// <summary>
        /// Pasted text laid out as one recipe part: a heading that names the part ("Ingredients",
        /// "Method:") is dropped, alone on its line or before a colon; a line of several ingredients
        /// ("2 eggs, 100 g flour", "2 eggs \u2022 salt") or of numbered steps ("1. Mix. 2. Fry.") is
        /// split into one line each.
        /// </summary>
        public static string SplitPlainText(string text, ExtractProperty part)
        {
            var heading = part == ExtractProperty.Ingredients ? IngredientsHeading : part == ExtractProperty.Directions ? DirectionsHeading : part == ExtractProperty.Notes ? NotesHeading : null;
            var lines = new List<string>();
            foreach (var rawLine in SplitLines(text))
            {
                var line = rawLine.Trim();
                int colon = line.IndexOf(':');
                if (heading != null && heading.IsMatch(line))
                {
                    continue;
                }
                if (heading != null && colon > 0 && heading.IsMatch(line.Substring(0, colon + 1)))
                {
                    line = line.Substring(colon + 1).Trim();
                }

                if (part == ExtractProperty.Ingredients)
                {
                    lines.AddRange(InlineIngredients.Split(line));
                }
                else if (part == ExtractProperty.Directions && StepNumber.IsMatch(line))
                {
                    lines.AddRange(InlineSteps.Split(line));
                }
                else
                {
                    lines.Add(line);
                }
            }

            return string.Join("\n", lines);
        }

        private static IEnumerable<string> SplitLines(string text)
        {
            return (text ?? string.Empty).Replace("\r\n", "\n").Replace('\r', '\n').Split('\n');
        }

        private static string Join(IEnumerable<string> lines)
        {
            var list = lines.ToList();
            return list.Count == 0 ? null : string.Join("\n", list);
        }
    }
}
