// Stand-in for Android.Views.InputMethods: the soft keyboard (shown or hidden, nothing more) and the editor actions.
namespace Android.Views.InputMethods
{
    public enum ImeAction
    {
        ImeNull = 0,
        Unspecified = 0,
        None = 1,
        Go = 2,
        Search = 3,
        Send = 4,
        Next = 5,
        Done = 6,
    }

    [System.Flags]
    public enum ShowFlags
    {
        None = 0,
        Implicit = 1,
        Forced = 2,
    }

    [System.Flags]
    public enum HideSoftInputFlags
    {
        None = 0,
        ImplicitOnly = 1,
        NotAlways = 2,
    }

    /// <summary>
    /// Keeps whether the soft keyboard is shown.
    /// </summary>
    public class InputMethodManager : Java.Lang.Object
    {
        static bool shown;

        public bool IsActive
        {
            get { return true; }
        }

        public bool ShowSoftInput(View view, ShowFlags flags)
        {
            shown = true;
            return true;
        }

        public bool HideSoftInputFromWindow(IBinder windowToken, HideSoftInputFlags flags)
        {
            shown = false;
            return true;
        }

        public void ToggleSoftInput(ShowFlags showFlags, HideSoftInputFlags hideFlags)
        {
            shown = !shown;
        }
    }
}
