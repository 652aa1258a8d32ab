using System.Collections.Generic;
using System.Linq;
using GarnoLio.Core.Interface.DataModel;

namespace GarnoLio.Core.Common
{
    public static partial class Utils
    {
        /// <summary>
        /// The lines without the blank ones at the end; a line is blank when its
        /// plain text is white space.
        /// </summary>
        public static IEnumerable<AttributedString> RemoveTrailingBlankLines(this IEnumerable<AttributedString> lines)
        {
            return lines.Reverse().SkipWhile(l => string.IsNullOrWhiteSpace(l.UnformattedValue)).Reverse();
        }
    }
}
