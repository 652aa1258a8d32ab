/*
 * Pairs an integer rating with display text that is built once in the constructor.
 */
using GarnoLio.Core.Common;
using Localization.Core;

namespace GarnoLio.Core.DataModel
{
    public class SelectableRating
    {
        public int Rating { get; set; }
        public string Description { get; set; }

        public SelectableRating(int rating)
        {
            Rating      = rating;
            // Zero uses the App_Any resource, 3 gives three star characters, and a negative rating
            // makes the string constructor throw.
            Description = rating == 0 ? AppResources.App_Any : new string('★', rating);
        }
    }
}
