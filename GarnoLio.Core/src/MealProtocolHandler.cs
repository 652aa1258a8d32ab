/*
 * Turns a URI with the path "meal" into a handler that carries the value after the first '=' in
 * its query.
 */
using System;
using GarnoLio.Common;

public class MealProtocolHandler : ProtocolHandler
{
    private const string mealPath = "meal";
    public string MealId;

    public MealProtocolHandler(string mealId)
    {
        MealId = mealId;
    }

    public static bool TryParseUri(Uri uri, out ProtocolHandler protocolHandler)
    {
        string path = uri.AbsolutePath;
        string query = uri.Query;

        if (path == mealPath)
        {
            // For "?id=42", parts is ["id","42"], so the id is "42"; the name before '=' is not
            // checked, and an empty query gives one part and fails.
            string[] parts = query.TrimStart('?').Split('=');
            if (parts.Length > 1)
            {
                string mealId = parts[1];
                protocolHandler = new MealProtocolHandler(mealId);
                return true;
            }
        }

        protocolHandler = null;
        return false;
    }
}
