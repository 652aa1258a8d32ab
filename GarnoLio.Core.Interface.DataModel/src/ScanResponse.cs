namespace GarnoLio.Core.Interface.DataModel
{
    /// <summary>
    /// The answer to a scan: the id under which the service keeps the recognised text for the
    /// extract calls, the text itself and the rotation at which the pages were read.
    /// </summary>
    public class ScanResponse
    {
        public string ScanId { get; set; }
        public string Text { get; set; }
        public ScanPageRotation PageRotation { get; set; }
    }
}
