/*
 * Adds an extension method on TextView that returns the currently selected text, or an empty
 * string when nothing is selected.
 */
using Android.Content;
using Android.Widget;

namespace GarnoLio.Common
{
    public static class ViewUtils
    {
        public static string GetSelectedText(this TextView textView)
        {
            int start = textView.SelectionStart;
            int end = textView.SelectionEnd;

            // SelectionStart and SelectionEnd are negative when there is no selection, and equal
            // when there is only a cursor.
            if (start < 0 || end < 0 || start == end)
                return string.Empty;

            // A selection dragged backwards has end before start; for example start 10 and end 4
            // become Substring(4, 6).
            if (end < start)
            {
                int temp = end;
                end = start;
                start = temp;
            }

            return textView.Text?.Substring(start, end - start) ?? string.Empty;
        }
    }
}
