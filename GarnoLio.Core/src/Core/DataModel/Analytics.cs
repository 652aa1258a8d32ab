/*
 * Returns the analytics payload held in AppSettings as one string, and clears it by storing an
 * empty string there.
 */
using GarnoLio.Core.ServiceInterface;
using System;

namespace GarnoLio.Core.DataModel
{
    public class Analytics
    {
        public const int ShowUpgradeDialogAnalyticsId = 0;

        public static string GetAnalyticsData()
        {
            return AppSettings.AnalyticsData;
        }

        public static void ClearAnalyticsData()
        {
            AppSettings.AnalyticsData = String.Empty;
        }
    }
}
