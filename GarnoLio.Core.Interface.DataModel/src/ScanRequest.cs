using System.Collections.Generic;

namespace GarnoLio.Core.Interface.DataModel
{
    /// <summary>
    /// Photos of a recipe's pages sent to the web service for text recognition.
    /// </summary>
    public class ScanRequest
    {
        public List<byte[]> Photos { get; set; }
    }
}
