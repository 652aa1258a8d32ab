/*
 * Reads text from the system clipboard through the application context's clipboard service, so
 * neither method needs an Activity. HasClipboardText only inspects the clip description, while
 * GetClipboardText coerces the first clip item to text.
 */
using Android.Content;
using Android.Content.Res;

namespace GarnoLio.Common
{
    public static class ClipboardUtils
    {
        public static bool HasClipboardText()
        {
            var manager = (ClipboardManager)(Android.App.Application.Context.GetSystemService(Context.ClipboardService));

            // True only when a clip exists, its description is present and it declares plain or
            // HTML text, so clips holding only a URI or intent are rejected.
            return manager.HasPrimaryClip && 
                manager.PrimaryClipDescription != null && 
                (manager.PrimaryClipDescription.HasMimeType("text/plain") || manager.PrimaryClipDescription.HasMimeType("text/html"));
        }

        public static string GetClipboardText()
        {
            var manager = (ClipboardManager)(Android.App.Application.Context.GetSystemService(Context.ClipboardService));

            // No clip yields an empty string, while a missing clip or first item on the next line
            // yields null, so callers may see either.
            if (!manager.HasPrimaryClip)
            {
                return string.Empty;
            }

            // CoerceToText turns the first item into text even when it holds a URI or intent
            // rather than text; items after the first are ignored.
            return manager.PrimaryClip?.GetItemAt(0)?.CoerceToText(Android.App.Application.Context);
        }
    }
}
