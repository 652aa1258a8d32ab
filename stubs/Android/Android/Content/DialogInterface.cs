// Stand-in for Android.Content.IDialogInterface, its listeners and DialogClickEventArgs: a dialog's buttons as seen by its callers.
using System;

namespace Android.Content
{
    public interface IDialogInterface : Android.Runtime.IJavaObject
    {
        void Cancel();

        void Dismiss();
    }

    public interface IDialogInterfaceOnCancelListener : Android.Runtime.IJavaObject
    {
        void OnCancel(IDialogInterface dialog);
    }

    public interface IDialogInterfaceOnMultiChoiceClickListener : Android.Runtime.IJavaObject
    {
        void OnClick(IDialogInterface dialog, int which, bool isChecked);
    }

    /// <summary>
    /// Which button or list row of a dialog was pressed.
    /// </summary>
    public class DialogClickEventArgs : EventArgs
    {
        public DialogClickEventArgs(int which)
        {
            Which = which;
        }

        public int Which { get; private set; }
    }

    public enum DialogButtonType
    {
        Positive = -1,
        Negative = -2,
        Neutral = -3,
    }
}
