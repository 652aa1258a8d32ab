using System.Collections.Generic;

namespace GarnoLio.Tests
{
    /// <summary>
    /// Files in other apps' export formats for the import buttons: button id name, file name,
    /// content and the title of the recipe it holds.
    /// </summary>
    public static partial class ImportFiles
    {
        public static IEnumerable<object[]> ArchiveFiles()
        {
            yield break;
        }
    }
}
