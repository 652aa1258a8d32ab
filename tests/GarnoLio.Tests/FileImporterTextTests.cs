using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using GarnoLio.Core.DataModel.FileImporters;
using Xunit;

namespace GarnoLio.Tests
{
    /// <summary>
    /// Rules of the text importers of other apps' export files.
    /// </summary>
    [Collection("Core")]
    public class FileImporterTextTests
    {
        [Fact]
        public void AccuChef_H_I_and_K_lines_of_one_ingredient_join_into_one_line()
        {
            var text = "*****AccuChef Import File\r\nARolls\r\nH2 cups\r\nIflour\r\nKsifted\r\nH1 tsp\r\nIsalt\r\nIyeast\r\nJBake.\r\nZ.....End of recipe definition\r\n";

            var recipe = Assert.Single(FileImporterAccuChef.ImportFromFileStream("Rolls.txt", new MemoryStream(Encoding.Latin1.GetBytes(text)), null, false, CancellationToken.None).ToList());

            Assert.Equal(string.Join(Environment.NewLine, "2 cups flour, sifted", "1 tsp salt", "yeast"), recipe.Ingredients);
        }
    }
}
