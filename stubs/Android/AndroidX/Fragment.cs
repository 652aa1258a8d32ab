// Stand-in for AndroidX.Fragment.App (Fragment, DialogFragment, FragmentActivity, FragmentManager, FragmentPagerAdapter)
// and AndroidX.AppCompat.App (AppCompatActivity, ActionBar): fragments attached to an activity and run through their lifecycle.
using System;
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Views;

namespace AndroidX.Fragment.App
{
    /// <summary>
    /// A part of a page: attached to an activity by its manager, it makes its view in OnCreateView.
    /// </summary>
    public class Fragment : Java.Lang.Object
    {
        public Fragment()
        {
        }

        public Fragment(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer)
            : base(javaReference, transfer)
        {
        }

        public Bundle Arguments { get; set; }

        public string Tag { get; internal set; }

        public bool RetainInstance { get; set; }

        public bool IsAdded { get; internal set; }

        public bool IsResumed { get; internal set; }

        internal bool IsStarted { get; set; }

        public FragmentManager FragmentManager { get; internal set; }

        public FragmentActivity Activity { get; internal set; }

        public Fragment ParentFragment => FragmentManager?.Parent;

        public Context Context
        {
            get { return Activity; }
        }

        public View View { get; internal set; }

        public Android.Content.Res.Resources Resources
        {
            get { return Activity.Resources; }
        }

        FragmentManager childFragmentManager;

        public FragmentManager ChildFragmentManager
        {
            get { return childFragmentManager ?? (childFragmentManager = new FragmentManager(Activity) { Parent = this }); }
        }

        public LayoutInflater LayoutInflater
        {
            get { return new LayoutInflater(Activity); }
        }

        public string GetString(int resId)
        {
            return Resources.GetString(resId);
        }

        public void StartActivity(Intent intent)
        {
            Activity.StartActivity(intent);
        }

        public virtual void OnAttach(Context context)
        {
        }

        public virtual void OnCreate(Bundle savedInstanceState)
        {
        }

        public virtual View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            return null;
        }

        public virtual void OnViewCreated(View view, Bundle savedInstanceState)
        {
        }

        public virtual void OnStart()
        {
        }

        public virtual void OnResume()
        {
        }

        public virtual void OnPause()
        {
        }

        public virtual void OnStop()
        {
        }

        public virtual void OnDestroyView()
        {
        }

        public virtual void OnDestroy()
        {
        }

        public virtual void OnDetach()
        {
        }

        public virtual void OnSaveInstanceState(Bundle outState)
        {
        }

        /// <summary>
        /// Attaches, creates and resumes the fragment in the manager's activity; its view goes into the container if one is given.
        /// </summary>
        internal virtual void Attach(FragmentManager manager, ViewGroup container, string tag)
        {
            // All of these callbacks run at once, inside this call; in AndroidX, adding a fragment
            // goes through a transaction whose commit runs later on the main thread.
            FragmentManager = manager;
            Activity = manager.Activity;
            Tag = tag;
            IsAdded = true;
            manager.Added.Add(this);
            OnAttach(Activity);
            OnCreate(null);
            View = OnCreateView(new LayoutInflater(Activity), container, null);
            if (View != null)
            {
                OnViewCreated(View, null);
                container?.AddView(View);
            }
            FollowActivity();
        }

        /// <summary>
        /// Starts, resumes, pauses or stops the fragment (and its child fragments) as its activity is.
        /// </summary>
        internal void FollowActivity()
        {
            if (!IsAdded)
            {
                return;
            }
            bool started = Activity.IsStarted;
            bool resumed = started && Activity.IsResumed;
            if (!IsStarted && started)
            {
                IsStarted = true;
                OnStart();
            }
            if (!IsResumed && resumed)
            {
                IsResumed = true;
                OnResume();
            }
            if (IsResumed && !resumed)
            {
                IsResumed = false;
                OnPause();
            }
            if (IsStarted && !started)
            {
                IsStarted = false;
                OnStop();
            }
            if (childFragmentManager != null)
            {
                childFragmentManager.DispatchToFragments();
            }
        }

        internal virtual void Detach()
        {
            if (!IsAdded)
            {
                return;
            }
            if (IsResumed)
            {
                IsResumed = false;
                OnPause();
            }
            if (IsStarted)
            {
                IsStarted = false;
                OnStop();
            }
            if (View != null && View.Parent is ViewGroup)
            {
                ((ViewGroup)View.Parent).RemoveView(View);
            }
            OnDestroyView();
            OnDestroy();
            OnDetach();
            IsAdded = false;
            FragmentManager.Added.Remove(this);
        }
    }

    /// <summary>
    /// A fragment shown as a dialog: Show attaches it and shows the dialog OnCreateDialog makes (with the view of
    /// OnCreateView as its content, if any); Dismiss closes it; the back key cancels it.
    /// </summary>
    public class DialogFragment : Fragment, IDialogInterfaceOnCancelListener
    {
        public const int StyleNormal = 0;

        public DialogFragment()
        {
        }

        public DialogFragment(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer)
            : base(javaReference, transfer)
        {
        }

        public Dialog Dialog { get; private set; }

        /// <summary>
        /// Read only when Attach builds the dialog; in AndroidX, setting it also updates a dialog
        /// that is already shown.
        /// </summary>
        public bool Cancelable { get; set; } = true;

        public int Style { get; private set; }

        public int Theme { get; private set; }

        public void SetStyle(int style, int theme)
        {
            Style = style;
            Theme = theme;
        }

        public virtual Dialog OnCreateDialog(Bundle savedInstanceState)
        {
            // Theme, as set by SetStyle, is not passed on here; AndroidX builds its default dialog
            // with the fragment's theme.
            return new Dialog(Activity);
        }

        public virtual void OnCancel(IDialogInterface dialog)
        {
        }

        public virtual void OnDismiss(IDialogInterface dialog)
        {
        }

        void IDialogInterfaceOnCancelListener.OnCancel(IDialogInterface dialog)
        {
            OnCancel(dialog);
        }

        public void Show(FragmentManager manager, string tag)
        {
            Attach(manager, null, tag);
        }

        internal override void Attach(FragmentManager manager, ViewGroup container, string tag)
        {
            FragmentManager = manager;
            Activity = manager.Activity;
            Tag = tag;
            IsAdded = true;
            manager.Added.Add(this);
            OnAttach(Activity);
            OnCreate(null);
            Dialog = OnCreateDialog(null);
            View = OnCreateView(new LayoutInflater(Activity), null, null);
            if (View != null)
            {
                OnViewCreated(View, null);
                Dialog.SetContentView(View);
            }
            Dialog.SetCancelable(Cancelable);
            Dialog.SetOnCancelListener(this);
            Dialog.DismissEvent += Dialog_DismissEvent;
            Dialog.Show();
            FollowActivity();
        }

        void Dialog_DismissEvent(object sender, EventArgs e)
        {
            Dialog.DismissEvent -= Dialog_DismissEvent;
            OnDismiss(Dialog);
            Detach();
        }

        public void Dismiss()
        {
            if (Dialog != null && Dialog.IsShowing)
            {
                Dialog.Dismiss();
            }
            else
            {
                Detach();
            }
        }

    }

    /// <summary>
    /// Keeps the fragments added to an activity.
    /// </summary>
    public class FragmentManager : Java.Lang.Object
    {
        internal readonly List<Fragment> Added = new List<Fragment>();

        protected internal FragmentManager(FragmentActivity activity)
        {
            Activity = activity;
        }

        internal FragmentActivity Activity { get; private set; }

        internal Fragment Parent { get; set; }

        public IList<Fragment> Fragments
        {
            get { return Added.AsReadOnly(); }
        }

        internal void DispatchToFragments()
        {
            foreach (var fragment in Added.ToArray())
            {
                fragment.FollowActivity();
            }
        }

    }

    /// <summary>
    /// An activity that holds fragments; its fragments follow its start, resume, pause and stop.
    /// </summary>
    public class FragmentActivity : Activity
    {
        FragmentManager fragmentManager;

        internal override void DispatchToFragments()
        {
            if (fragmentManager != null)
            {
                fragmentManager.DispatchToFragments();
            }
        }

        public FragmentManager SupportFragmentManager
        {
            get { return fragmentManager ?? (fragmentManager = NewFragmentManager()); }
        }

        internal virtual FragmentManager NewFragmentManager()
        {
            return new FragmentManager(this);
        }
    }

    /// <summary>
    /// Pages of fragments for a view pager: the pager asks for a page's fragment, which is attached with its view in the pager.
    /// </summary>
    public abstract class FragmentPagerAdapter : AndroidX.ViewPager.Widget.PagerAdapter
    {
        readonly FragmentManager manager;

        protected FragmentPagerAdapter(FragmentManager fm)
        {
            manager = fm;
        }

        /// <summary>
        /// The behavior argument is ignored here; in AndroidX it can make only the current page's
        /// fragment resumed.
        /// </summary>
        protected FragmentPagerAdapter(FragmentManager fm, int behavior)
            : this(fm)
        {
        }

        public abstract Fragment GetItem(int position);

        public override Java.Lang.Object InstantiateItem(ViewGroup container, int position)
        {
            // GetItem is called every time; AndroidX first looks for a fragment already added
            // under the same tag and reuses it.
            var fragment = GetItem(position);
            fragment.Attach(manager, container, "android:switcher:" + container.Id + ":" + position);
            return fragment;
        }

        /// <summary>
        /// This runs the fragment through OnDestroy and OnDetach and drops it from its manager;
        /// AndroidX only detaches it, which destroys its view but keeps the fragment.
        /// </summary>
        public override void DestroyItem(ViewGroup container, int position, Java.Lang.Object item)
        {
            ((Fragment)item).Detach();
        }
    }
}

namespace AndroidX.AppCompat.App
{
    /// <summary>
    /// The bar at the top of a page: its title and home button.
    /// </summary>
    public class ActionBar : Java.Lang.Object
    {
        public string Title { get; set; }

        public bool IsShowing { get; private set; } = true;

        public bool DisplayHomeAsUpEnabled { get; private set; }

        public bool DisplayShowTitleEnabled { get; private set; } = true;

        public float Elevation { get; set; }

        public void SetDisplayHomeAsUpEnabled(bool showHomeAsUp)
        {
            DisplayHomeAsUpEnabled = showHomeAsUp;
        }

        public void SetDisplayShowTitleEnabled(bool showTitle)
        {
            DisplayShowTitleEnabled = showTitle;
        }

        /// <summary>
        /// Both overloads do nothing here, while AppCompat replaces the up icon.
        /// </summary>
        public void SetHomeAsUpIndicator(int resId)
        {
        }

        public void SetHomeAsUpIndicator(Android.Graphics.Drawables.Drawable indicator)
        {
        }

        public void Show()
        {
            IsShowing = true;
        }

        public void Hide()
        {
            IsShowing = false;
        }
    }

    /// <summary>
    /// An activity with an action bar, made from the toolbar the page sets.
    /// </summary>
    public class AppCompatActivity : AndroidX.Fragment.App.FragmentActivity
    {
        ActionBar actionBar;

        public ActionBar SupportActionBar
        {
            get { return actionBar; }
        }

        public AndroidX.AppCompat.Widget.Toolbar Toolbar { get; private set; }

        public void SetSupportActionBar(AndroidX.AppCompat.Widget.Toolbar toolbar)
        {
            Toolbar = toolbar;
            actionBar = toolbar == null ? null : toolbar.ActionBar;
        }

        public override string Title
        {
            get { return actionBar != null ? actionBar.Title : base.Title; }
            set
            {
                base.Title = value;
                if (actionBar != null)
                {
                    actionBar.Title = value;
                }
            }
        }
    }
}

namespace AndroidX.AppCompat.Widget
{
    /// <summary>
    /// A page's toolbar: it carries the action bar's title.
    /// </summary>
    public class Toolbar : Android.Views.ViewGroup
    {
        public Toolbar(Context context)
            : base(context)
        {
        }

        public Toolbar(Context context, Android.Util.IAttributeSet attrs)
            : base(context, attrs)
        {
        }

        internal AndroidX.AppCompat.App.ActionBar ActionBar { get; } = new AndroidX.AppCompat.App.ActionBar();

        public Android.Graphics.Color TitleTextColor { get; private set; }

        public void SetTitleTextColor(Android.Graphics.Color color)
        {
            TitleTextColor = color;
        }

        public string Title
        {
            get { return ActionBar.Title; }
            set { ActionBar.Title = value; }
        }
    }
}
