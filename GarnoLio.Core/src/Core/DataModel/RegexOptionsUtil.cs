/*
 * Exposes RegexOptions.Compiled when the enum parses from the name "Compiled", and
 * RegexOptions.None otherwise. The value is resolved once, in the static constructor.
 */
using System;
using System.Text.RegularExpressions;

namespace GarnoLio.Core.DataModel
{
    internal static class RegexOptionsUtil
    {
        private static readonly RegexOptions _compiled;

        static RegexOptionsUtil()
        {
            RegexOptions compiled;
            _compiled = Enum.TryParse<RegexOptions>("Compiled", out compiled) ? compiled : RegexOptions.None;
        }

        public static RegexOptions Compiled
        {
            get { return _compiled; }
        }
    }
}
