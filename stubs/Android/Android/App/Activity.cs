// Stand-in for Android.App.Activity: a page of the app, with its lifecycle driven by the device's back stack.
using System;
using System.Collections.Generic;
using Android.Content;
using Android.OS;
using Android.StandIn;
using Android.Views;

namespace Android.App
{
    /// <summary>
    /// One screen: its content view (under a frame with the id Android.Resource.Id.Content), options menu,
    /// intent, result and lifecycle. The device calls the lifecycle methods in the order a phone does.
    /// </summary>
    public class Activity : Context
    {
        readonly Android.Widget.FrameLayout content;
        readonly Window window;
        IMenu optionsMenu;

        public Activity()
        {
            content = new Android.Widget.FrameLayout(this) { Id = Android.Resource.Id.Content };
            window = new Window(this, content);
        }

        /// <summary>
        /// Both arguments are ignored here, whereas in Xamarin.Android this constructor wraps an
        /// existing Java object with the handle.
        /// </summary>
        public Activity(IntPtr handle, Android.Runtime.JniHandleOwnership transfer)
            : this()
        {
        }

        public Intent Intent { get; set; }

        internal Activity ResultTo { get; set; }
        internal int RequestCode { get; set; }
        internal bool NoHistory { get; set; }
        internal Result ResultCode { get; private set; }
        internal Intent ResultData { get; private set; }

        public bool IsResumed { get; private set; }

        internal bool IsStarted { get; private set; }

        public bool IsFinishing { get; private set; }

        public bool IsDestroyed { get; private set; }

        public virtual string Title { get; set; }

        public Android.Content.PM.ScreenOrientation RequestedOrientation { get; set; }

        public Window Window
        {
            get { return window; }
        }

        /// <summary>
        /// The options menu, made when the activity first resumes (null until then).
        /// </summary>
        public IMenu OptionsMenu
        {
            get { return optionsMenu; }
        }

        public virtual LayoutInflater LayoutInflater
        {
            get { return new LayoutInflater(this); }
        }

        public virtual MenuInflater MenuInflater
        {
            get { return new MenuInflater(this); }
        }

        public View CurrentFocus
        {
            get { return content.FindFocus(); }
        }

        public Application Application
        {
            get { return Application.Current; }
        }

        public void SetContentView(int layoutResId)
        {
            content.RemoveAllViews();
            LayoutInflater.Inflate(layoutResId, content, true);
        }

        public void SetContentView(View view)
        {
            content.RemoveAllViews();
            content.AddView(view);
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

        public override void StartActivity(Intent intent)
        {
            Device.StartActivity(intent, this, -1);
        }

        public virtual void StartActivityForResult(Intent intent, int requestCode)
        {
            Device.StartActivity(intent, this, requestCode);
        }

        public void SetResult(Result resultCode)
        {
            SetResult(resultCode, null);
        }

        public void SetResult(Result resultCode, Intent data)
        {
            ResultCode = resultCode;
            ResultData = data;
        }

        public virtual void Finish()
        {
            if (!IsFinishing)
            {
                IsFinishing = true;
                Device.Finish(this);
            }
        }

        /// <summary>
        /// Runs the action now when on the UI thread, else queues it there.
        /// </summary>
        public void RunOnUiThread(Action action)
        {
            if (Looper.MainLooper.IsCurrentThread)
            {
                action();
            }
            else
            {
                Looper.MainLooper.Enqueue(action, 0);
            }
        }

        /// <summary>
        /// Makes the activity anew (as a configuration change does): a new instance with the same intent and the saved state takes its place.
        /// </summary>
        public void Recreate()
        {
            Device.Recreate(this);
        }

        /// <summary>
        /// Does nothing in this stub, while Android uses the two animation resources for the
        /// transition that follows startActivity or finish.
        /// </summary>
        public void OverridePendingTransition(int enterAnim, int exitAnim)
        {
        }

        public Intent RegisterReceiver(BroadcastReceiver receiver, IntentFilter filter)
        {
            Device.Receivers.Add(Tuple.Create(receiver, filter));
            // Always null here, while Android returns the first sticky broadcast matching the
            // filter, or null when there is none.
            return null;
        }

        public void UnregisterReceiver(BroadcastReceiver receiver)
        {
            Device.Receivers.RemoveAll(r => r.Item1 == receiver);
        }

        protected internal virtual void OnCreate(Bundle savedInstanceState)
        {
        }

        protected internal virtual void OnStart()
        {
        }

        protected internal virtual void OnRestart()
        {
        }

        protected internal virtual void OnResume()
        {
        }

        protected internal virtual void OnPause()
        {
        }

        protected internal virtual void OnStop()
        {
        }

        protected internal virtual void OnDestroy()
        {
        }

        protected internal virtual void OnSaveInstanceState(Bundle outState)
        {
        }

        protected internal virtual void OnNewIntent(Intent intent)
        {
        }

        protected internal virtual void OnActivityResult(int requestCode, Result resultCode, Intent data)
        {
        }

        public virtual void OnAttachedToWindow()
        {
        }

        /// <summary>
        /// The back key; by default the activity finishes.
        /// </summary>
        public virtual void OnBackPressed()
        {
            Finish();
        }

        public virtual bool OnCreateOptionsMenu(IMenu menu)
        {
            return true;
        }

        public virtual bool OnPrepareOptionsMenu(IMenu menu)
        {
            return true;
        }

        public virtual bool OnOptionsItemSelected(IMenuItem item)
        {
            return false;
        }

        internal virtual Menu NewMenu()
        {
            return new Menu(this);
        }

        void CreateOptionsMenu()
        {
            var menu = NewMenu();
            OnCreateOptionsMenu(menu);
            OnPrepareOptionsMenu(menu);
            optionsMenu = menu;
        }

        /// <summary>
        /// The state the activity saved when it last paused, which Recreate hands to the new instance.
        /// </summary>
        internal Bundle SavedState { get; private set; }

        internal void PerformCreate(Bundle savedInstanceState = null)
        {
            OnCreate(savedInstanceState);
            if (IsFinishing)
            {
                return;
            }
            OnStart();
            IsStarted = true;
            DispatchToFragments();
            PerformResume();
            OnAttachedToWindow();
        }

        internal void PerformResume()
        {
            OnResume();
            IsResumed = true;
            DispatchToFragments();
            if (optionsMenu == null)
            {
                CreateOptionsMenu();
            }
        }

        internal void PerformRestart()
        {
            OnRestart();
            OnStart();
            IsStarted = true;
            DispatchToFragments();
            PerformResume();
        }

        internal void PerformNewIntent(Intent intent)
        {
            if (IsResumed)
            {
                IsResumed = false;
                DispatchToFragments();
                OnPause();
            }
            OnNewIntent(intent);
            PerformResume();
        }

        internal void PerformPause()
        {
            IsResumed = false;
            DispatchToFragments();
            OnPause();
            // State is saved on every pause here, even when the activity is finishing, while
            // Android skips onSaveInstanceState for a finishing activity and, from API 28, calls
            // it after onStop.
            SavedState = new Bundle();
            OnSaveInstanceState(SavedState);
        }

        internal void PerformStop()
        {
            if (IsStarted)
            {
                IsStarted = false;
                DispatchToFragments();
                OnStop();
            }
        }

        /// <summary>
        /// Brings the activity's fragments (a FragmentActivity has some) to its started and resumed state.
        /// </summary>
        internal virtual void DispatchToFragments()
        {
        }

        internal void PerformDestroy()
        {
            IsDestroyed = true;
            OnDestroy();
            foreach (var dialog in Device.Windows.ToArray())
            {
                if (dialog.Context == this)
                {
                    Device.Windows.Remove(dialog);
                }
            }
        }
    }
}
