// Stand-in for Android.App.Dialog and AlertDialog (with its Builder): windows on the device's window stack, whose buttons the host presses.
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Graphics.Drawables;
using Android.StandIn;
using Android.Views;
using Android.Widget;

namespace Android.App
{
    /// <summary>
    /// A window over the page: Show puts it on the window stack, Dismiss takes it off and raises DismissEvent;
    /// Cancel (the back key) tells the cancel listener first.
    /// </summary>
    public class Dialog : Java.Lang.Object, IDialogInterface
    {
        readonly Context context;
        readonly FrameLayout content;
        readonly Window window;
        IDialogInterfaceOnCancelListener cancelListener;

        public Dialog(Context context)
        {
            this.context = context;
            content = new FrameLayout(context) { Id = Android.Resource.Id.Content };
            window = new Window(context, content);
            Cancelable = true;
        }

        /// <summary>
        /// The theme id is ignored here, so the dialog takes no theme from it, unlike Android,
        /// where this constructor applies the given theme.
        /// </summary>
        public Dialog(Context context, int themeResId)
            : this(context)
        {
        }

        public event EventHandler DismissEvent;

        public event EventHandler CancelEvent;

        public event EventHandler ShowEvent;

        public Context Context
        {
            get { return context; }
        }

        public Window Window
        {
            get { return window; }
        }

        /// <summary>The view the dialog shows.</summary>
        public FrameLayout ContentView
        {
            get { return content; }
        }

        public string Title { get; private set; }

        public bool Cancelable { get; private set; }

        public bool IsShowing
        {
            get { return Device.Windows.Contains(this); }
        }

        public LayoutInflater LayoutInflater
        {
            get { return new LayoutInflater(context); }
        }

        public virtual void SetTitle(string title)
        {
            Title = title;
        }

        public void SetCancelable(bool flag)
        {
            Cancelable = flag;
        }

        public bool RequestWindowFeature(int featureId)
        {
            return window.RequestFeature((WindowFeatures)featureId);
        }

        public void SetContentView(int layoutResId)
        {
            content.RemoveAllViews();
            new LayoutInflater(context).Inflate(layoutResId, content, true);
        }

        public void SetContentView(View view)
        {
            content.RemoveAllViews();
            content.AddView(view);
        }

        public void SetContentView(View view, ViewGroup.LayoutParams layoutParams)
        {
            content.RemoveAllViews();
            content.AddView(view, layoutParams);
        }

        public View FindViewById(int id)
        {
            return content.FindViewById(id);
        }

        public T FindViewById<T>(int id)
            where T : View
        {
            return (T)content.FindViewById(id);
        }

        public void SetOnCancelListener(IDialogInterfaceOnCancelListener listener)
        {
            cancelListener = listener;
        }

        protected virtual void OnCreate(Android.OS.Bundle savedInstanceState)
        {
        }

        bool created;

        public virtual void Show()
        {
            if (!created)
            {
                created = true;
                OnCreate(null);
            }
            if (!Device.Windows.Contains(this))
            {
                Device.Windows.Add(this);
                ShowEvent?.Invoke(this, EventArgs.Empty);
            }
        }

        public virtual void Dismiss()
        {
            if (Device.Windows.Remove(this))
            {
                DismissEvent?.Invoke(this, EventArgs.Empty);
            }
        }

        public void Hide()
        {
            // Hide takes the dialog off the window stack without raising DismissEvent, so a later
            // Dismiss finds nothing and raises no event, and a later Show raises ShowEvent again.
            // On Android, hide only makes the window invisible, so a dismiss after hide still
            // notifies.
            Device.Windows.Remove(this);
        }

        public virtual void Cancel()
        {
            cancelListener?.OnCancel(this);
            CancelEvent?.Invoke(this, EventArgs.Empty);
            Dismiss();
        }
    }

    /// <summary>
    /// A dialog of title, message or custom view, list items and up to three buttons. A button press runs
    /// its handler and dismisses the dialog, unless the app has set the button's own Click handler.
    /// </summary>
    public class AlertDialog : Dialog
    {
        public const int ThemeHoloLight = 3;

        readonly Dictionary<int, Button> buttons = new Dictionary<int, Button>();

        protected AlertDialog(Context context)
            : base(context)
        {
        }

        public string Message { get; private set; }

        public Drawable Icon { get; private set; }

        /// <summary>The list items (or multi-choice items) and their checked state.</summary>
        public string[] Items { get; private set; }

        public bool[] CheckedItems { get; private set; }

        EventHandler<DialogClickEventArgs> itemHandler;
        IDialogInterfaceOnMultiChoiceClickListener multiChoiceListener;

        public void SetMessage(string message)
        {
            Message = message;
        }

        public void SetView(View view)
        {
            SetContentView(view);
        }

        public void SetIcon(Drawable icon)
        {
            Icon = icon;
        }

        public Button GetButton(int whichButton)
        {
            Button button;
            // The buttons exist as soon as the builder's steps have run, so this gives them before
            // Show. On Android, GetButton gives null until the dialog has been shown and its views
            // created.
            return buttons.TryGetValue(whichButton, out button) ? button : null;
        }

        public void SetButton(int whichButton, string text, EventHandler<DialogClickEventArgs> handler)
        {
            var button = new Button(Context) { Text = text };
            button.DefaultClick = () =>
            {
                handler?.Invoke(this, new DialogClickEventArgs(whichButton));
                Dismiss();
            };
            buttons[whichButton] = button;
        }

        /// <summary>
        /// The host picking a list row: a plain list runs the item handler and closes; a multi-choice
        /// list toggles the row and tells the listener.
        /// </summary>
        public void PickItem(int which)
        {
            if (CheckedItems != null)
            {
                CheckedItems[which] = !CheckedItems[which];
                multiChoiceListener?.OnClick(this, which, CheckedItems[which]);
            }
            else
            {
                itemHandler?.Invoke(this, new DialogClickEventArgs(which));
                Dismiss();
            }
        }

        public class Builder : Java.Lang.Object
        {
            readonly Context context;
            readonly List<Action<AlertDialog>> steps = new List<Action<AlertDialog>>();

            public Builder(Context context)
            {
                this.context = context;
            }

            /// <summary>
            /// The theme id is ignored in this stub, unlike Android, where the builder's dialogs
            /// use the given theme.
            /// </summary>
            public Builder(Context context, int themeResId)
                : this(context)
            {
            }

            public Context Context
            {
                get { return context; }
            }

            Builder Step(Action<AlertDialog> step)
            {
                steps.Add(step);
                return this;
            }

            public Builder SetTitle(string title) { return Step(d => d.SetTitle(title)); }
            public Builder SetTitle(int titleId) { return Step(d => d.SetTitle(context.Resources.GetString(titleId))); }
            public Builder SetMessage(string message) { return Step(d => d.SetMessage(message)); }
            public Builder SetView(View view) { return Step(d => d.SetView(view)); }
            public Builder SetView(int layoutResId) { return Step(d => d.SetContentView(layoutResId)); }
            public Builder SetIcon(Drawable icon) { return Step(d => d.SetIcon(icon)); }
            public Builder SetCancelable(bool cancelable) { return Step(d => d.SetCancelable(cancelable)); }
            public Builder SetOnCancelListener(IDialogInterfaceOnCancelListener listener) { return Step(d => d.SetOnCancelListener(listener)); }
            public Builder SetPositiveButton(string text, EventHandler<DialogClickEventArgs> handler) { return Step(d => d.SetButton((int)DialogButtonType.Positive, text, handler)); }
            public Builder SetNegativeButton(string text, EventHandler<DialogClickEventArgs> handler) { return Step(d => d.SetButton((int)DialogButtonType.Negative, text, handler)); }
            public Builder SetNeutralButton(string text, EventHandler<DialogClickEventArgs> handler) { return Step(d => d.SetButton((int)DialogButtonType.Neutral, text, handler)); }
            public Builder SetPositiveButton(int textId, EventHandler<DialogClickEventArgs> handler) { return SetPositiveButton(context.Resources.GetString(textId), handler); }
            public Builder SetNegativeButton(int textId, EventHandler<DialogClickEventArgs> handler) { return SetNegativeButton(context.Resources.GetString(textId), handler); }

            public Builder SetItems(string[] items, EventHandler<DialogClickEventArgs> handler)
            {
                return Step(d =>
                {
                    d.Items = items;
                    d.itemHandler = handler;
                });
            }

            public Builder SetMultiChoiceItems(string[] items, bool[] checkedItems, IDialogInterfaceOnMultiChoiceClickListener listener)
            {
                return Step(d =>
                {
                    d.Items = items;
                    d.CheckedItems = checkedItems ?? new bool[items.Length];
                    d.multiChoiceListener = listener;
                });
            }

            public AlertDialog Create()
            {
                var dialog = new AlertDialog(context);
                foreach (var step in steps)
                {
                    step(dialog);
                }
                return dialog;
            }

            public AlertDialog Show()
            {
                var dialog = Create();
                dialog.Show();
                return dialog;
            }
        }
    }
}
