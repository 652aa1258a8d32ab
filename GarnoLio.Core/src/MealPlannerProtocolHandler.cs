using System;
using GarnoLio.Common;

/// <summary>
/// Opens the meal planner on a given day.
/// </summary>
public class MealPlannerProtocolHandler : ProtocolHandler
{
    private const string mealPlannerPath = "mealplanner";
    public DateTime Date;

    public MealPlannerProtocolHandler(DateTime date)
    {
        Date = date;
    }

    public static bool TryParseUri(Uri uri, out ProtocolHandler protocolHandler)
    {
        string path = uri.AbsolutePath;
        string query = uri.Query;

        if (path == mealPlannerPath)
        {
            // With no query, the planner opens on today's local date at midnight.
            DateTime date = DateTime.Today;
            if (!string.IsNullOrEmpty(query))
            {
                // For example, "?date=05032024" gives 5 March 2024; the name before '=' is not
                // checked, and the format never depends on the device culture.
                // A query without '=' or with another date format is not a planner link.
                string[] parts = query.TrimStart('?').Split('=');
                if (parts.Length < 2 || !DateTime.TryParseExact(parts[1], "ddMMyyyy", System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.None, out date))
                {
                    protocolHandler = null;
                    return false;
                }
            }

            protocolHandler = new MealPlannerProtocolHandler(date);
            return true;
        }

        protocolHandler = null;
        return false;
    }
}
