/*
 * Pins down the parsing helpers in GarnoLio.Core.Common by calling their static methods and string
 * extensions directly with fixed inputs. It covers free-form and ISO duration times read as whole
 * minutes, whitespace and entity cleanup, list joining, RTF stripping and plist XML reading. No
 * state is shared, so the tests can run in any order.
 */
using System;
using System.Collections.Generic;
using System.Xml.Linq;
using GarnoLio.Core.Common;
using Xunit;

namespace GarnoLio.Tests
{
    /// <summary>
    /// The parsing rules the recipe providers and file importers rest on.
    /// </summary>
    public class UtilsTests
    {
        /// <summary>
        /// Ranges take the upper bound, fractions scale the unit (1 1/2 hours is 90), colon form is
        /// hours:minutes (1:15 is 75), and empty or null give 0 instead of throwing.
        /// </summary>
        [Theory]
        [InlineData("1 hr 30 mins", 90)]
        [InlineData("45 minutes", 45)]
        [InlineData("1:15", 75)]
        [InlineData("1 1/2 hours", 90)]
        [InlineData("PT0H15", 15)]
        [InlineData("2 Std. 10 Min.", 130)]
        [InlineData("10-15 mins", 15)]
        [InlineData("", 0)]
        [InlineData(null, 0)]
        public void ParseTime_reads_free_form_times_into_minutes(string text, int minutes)
        {
            Assert.Equal(minutes, Utils.ParseTime(text));
        }

        /// <summary>
        /// Unlike ParseTime, this parser is strict: lowercase designators still parse, but "PT0H15"
        /// lacks its M and yields 0.
        /// </summary>
        [Theory]
        [InlineData("PT1H30M", 90)]
        [InlineData("P0DT0H15M", 15)]
        [InlineData("pt20m", 20)]
        [InlineData("PT0H15", 0)]
        [InlineData("20 minutes", 0)]
        public void ParseXMLDuration_reads_iso_durations_and_gives_0_for_others(string text, int minutes)
        {
            Assert.Equal(minutes, Utils.ParseXMLDuration(text));
        }

        [Fact]
        public void Text_is_cleaned_and_joined_into_lines()
        {
            // Line breaks, tabs and &nbsp; collapse to single spaces, &amp; decodes, and the ends
            // are trimmed.
            Assert.Equal("2 cups flour & salt", Utils.CleanWhiteSpace("  2\r\n cups&nbsp;\tflour &amp; salt "));
            Assert.Equal("1. Mix" + Environment.NewLine + "2. Bake", Utils.ConvertListToNumberedLines(new[] { "Mix", "Bake" }, true));
            Assert.Equal("Mix" + Environment.NewLine + "Bake", new[] { "Mix", "Bake" }.ConvertListToNumberedLines(false));
            // Only outer blank or whitespace-only lines go; the empty line between "a" and "b"
            // stays.
            Assert.Equal(new[] { "a", "", "b" }, new[] { "", " ", "a", "", "b", "  " }.RemoveLeadingAndTrailingBlankLines());
            Assert.Equal("12.5", "Fat: 12.5 g, 3 g sat".ExtractFirstDecimalFromString());
            Assert.Equal("https://example.com/a/b/", Utils.GetParentUriString(new Uri("https://example.com/a/b/page.html?x=1")));
            Assert.Equal("a, b", "a, b, , ".TrimEnd(", ").TrimSingleOccurenceFromEnd(", "));
            // One call removes just one trailing ", ", leaving the earlier one in place.
            Assert.Equal("a, b, ", "a, b, , ".TrimSingleOccurenceFromEnd(", "));
        }

        [Fact]
        public void StripRichTextFormat_keeps_only_the_text()
        {
            // The font table, colour table and \* group are dropped, \par becomes a newline and
            // the \'b0 hex escape becomes a degree sign.
            var rtf = @"{\rtf1\ansi{\fonttbl{\f0 Arial;}}{\colortbl;\red0\green0\blue0;}\f0 Mix the {\b flour}\par Bake at 180\'b0C{\*\generator x;}}";
            Assert.Equal("Mix the flour" + Environment.NewLine + "Bake at 180\u00B0C", RichTextStripper.StripRichTextFormat(rtf));
            Assert.Equal("plain text", RichTextStripper.StripRichTextFormat("plain text"));
        }

        [Fact]
        public void ParsePListNode_reads_dicts_arrays_and_values()
        {
            // Each value takes the key just before it; data is base64, so "AQID" must decode to
            // bytes 1, 2, 3.
            var xml = XElement.Parse("<array><dict><key>NAME</key><string>Soup</string><key>SERVINGS</key><integer>4</integer>" +
                "<key>FAV</key><true/><key>IMAGE</key><data>AQID</data></dict></array>");

            var list = Assert.IsType<List<object>>(PList.ParsePListNode(xml));
            var dict = Assert.IsType<Dictionary<string, object>>(Assert.Single(list));
            Assert.Equal("Soup", dict["NAME"]);
            Assert.Equal(4, (int)dict["SERVINGS"]);
            Assert.Equal(true, dict["FAV"]);
            Assert.Equal(new byte[] { 1, 2, 3 }, dict["IMAGE"]);
        }
    }
}
