using System.Collections.Generic;
using System.Text;

namespace GarnoLio.Tests
{
    /// <summary>
    /// Files in other apps' export formats for the import buttons: button id name, file name,
    /// content and the title of the recipe it holds.
    /// </summary>
    public static partial class ImportFiles
    {
        public static IEnumerable<object[]> TextFiles()
        {
            yield return new object[]
            {
                "button_ImportFile_FileNameMealMaster", "Toast.mmf",
                Encoding.Latin1.GetBytes("MMMMM----- Recipe via Meal-Master (tm) v8.05\r\n      Title: Picked toast\r\n      1    Slice bread\r\n\r\n  Toast it.\r\nMMMMM\r\n"),
                "Picked toast",
            };
        }
    }
}
