/*
 * Defines the three-way button result and two callbacks through which a message box reports its
 * dismissal by tag; one also returns entered text.
 */
namespace GarnoLio.Common
{
    public enum CustomMessageBoxResult
    {
        PositiveButton,
        NegativeButton,
        None
    }

    public interface ITextInputMessageBoxDialogListener
    {
        void TextInputMessageBoxDialogDismissed(string tag, CustomMessageBoxResult result, string value);
    }

    public interface IMessageBoxDialogListener
    {
        void MessageBoxDialogDismissed(string tag, CustomMessageBoxResult result);
    }
}
