/*
 * Pairs a DayOfWeek value with a display name.
 */
using System;

namespace GarnoLio.Core.DataModel
{
    public class Weekday
    {
        public DayOfWeek DayOfWeek { get; set; }
        public string Name { get; set; }
    }
}
