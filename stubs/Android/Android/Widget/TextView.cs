// Stand-in for Android.Widget.TextView, EditText, AutoCompleteTextView, Button and the compound buttons (CheckBox, Switch): text and checked state kept.
using System;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.StandIn;
using Android.Text;
using Android.Util;
using Android.Views;
using Android.Views.InputMethods;

namespace Android.Widget
{
    /// <summary>
    /// Keeps its text (plain and formatted), hint, colours, size and typeface; typing raises the text events,
    /// the editor action goes to EditorAction.
    /// </summary>
    public class TextView : View
    {
        Java.Lang.ICharSequence text = new Java.Lang.String(string.Empty);
        readonly Drawable[] compoundDrawables = new Drawable[4];

        public TextView(Context context)
            : base(context)
        {
        }

        public TextView(Context context, IAttributeSet attrs)
            : base(context, attrs)
        {
            var set = attrs as LayoutAttributes;
            if (set != null)
            {
                Text = set.Text("text") ?? string.Empty;
                Hint = set.Text("hint");
            }
        }

        public TextView(Context context, IAttributeSet attrs, int defStyleAttr)
            : this(context, attrs)
        {
        }

        public event EventHandler<TextChangedEventArgs> TextChanged;

        public event EventHandler<AfterTextChangedEventArgs> AfterTextChanged;

        public event EventHandler<EditorActionEventArgs> EditorAction;

        public virtual string Text
        {
            get { return text.ToString(); }
            set { TextFormatted = new Java.Lang.String(value ?? string.Empty); }
        }

        public Java.Lang.ICharSequence TextFormatted
        {
            get { return text; }
            set
            {
                var before = text;
                text = value ?? new Java.Lang.String(string.Empty);
                if (before.ToString() != text.ToString())
                {
                    // The event fires only when the string changes, with start 0 and the whole old
                    // and new lengths. Android raises its text events on each set and reports the
                    // changed range.
                    TextChanged?.Invoke(this, new TextChangedEventArgs(text, 0, before.Length(), text.Length()));
                    AfterTextChanged?.Invoke(this, new AfterTextChangedEventArgs(text as IEditable ?? new SpannableStringBuilder(text.ToString())));
                }
            }
        }

        public string Hint { get; set; }

        public float TextSize { get; set; } = 14;

        public Typeface Typeface { get; set; }

        public Android.Text.Util.MatchOptions AutoLinkMask { get; set; }

        public TypefaceStyle TypefaceStyle { get; private set; }

        public Color CurrentTextColor { get; private set; }

        public Android.Content.Res.ColorStateList TextColors
        {
            get { return Android.Content.Res.ColorStateList.ValueOf(CurrentTextColor); }
        }

        public PaintFlags PaintFlags { get; set; }

        public GravityFlags Gravity { get; set; }

        public InputTypes InputType { get; set; }

        public ImeAction ImeOptions { get; set; }

        public bool SingleLine { get; private set; }

        IInputFilter[] filters = new IInputFilter[0];

        /// <summary>
        /// The filters are stored but never applied to text that is set, whereas Android runs them
        /// on the input.
        /// </summary>
        public void SetFilters(IInputFilter[] value)
        {
            filters = value;
        }

        public int SelectionStart { get; private set; }

        public int SelectionEnd { get; private set; }

        public void SetText(string value, BufferType type)
        {
            Text = value;
        }

        public void SetText(int resid)
        {
            Text = Resources.GetString(resid);
        }

        public void SetTextColor(Color color)
        {
            CurrentTextColor = color;
        }

        /// <summary>
        /// Only the default colour is kept, whereas Android keeps the whole state list.
        /// </summary>
        public void SetTextColor(Android.Content.Res.ColorStateList colors)
        {
            CurrentTextColor = new Color(colors.DefaultColor);
        }

        /// <summary>
        /// The unit is ignored and the raw size is kept, whereas Android converts it to pixels and
        /// reports TextSize in pixels.
        /// </summary>
        public void SetTextSize(ComplexUnitType unit, float size)
        {
            TextSize = size;
        }

        public void SetTypeface(Typeface typeface, TypefaceStyle style)
        {
            Typeface = typeface;
            TypefaceStyle = style;
        }

        public void SetTypeface(Typeface typeface)
        {
            Typeface = typeface;
        }

        public void SetSingleLine()
        {
            SingleLine = true;
        }

        public void SetSingleLine(bool singleLine)
        {
            SingleLine = singleLine;
        }

        /// <summary>
        /// The label is dropped and the action id overwrites ImeOptions, whereas Android keeps the
        /// label and the action id apart from the IME options.
        /// </summary>
        public void SetImeActionLabel(string label, ImeAction actionId)
        {
            ImeOptions = actionId;
        }

        public void SetCompoundDrawablesWithIntrinsicBounds(Drawable left, Drawable top, Drawable right, Drawable bottom)
        {
            compoundDrawables[0] = left;
            compoundDrawables[1] = top;
            compoundDrawables[2] = right;
            compoundDrawables[3] = bottom;
        }

        public void SetCompoundDrawablesWithIntrinsicBounds(int left, int top, int right, int bottom)
        {
            SetCompoundDrawablesWithIntrinsicBounds(Drawable(left), Drawable(top), Drawable(right), Drawable(bottom));
        }

        static Drawable Drawable(int id)
        {
            return id == 0 ? null : new ResourceDrawable(id);
        }

        public Drawable[] GetCompoundDrawables()
        {
            return (Drawable[])compoundDrawables.Clone();
        }

        /// <summary>
        /// No bounds check is made, whereas Android's EditText throws for an index outside the
        /// text.
        /// </summary>
        public void SetSelection(int index)
        {
            SelectionStart = index;
            SelectionEnd = index;
        }

        public void SetSelection(int start, int stop)
        {
            SelectionStart = start;
            SelectionEnd = stop;
        }

        public void Append(string value)
        {
            Text = Text + value;
        }

        /// <summary>
        /// The host pressing the keyboard's action key: EditorAction gets it; unhandled, nothing more happens.
        /// </summary>
        public bool OnEditorAction(ImeAction actionId)
        {
            if (EditorAction == null)
            {
                return false;
            }
            var args = new EditorActionEventArgs(false, actionId, null);
            EditorAction(this, args);
            return args.Handled;
        }

        public override string ToString()
        {
            return base.ToString() + " \"" + Text + "\"";
        }

        public enum BufferType
        {
            Normal = 0,
            Spannable = 1,
            Editable = 2,
        }

        public class EditorActionEventArgs : EventArgs
        {
            public EditorActionEventArgs(bool handled, ImeAction actionId, KeyEvent e)
            {
                Handled = handled;
                ActionId = actionId;
                Event = e;
            }

            public bool Handled { get; set; }

            public ImeAction ActionId { get; private set; }

            public KeyEvent Event { get; private set; }
        }
    }

    public class EditText : TextView
    {
        public EditText(Context context)
            : base(context)
        {
            Focusable = true;
        }

        public EditText(Context context, IAttributeSet attrs)
            : base(context, attrs)
        {
            Focusable = true;
        }

        public EditText(Context context, IAttributeSet attrs, int defStyleAttr)
            : base(context, attrs)
        {
            Focusable = true;
        }

        public void SelectAll()
        {
            SetSelection(0, Text.Length);
        }
    }

    /// <summary>
    /// An edit text with an adapter of suggestions; picking one sets the text and raises ItemClick.
    /// </summary>
    public class AutoCompleteTextView : EditText
    {
        public AutoCompleteTextView(Context context)
            : base(context)
        {
            TextChanged += Typed;
        }

        public AutoCompleteTextView(Context context, IAttributeSet attrs)
            : base(context, attrs)
        {
            TextChanged += Typed;
        }

        /// <summary>
        /// Typing at least Threshold characters filters the adapter's suggestions and shows those left.
        /// </summary>
        void Typed(object sender, TextChangedEventArgs e)
        {
            var filterable = Adapter as IFilterable;
            if (filterable == null || filterable.Filter == null)
            {
                return;
            }
            if (Text.Length >= Threshold)
            {
                filterable.Filter.InvokeFilter(Text);
                IsPopupShowing = Adapter.Count > 0;
            }
            else
            {
                IsPopupShowing = false;
            }
        }

        public event EventHandler<AdapterView.ItemClickEventArgs> ItemClick;

        public IListAdapter Adapter { get; set; }

        public int Threshold { get; set; } = 2;

        public int DropDownWidth { get; set; }

        public bool IsPopupShowing { get; private set; }

        public void SetAdapter(IListAdapter adapter)
        {
            Adapter = adapter;
        }

        /// <summary>
        /// Picks the suggestion at the position, as a tap on it does.
        /// </summary>
        public void PerformCompletion(int position)
        {
            var item = Adapter.GetItem(position);
            Text = item == null ? string.Empty : item.ToString();
            IsPopupShowing = false;
            ItemClick?.Invoke(this, new AdapterView.ItemClickEventArgs(null, this, position, Adapter.GetItemId(position)));
        }
    }

    public class Button : TextView
    {
        public Button(Context context)
            : base(context)
        {
        }

        public Button(Context context, IAttributeSet attrs)
            : base(context, attrs)
        {
        }

        public Button(Context context, IAttributeSet attrs, int defStyleAttr)
            : base(context, attrs)
        {
        }
    }

    /// <summary>
    /// A button with a checked state; a click toggles it and raises CheckedChange.
    /// </summary>
    public class CompoundButton : Button
    {
        bool isChecked;

        public CompoundButton(Context context)
            : base(context)
        {
        }

        public CompoundButton(Context context, IAttributeSet attrs)
            : base(context, attrs)
        {
            var set = attrs as LayoutAttributes;
            if (set != null)
            {
                isChecked = set["checked"] == "true";
            }
        }

        public event EventHandler<CheckedChangeEventArgs> CheckedChange;

        public bool Checked
        {
            get { return isChecked; }
            set
            {
                if (isChecked != value)
                {
                    isChecked = value;
                    CheckedChange?.Invoke(this, new CheckedChangeEventArgs(value));
                }
            }
        }

        public void Toggle()
        {
            Checked = !Checked;
        }

        /// <summary>
        /// This stub always returns true, whereas Android returns what the base PerformClick
        /// reports.
        /// </summary>
        public override bool PerformClick()
        {
            Toggle();
            base.PerformClick();
            return true;
        }

        public class CheckedChangeEventArgs : EventArgs
        {
            public CheckedChangeEventArgs(bool isChecked)
            {
                IsChecked = isChecked;
            }

            public bool IsChecked { get; private set; }
        }
    }

    public class CheckBox : CompoundButton
    {
        public CheckBox(Context context)
            : base(context)
        {
        }

        public CheckBox(Context context, IAttributeSet attrs)
            : base(context, attrs)
        {
        }
    }

    public class Switch : CompoundButton
    {
        public Switch(Context context)
            : base(context)
        {
        }

        public Switch(Context context, IAttributeSet attrs)
            : base(context, attrs)
        {
        }
    }

    /// <summary>
    /// Toggle is inherited, so a click unchecks a checked radio button; Android's RadioButton only
    /// ever checks on toggle.
    /// </summary>
    public class RadioButton : CompoundButton
    {
        public RadioButton(Context context)
            : base(context)
        {
        }

        public RadioButton(Context context, IAttributeSet attrs)
            : base(context, attrs)
        {
        }
    }
}
