/*
 * Pairs a minute count with two display strings, both computed once in the constructor through
 * Formatting.FormatTime.
 */
using GarnoLio.Core.Common;
using Localization.Core;

namespace GarnoLio.Core.DataModel
{
    public class SelectableTime
    {
        public int Minutes { get; set; }
        public string Description { get; set; }
        public string SelectableDescription { get; set; }

        public SelectableTime(int minutes)
        {
            Minutes     = minutes;
            Description = Formatting.FormatTime(minutes);
            // Only this text swaps zero for App_Any, while Description keeps FormatTime's own
            // rendering of zero.
            SelectableDescription = minutes == 0 ? AppResources.App_Any : Formatting.FormatTime(minutes);
        }
    }
}
