/*
 * Shows modal message dialogs and reports how the user closed them. Simple alerts go through
 * MessageBoxDialog, a support-library DialogFragment whose texts travel in its Arguments bundle,
 * so the fragment manager can rebuild it. One overload instead builds a plain AlertDialog and
 * returns a task that its button and dismiss events complete. Both fragment dialogs report back to
 * the hosting activity only when notifyDismiss is set and the activity implements the matching
 * listener interface, which is picked up in OnAttach. TextInputMessageBoxDialog adds an EditText
 * whose text is flattened with CleanString before it is handed back.
 */
namespace GarnoLio.Common
{
    using System.Threading.Tasks;

    using global::Android.App;

    using global::Android.Content;

    using global::Android.OS;

    using global::Android.Support.V4.App;

    using global::Android.Widget;

    using Localization.Core;

    using GarnoLio.Core.ServiceInterface;

    using DialogFragment = global::Android.Support.V4.App.DialogFragment;

    /// <summary>
    /// Backs IMessageBoxUtils for callers that need a one-button alert. The context must be a
    /// FragmentActivity, because it is cast directly and any other type throws
    /// InvalidCastException.
    /// </summary>
    public class MessageBoxUtils : IMessageBoxUtils
    {                 
        /// <summary>
        /// Returns an already-completed task, so awaiting it does not wait for the user. Because
        /// notifyDismiss is false and the tag is empty, no listener ever hears about the result.
        /// </summary>
        Task IMessageBoxUtils.ShowMessageBox(object context, string message, string caption)
        {
            MessageBoxDialog.Show((FragmentActivity)context,
                                  caption,
                                  message,
                                  AppResources.App_OK,
                                  string.Empty,
                                  false,
                                  string.Empty);

            return Task.FromResult(0);
        }

        /// <summary>
        /// Same as the interface version, but the caller chooses the button text. It is
        /// fire-and-forget and gives no result.
        /// </summary>
        public static void ShowMessageBox(object context, string message, string caption, string positiveButtonText)
        {
            MessageBoxDialog.Show((FragmentActivity)context,
                                  caption,
                                  message,
                                  positiveButtonText,
                                  string.Empty,
                                  false,
                                  string.Empty);
        }

        /// <summary>
        /// The task completes with PositiveButton when Close is pressed, and with None when the
        /// dialog is closed any other way, such as back or an outside tap.
        /// </summary>
        public static Task ShowMessageBox(global::Android.Content.Context context, string message, string caption)
        {
            var builder = new AlertDialog.Builder(context);
            builder.SetTitle(caption);
            builder.SetMessage(message);

            builder.Create();
            var completion = new TaskCompletionSource<CustomMessageBoxResult>();

            builder.SetPositiveButton(
                AppResources.App_Close, 
                (sender, args) =>
                {
                    // This status check prevents a second SetResult, which would throw. A
                    // TaskCompletionSource task that has not completed reports
                    // WaitingForActivation.
                    if (completion.Task.Status == TaskStatus.WaitingForActivation)
                    {
                        completion.SetResult(CustomMessageBoxResult.PositiveButton);
                    }
                });

            var dialog = builder.Show();
            // Dismiss also fires after the Close button closes the dialog. That click handler runs
            // first, so here the task is already complete and the PositiveButton result stays.
            dialog.DismissEvent += (sender, args) =>
                {
                    if (completion.Task.Status == TaskStatus.WaitingForActivation)
                    {
                        completion.SetResult(CustomMessageBoxResult.None);
                    }
                };

            return completion.Task;
        }
    }

    /// <summary>
    /// A fragment-based alert whose settings are read back from Arguments in OnCreate. Because of
    /// that, a re-created instance shows the same texts without the static Show being called again.
    /// </summary>
    public class MessageBoxDialog : DialogFragment
    {
        /// <summary>
        /// Set in OnAttach from the hosting context. It stays null when the activity does not
        /// implement the interface, which turns off all callbacks.
        /// </summary>
        private IMessageBoxDialogListener listener = null;

        private string title;
        private string message;
        private string positiveButtonText;
        private string negativeButtonText;
        private bool notifyDismiss;

        /// <summary>
        /// The tag goes to the fragment manager and comes back to the listener as this.Tag. It is
        /// how a host tells apart which dialog closed.
        /// </summary>
        public static void Show(FragmentActivity activity, string title, string message, string positiveButtonText, string negativeButtonText, bool notifyDismiss, string tag)
        {
            var df = NewInstance(title, message, positiveButtonText, negativeButtonText, notifyDismiss);

            df.Show(activity.SupportFragmentManager, tag);
        }

        /// <summary>
        /// Cancelable lets a back press or an outside tap close the dialog. That path goes to
        /// OnCancel and reports None.
        /// </summary>
        public static MessageBoxDialog NewInstance(string title, string message, string positiveButtonText, string negativeButtonText, bool notifyDismiss)
        {
            var args = new Bundle();
            // These keys must match the ones read back in OnCreate.
            args.PutString("Title", title);
            args.PutString("Message", message);
            args.PutString("PositiveButtonText", positiveButtonText);
            args.PutString("NegativeButtonText", negativeButtonText);
            args.PutBoolean("NotifyDismiss", notifyDismiss);

            var df = new MessageBoxDialog
            {
                Cancelable = true,
                Arguments = args
            };

            return df;
        }

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            this.title = this.Arguments.GetString("Title");
            this.message = this.Arguments.GetString("Message");
            this.positiveButtonText = this.Arguments.GetString("PositiveButtonText");
            this.negativeButtonText = this.Arguments.GetString("NegativeButtonText");
            this.notifyDismiss = this.Arguments.GetBoolean("NotifyDismiss");
        }

        public override Dialog OnCreateDialog(Bundle bundle)
        {
            base.OnCreateDialog(bundle);

            AlertDialog.Builder builder = new AlertDialog.Builder(this.Activity);
            builder.SetTitle(this.title);
            
            // Null or empty texts are left out. For example, passing string.Empty as the negative
            // text gives a dialog with one button.
            if (!string.IsNullOrEmpty(this.message)) 
            { 
                builder.SetMessage(this.message);
            }

            if (!string.IsNullOrEmpty(this.positiveButtonText)) 
            { 
                builder.SetPositiveButton(this.positiveButtonText, this.PositiveButtonPressed);
            }

            if (!string.IsNullOrEmpty(this.negativeButtonText)) 
            { 
                builder.SetNegativeButton(this.negativeButtonText, this.NegativeButtonPressed);
            }

            return builder.Create();
        }

        /// <summary>
        /// Only reports the result. The AlertDialog closes itself after any button click.
        /// </summary>
        private void PositiveButtonPressed(object s, DialogClickEventArgs e) 
        {
            if (this.notifyDismiss && this.listener != null)
            {
                this.listener.MessageBoxDialogDismissed(this.Tag, CustomMessageBoxResult.PositiveButton);
            }
        }

        private void NegativeButtonPressed(object s, DialogClickEventArgs e) 
        {
            if (this.notifyDismiss && this.listener != null)
            {
                this.listener.MessageBoxDialogDismissed(this.Tag, CustomMessageBoxResult.NegativeButton);
            }
        }

        /// <summary>
        /// Reached only through back or an outside tap, never through a button, and reported as
        /// None.
        /// </summary>
        public override void OnCancel(IDialogInterface dialog)
        {
            if (this.notifyDismiss && this.listener != null)
            {
                this.listener.MessageBoxDialogDismissed(this.Tag, CustomMessageBoxResult.None);
            }
        }

        /// <summary>
        /// Any hosting activity that implements the listener interface becomes the callback target.
        /// Every other context leaves listener null.
        /// </summary>
        public override void OnAttach(Context context)
        {
            base.OnAttach(context);
            this.listener = context as IMessageBoxDialogListener;
        }
    }

    /// <summary>
    /// Same Arguments-based pattern as MessageBoxDialog, plus an editable value. The initial text
    /// comes from Arguments, and whatever the user typed is returned when the dialog closes.
    /// </summary>
    public class TextInputMessageBoxDialog : DialogFragment
    {
        private ITextInputMessageBoxDialogListener listener = null;

        private string title;
        private string message;
        private string positiveButtonText;
        private string negativeButtonText;
        private string value;
        private bool notifyDismiss;
        private EditText editText;

        public static void Show(FragmentActivity activity, string title, string message, string positiveButtonText, string negativeButtonText, string value, bool notifyDismiss, string dialogTag)
        {
            var df = NewInstance(title, message, positiveButtonText, negativeButtonText, value, notifyDismiss);

            df.Show(activity.SupportFragmentManager, dialogTag);
        }

        public static TextInputMessageBoxDialog NewInstance(string title, string message, string positiveButtonText, string negativeButtonText, string value, bool notifyDismiss)
        {
            var args = new Bundle();
            args.PutString("Title", title);
            args.PutString("Message", message);
            args.PutString("PositiveButtonText", positiveButtonText);
            args.PutString("NegativeButtonText", negativeButtonText);
            args.PutString("Value", value);
            args.PutBoolean("NotifyDismiss", notifyDismiss);

            var df = new TextInputMessageBoxDialog
            {
                Cancelable = true,
                Arguments = args
            };

            return df;
        }

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            this.title = this.Arguments.GetString("Title");
            this.message = this.Arguments.GetString("Message");
            this.positiveButtonText = this.Arguments.GetString("PositiveButtonText");
            this.negativeButtonText = this.Arguments.GetString("NegativeButtonText");
            this.value = this.Arguments.GetString("Value");
            this.notifyDismiss = this.Arguments.GetBoolean("NotifyDismiss");
        }

        public override Dialog OnCreateDialog(Bundle bundle)
        {
            base.OnCreateDialog(bundle);

            AlertDialog.Builder builder = new AlertDialog.Builder(this.Activity);
            builder.SetTitle(this.title);
            
            if (!string.IsNullOrEmpty(this.message)) 
            { 
                builder.SetMessage(this.message);
            }

            var view = ((Activity)this.Activity).LayoutInflater.Inflate(Resource.Layout.TextInputMessageBoxDialog, null);
            builder.SetView(view);
                
            this.editText = view.FindViewById<EditText>(Resource.Id.MessageBoxDialog_EditText);
            // Pressing Done, or Enter, submits the dialog in the same way as the positive button.
            this.editText.EditorAction += this.editText_EditorAction;
            this.editText.SetOnKeyListener(new IgnoreEnterKeyListener());

            // The text is seeded only on first creation. When a saved bundle exists, the EditText
            // brings back what the user had typed, and writing the value again would overwrite it.
            if (bundle == null)
            {
                this.editText.Text = this.value;
            }

            if (!string.IsNullOrEmpty(this.positiveButtonText)) 
            { 
                builder.SetPositiveButton(this.positiveButtonText, this.PositiveButtonPressed);
            }

            if (!string.IsNullOrEmpty(this.negativeButtonText)) 
            { 
                builder.SetNegativeButton(this.negativeButtonText, this.NegativeButtonPressed);
            }

            return builder.Create();
        }

        private void editText_EditorAction(object sender, TextView.EditorActionEventArgs e)
        {
            e.Handled = false;

            var imeActionDone = global::Android.Views.InputMethods.ImeAction.Done;
            var imeActionNull = global::Android.Views.InputMethods.ImeAction.ImeNull;
            // Accepts Done from the soft keyboard, or an Enter key event (ImeNull) on key-down
            // only, so the matching key-up cannot submit a second time.
            if ((e.ActionId == imeActionDone)
                || ((e.ActionId == imeActionNull) && (e.Event.Action == global::Android.Views.KeyEventActions.Down)))
            {
                // The handler ignores its arguments, so nulls are passed. Dismiss is needed
                // because no dialog button is closing the dialog here.
                this.PositiveButtonPressed(null, null);
                e.Handled = true;
                this.Dismiss();
            }
        }

        private void PositiveButtonPressed(object s, DialogClickEventArgs e) 
        {
           // A positive result is reported only for text that is not blank after line breaks and
           // tabs become spaces. For example, "\n\t" cleans to two spaces and the listener gets no
           // callback at all.
           var cleanedString = this.editText.Text.CleanString();
            if (this.notifyDismiss && this.listener != null && !string.IsNullOrWhiteSpace(cleanedString))
            {
                this.listener.TextInputMessageBoxDialogDismissed(this.Tag, CustomMessageBoxResult.PositiveButton, cleanedString);
            }
        }

        private void NegativeButtonPressed(object s, DialogClickEventArgs e) 
        {
            if (this.notifyDismiss && this.listener != null)
            {
                // The negative result passes on whatever was typed, blank text included.
                var cleanedString = this.editText.Text.CleanString();

                this.listener.TextInputMessageBoxDialogDismissed(this.Tag, CustomMessageBoxResult.NegativeButton, cleanedString);
            }
        }

        public override void OnCancel(IDialogInterface dialog)
        {
            if (this.notifyDismiss && this.listener != null)
            {
                var cleanedString = this.editText.Text.CleanString();

                this.listener.TextInputMessageBoxDialogDismissed(this.Tag, CustomMessageBoxResult.None, cleanedString);
            }
        }

        /// <summary>
        /// The listener is picked up the same way as in MessageBoxDialog.
        /// </summary>
        public override void OnAttach(Context context)
        {
            base.OnAttach(context);
            this.listener = context as ITextInputMessageBoxDialogListener;
        }
    }
}
