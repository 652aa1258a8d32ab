// The device for the Android stand-in: starts the app, launches its MainLauncher activity, runs a script of
// a user's actions and prints each screen as text.
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using Android.App;
using Android.Content;
using Android.StandIn;
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;

namespace AndroidHost
{
    /// <summary>
    /// Usage: AndroidHost --data &lt;folder&gt; [script]. The script has one action a line:
    /// tap &lt;id&gt; (a view, else a menu item by id name or title), tap &lt;id&gt; &lt;list-id&gt; &lt;position&gt; [n],
    /// type &lt;id&gt; &lt;text&gt;, row &lt;id&gt; &lt;position&gt;, item &lt;position&gt;, tab &lt;id&gt; &lt;position&gt;,
    /// move &lt;list-id&gt; &lt;from&gt; &lt;to&gt;, date &lt;YYYY-MM-DD&gt;, time &lt;HH:MM&gt;, button positive|negative|neutral,
    /// back, link &lt;url&gt;, share &lt;text&gt;, share-file &lt;file&gt;, pick &lt;file&gt;, photo &lt;file&gt;, wait,
    /// select &lt;id&gt; &lt;start&gt; &lt;end&gt;|&lt;text&gt;, drag &lt;id&gt; &lt;x1&gt; &lt;y1&gt; &lt;x2&gt; &lt;y2&gt;;
    /// # starts a comment. Only shown views and menu items are printed and tapped.
    /// </summary>
    public static class Program
    {
        public static int Main(string[] args)
        {
            string dataFolder = null;
            string script = null;
            for (int i = 0; i < args.Length; i++)
            {
                if (args[i] == "--data" && i + 1 < args.Length)
                {
                    dataFolder = args[++i];
                }
                else
                {
                    script = args[i];
                }
            }

            if (dataFolder == null)
            {
                Console.Error.WriteLine("usage: AndroidHost --data <folder> [script]");
                return 2;
            }

            var output = new StringWriter();
            try
            {
                Run(dataFolder, script == null ? new string[0] : File.ReadAllLines(script), output);
                return 0;
            }
            catch (Exception ex)
            {
                output.WriteLine("error: " + ex);
                return 1;
            }
            finally
            {
                Console.Write(output.ToString());
            }
        }

        /// <summary>
        /// Starts the app on the device with its data in the folder, runs the actions and writes each screen.
        /// </summary>
        public static void Run(string dataFolder, string[] actions, TextWriter output)
        {
            Device.DataFolder = Path.GetFullPath(dataFolder);
            // As on a device, the app's temporary folder is its own, inside its data.
            Environment.SetEnvironmentVariable("TMPDIR", Device.Folder("tmp"));
            var app = typeof(GarnoLio.App).Assembly;
            ResourceTable.ResourceClass = typeof(GarnoLio.Resource);
            Device.ResourcesFolder = Path.Combine(Path.GetDirectoryName(app.Location), "Resources");

            WatchNetwork();
            Device.StartApplication(typeof(GarnoLio.App));
            var launcher = Device.MainLauncher(app);
            if (launcher == null)
            {
                output.WriteLine("no MainLauncher activity in the app's build");
                return;
            }

            var intent = new Intent(Application.Context, launcher);
            intent.SetAction("android.intent.action.MAIN");
            Device.StartActivity(intent, null, -1);
            Device.RunUntilIdle();
            int toastsShown = 0;
            WriteScreen(output, "start", ref toastsShown);

            foreach (var line in actions.Select(l => l.Trim()).Where(l => l.Length > 0 && !l.StartsWith("#")))
            {
                Perform(line);
                Device.RunUntilIdle();
                WriteScreen(output, line, ref toastsShown);
            }

            // The run ends when the app's background work is done, as a user would wait for it; the screen then
            // is shown when the work changed it.
            bool wasBusy;
            if (!WaitForWork(out wasBusy))
            {
                output.WriteLine("== end");
                output.WriteLine("still busy after " + WorkLimitSeconds + " seconds");
            }
            else if (wasBusy)
            {
                WriteScreen(output, "end", ref toastsShown);
            }
        }

        static void Perform(string line)
        {
            var parts = line.Split(new[] { ' ' }, 3, StringSplitOptions.RemoveEmptyEntries);
            var action = parts[0].ToLowerInvariant();
            var argument = parts.Length > 1 ? parts[1] : null;
            var rest = parts.Length > 2 ? parts[2] : null;

            switch (action)
            {
                case "tap":
                    Tap(line.Substring(parts[0].Length).Trim());
                    break;
                case "type":
                    // A line break of the typed text is written \n in the script line, as for share.
                    ((TextView)FindView(argument)).Text = (rest ?? string.Empty).Replace("\\n", "\n");
                    break;
                case "row":
                    PickRow(FindView(argument), int.Parse(rest));
                    break;
                case "long":
                    LongPress(line.Substring(parts[0].Length).Trim().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries));
                    break;
                case "item":
                    PickDialogItem(int.Parse(argument));
                    break;
                case "tab":
                    SelectTab(FindView(argument), int.Parse(rest));
                    break;
                case "move":
                    MoveRow(argument, rest);
                    break;
                case "date":
                    SetDate(DateTime.ParseExact(argument, "yyyy-MM-dd", System.Globalization.CultureInfo.InvariantCulture));
                    break;
                case "time":
                    SetTime(TimeSpan.ParseExact(argument, @"hh\:mm", System.Globalization.CultureInfo.InvariantCulture));
                    break;
                case "button":
                    PressDialogButton(argument);
                    break;
                case "back":
                    Device.Back();
                    break;
                case "link":
                    Device.StartActivity(new Intent(Intent.ActionView, Android.Net.Uri.Parse(argument)), null, -1);
                    break;
                case "share":
                    // A line break of the shared text is written \n in the script line.
                    var text = line.Substring(parts[0].Length).Trim().Replace("\\n", "\n");
                    var share = new Intent(Intent.ActionSend).SetType("text/plain");
                    share.PutExtra(Intent.ExtraText, text);
                    Device.StartActivity(share, null, -1);
                    break;
                case "share-file":
                    ShareFile(Path.GetFullPath(line.Substring(parts[0].Length).Trim()));
                    break;
                case "select":
                    Select((TextView)FindView(argument), rest ?? string.Empty);
                    break;
                case "drag":
                    Drag(FindView(argument), rest.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries).Select(float.Parse).ToArray());
                    break;
                case "pick":
                    Device.PickedDocument = Path.GetFullPath(line.Substring(parts[0].Length).Trim());
                    break;
                case "photo":
                    Device.CameraPhoto = Path.GetFullPath(line.Substring(parts[0].Length).Trim());
                    break;
                case "wait":
                    bool wasBusy;
                    if (!WaitForWork(out wasBusy))
                    {
                        throw new TimeoutException("the app is still busy after " + WorkLimitSeconds + " seconds");
                    }
                    break;
                default:
                    throw new ArgumentException("unknown action: " + line);
            }
        }

        /// <summary>
        /// A tap on a shown view by id name, else on a shown menu item by id name or title; with a list's id and
        /// a position (and which of the row's views with the id, 0 the first), on the view inside that row.
        /// </summary>
        static void Tap(string target)
        {
            var words = target.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            int position;
            if (words.Length >= 3 && words.Length <= 4 && int.TryParse(words[2], out position) && ResourceTable.Id("id", words[1]) != 0)
            {
                TapInRow(words[0], FindView(words[1]), position, words.Length == 4 ? int.Parse(words[3]) : 0);
                return;
            }

            var menuWindow = Device.TopWindow as MenuWindow;
            var menuItem = menuWindow == null ? null : FindMenuItem(menuWindow.Menu, target);
            if (menuItem != null)
            {
                menuWindow.Pick(menuItem);
                return;
            }

            var view = FindView(target, false);
            if (view != null)
            {
                view.PerformClick();
                return;
            }

            var activity = Device.TopActivity;
            var item = activity == null || activity.OptionsMenu == null ? null : FindMenuItem(activity.OptionsMenu, target);
            if (item == null)
            {
                throw new ArgumentException("nothing shown to tap with the id or title " + target);
            }
            activity.OnOptionsItemSelected(item);
        }

        /// <summary>
        /// The shown item of a menu with the id name, else with the title.
        /// </summary>
        static IMenuItem FindMenuItem(IMenu menu, string idNameOrTitle)
        {
            int id = ResourceTable.Id("id", idNameOrTitle);
            for (int i = 0; i < menu.Size(); i++)
            {
                var item = menu.GetItem(i);
                if (item.IsVisible && ((id != 0 && item.ItemId == id) || ((MenuItem)item).Title == idNameOrTitle))
                {
                    return item;
                }
            }
            return null;
        }

        /// <summary>
        /// A finger on a view inside a list's row (or a suggestion of an auto-complete field): the view takes the
        /// tap, else the nearest view around it in the row that takes taps, else the row itself (the list's item
        /// click, or the suggestion picked).
        /// </summary>
        static void TapInRow(string idName, View list, int position, int which)
        {
            var recycler = list as RecyclerView;
            var adapterView = list as AdapterView;
            var suggestions = list as AutoCompleteTextView;
            var row = recycler != null ? recycler.GetRowHolder(position).ItemView : suggestions != null ? suggestions.Adapter.GetView(position, null, list as ViewGroup) : ((AdapterView)list).GetRowView(position);
            var found = new System.Collections.Generic.List<View>();
            FindShown(row, ResourceTable.Id("id", idName), found);
            if (found.Count <= which)
            {
                throw new ArgumentException("no shown view with the id " + idName + " in row " + position);
            }
            for (var view = found[which]; view != null; view = view == row ? null : view.Parent as View)
            {
                if (view.PerformClick())
                {
                    return;
                }
            }
            adapterView?.PerformItemClick(row, position, adapterView.RawAdapter.GetItemId(position));
            suggestions?.PerformCompletion(position);
        }

        /// <summary>
        /// A long press: on a shown view by id name; with a list's id and a position, on the view with the id in
        /// that row; given only a list's id and a position, on the row (the list's item long click).
        /// </summary>
        static void LongPress(string[] words)
        {
            if (words.Length == 2)
            {
                var list = (AdapterView)FindView(words[0]);
                int position = int.Parse(words[1]);
                list.PerformItemLongClick(list.GetRowView(position), position, list.RawAdapter.GetItemId(position));
                return;
            }
            var view = words.Length == 1 ? FindView(words[0]) : null;
            if (words.Length == 3)
            {
                var recycler = FindView(words[1]) as RecyclerView;
                var row = recycler != null ? recycler.GetRowHolder(int.Parse(words[2])).ItemView : ((AdapterView)FindView(words[1])).GetRowView(int.Parse(words[2]));
                var found = new System.Collections.Generic.List<View>();
                FindShown(row, ResourceTable.Id("id", words[0]), found);
                view = found.Count > 0 ? found[0] : throw new ArgumentException("no shown view with the id " + words[0] + " in row " + words[2]);
            }
            view.PerformLongClick();
        }

        /// <summary>
        /// Selects a range of the field's text as a finger does: "&lt;start&gt; &lt;end&gt;" (character positions),
        /// else the first place of the given text, where "..." stands for everything between its two ends.
        /// </summary>
        static void Select(TextView field, string range)
        {
            var numbers = range.Split(' ');
            if (numbers.Length == 2 && int.TryParse(numbers[0], out int start) && int.TryParse(numbers[1], out int end))
            {
                field.SetSelection(start, end);
                return;
            }
            var ends = range.Split(new[] { "..." }, 2, StringSplitOptions.None);
            start = field.Text.IndexOf(ends[0], StringComparison.Ordinal);
            end = start < 0 ? -1 : ends.Length == 1 ? start + ends[0].Length : field.Text.IndexOf(ends[1], start + ends[0].Length, StringComparison.Ordinal);
            if (end < 0)
            {
                throw new ArgumentException("no text \"" + range + "\" in the field");
            }
            field.SetSelection(start, ends.Length == 1 ? end : end + ends[1].Length);
        }

        /// <summary>
        /// A finger put down on the view at the first point, moved to the second and lifted there.
        /// </summary>
        static void Drag(View view, float[] points)
        {
            view.DispatchTouchEvent(new MotionEvent(MotionEventActions.Down, points[0], points[1]));
            view.DispatchTouchEvent(new MotionEvent(MotionEventActions.Move, points[2], points[3]));
            view.DispatchTouchEvent(new MotionEvent(MotionEventActions.Up, points[2], points[3]));
        }

        static void PickRow(View view, int position)
        {
            var spinner = view as Spinner;
            if (spinner != null)
            {
                spinner.Select(position);
                return;
            }
            var suggestions = view as AutoCompleteTextView;
            if (suggestions != null)
            {
                suggestions.PerformCompletion(position);
                return;
            }
            var list = view as AdapterView;
            if (list != null)
            {
                // A row with its own click handler takes the tap; else the list's item click.
                var row = list.GetRowView(position);
                if (!row.HasOnClickListeners || !row.PerformClick())
                {
                    list.PerformItemClick(row, position, list.RawAdapter.GetItemId(position));
                }
                return;
            }

            // A finger on the row lands on the view that takes taps: the row, else the first of its views with a handler.
            var itemView = ((RecyclerView)view).GetRowHolder(position).ItemView;
            (ClickableView(itemView) ?? itemView).PerformClick();
        }

        static View ClickableView(View view)
        {
            if (view.HasOnClickListeners)
            {
                return view;
            }
            var group = view as ViewGroup;
            for (int i = 0; group != null && i < group.ChildCount; i++)
            {
                var clickable = ClickableView(group.GetChildAt(i));
                if (clickable != null)
                {
                    return clickable;
                }
            }
            return null;
        }

        /// <summary>
        /// Picks a row of the shown dialog's list: a plain item closes it, a multi-choice item is ticked or unticked.
        /// </summary>
        static void PickDialogItem(int position)
        {
            var dialog = Device.TopWindow as AlertDialog;
            if (dialog == null || dialog.Items == null)
            {
                throw new InvalidOperationException("no dialog with a list is shown");
            }
            dialog.PickItem(position);
        }

        /// <summary>
        /// Selects the tab of a tab bar, or the page of a pager, at the position.
        /// </summary>
        static void SelectTab(View view, int position)
        {
            var tabs = view as Android.Support.Design.Widget.TabLayout;
            if (tabs != null)
            {
                var tab = tabs.GetTabAt(position);
                if (tab == null)
                {
                    throw new ArgumentException("no tab " + position);
                }
                tab.Select();
                return;
            }
            ((AndroidX.ViewPager.Widget.ViewPager)view).CurrentItem = position;
        }

        /// <summary>
        /// Drags a row of a list to another position with the list's touch helper, as a long press and drag does.
        /// </summary>
        static void MoveRow(string listIdName, string positions)
        {
            var list = (Android.Support.V7.Widget.RecyclerView)FindView(listIdName);
            if (list.ItemTouchHelper == null)
            {
                throw new InvalidOperationException("the rows of " + listIdName + " can't be dragged");
            }
            var fromTo = positions.Split(' ');
            list.ItemTouchHelper.Move(int.Parse(fromTo[0]), int.Parse(fromTo[1]));
        }

        /// <summary>
        /// Sets the date of the shown date picker (a date picker dialog or a material date picker), before its OK.
        /// </summary>
        static void SetDate(DateTime date)
        {
            var dialog = Device.TopWindow as DatePickerDialog;
            if (dialog != null)
            {
                dialog.DatePicker.UpdateDate(date.Year, date.Month - 1, date.Day);
                return;
            }
            var picker = MaterialDatePickerOf(Device.TopWindow);
            if (picker == null)
            {
                throw new InvalidOperationException("no date picker is shown");
            }
            picker.Selection = new DateTimeOffset(date.Year, date.Month, date.Day, 0, 0, 0, TimeSpan.Zero).ToUnixTimeMilliseconds();
        }

        /// <summary>
        /// The material date picker of the top page whose dialog the window is, if any.
        /// </summary>
        static Google.Android.Material.DatePicker.MaterialDatePicker MaterialDatePickerOf(Android.App.Dialog window)
        {
            var activity = Device.TopActivity as AndroidX.Fragment.App.FragmentActivity;
            return activity == null || window == null ? null : activity.SupportFragmentManager.Fragments
                .OfType<Google.Android.Material.DatePicker.MaterialDatePicker>().LastOrDefault(p => p.Dialog == window);
        }

        /// <summary>
        /// Sets the time of the shown time picker dialog, before its OK.
        /// </summary>
        static void SetTime(TimeSpan time)
        {
            var dialog = Device.TopWindow as TimePickerDialog;
            if (dialog == null)
            {
                throw new InvalidOperationException("no time picker is shown");
            }
            dialog.TimePicker.Hour = time.Hours;
            dialog.TimePicker.Minute = time.Minutes;
        }

        /// <summary>
        /// Shares a file to the app (a send intent with the file's stream and type), as a file manager does.
        /// </summary>
        static void ShareFile(string file)
        {
            var extension = Path.GetExtension(file).TrimStart('.').ToLowerInvariant();
            var type = Android.Webkit.MimeTypeMap.Singleton.GetMimeTypeFromExtension(extension) ?? "application/octet-stream";
            var share = new Intent(Intent.ActionSend).SetType(type);
            share.PutExtra(Intent.ExtraStream, Android.Net.Uri.FromFile(new Java.IO.File(file)));
            Device.StartActivity(share, null, -1);
        }

        const int WorkLimitSeconds = 60;

        /// <summary>The app's web requests under way (the device's network activity).</summary>
        static int requestsUnderWay;

        /// <summary>
        /// Counts the app's web requests as they start and end, from the runtime's diagnostic events of HttpClient.
        /// </summary>
        static void WatchNetwork()
        {
            System.Diagnostics.DiagnosticListener.AllListeners.Subscribe(new Observer<System.Diagnostics.DiagnosticListener>(listener =>
            {
                if (listener.Name == "HttpHandlerDiagnosticListener")
                {
                    listener.Subscribe(new Observer<System.Collections.Generic.KeyValuePair<string, object>>(e =>
                    {
                        if (e.Key == "System.Net.Http.HttpRequestOut.Start")
                        {
                            System.Threading.Interlocked.Increment(ref requestsUnderWay);
                        }
                        else if (e.Key == "System.Net.Http.HttpRequestOut.Stop")
                        {
                            System.Threading.Interlocked.Decrement(ref requestsUnderWay);
                        }
                    }));
                }
            }));
        }

        sealed class Observer<T> : IObserver<T>
        {
            readonly Action<T> next;

            public Observer(Action<T> next)
            {
                this.next = next;
            }

            public void OnNext(T value)
            {
                next(value);
            }

            public void OnError(Exception error)
            {
            }

            public void OnCompleted()
            {
            }
        }

        /// <summary>
        /// Runs the app until its background work has ended (no web request under way, no progress bar or progress
        /// popup shown on the shown page or a window, no work queued, twice in a row), within the time limit; false when it is
        /// still busy then.
        /// </summary>
        static bool WaitForWork(out bool wasBusy)
        {
            var until = DateTime.UtcNow.AddSeconds(WorkLimitSeconds);
            int quietChecks = 0;
            wasBusy = false;
            while (true)
            {
                Device.RunUntilIdle();
                bool busy = requestsUnderWay > 0
                    || System.Threading.ThreadPool.PendingWorkItemCount > 0
                    || (Device.TopActivity != null && Device.TopActivity.Window.DecorView != null && ShowsProgress(Device.TopActivity.Window.DecorView))
                    || Device.Windows.Any(w => w.ContentView != null && ShowsProgress(w.ContentView));
                quietChecks = busy ? 0 : quietChecks + 1;
                wasBusy |= busy;
                if (quietChecks == 2)
                {
                    return true;
                }
                if (DateTime.UtcNow > until)
                {
                    return false;
                }
                System.Threading.Thread.Sleep(50);
            }
        }

        /// <summary>
        /// Whether a spinning progress bar is shown in the view.
        /// </summary>
        static bool ShowsProgress(View view)
        {
            if (view.Visibility != ViewStates.Visible)
            {
                return false;
            }
            if (view.GetType() == typeof(ProgressBar))
            {
                return true;
            }
            var group = view as ViewGroup;
            for (int i = 0; group != null && i < group.ChildCount; i++)
            {
                if (ShowsProgress(group.GetChildAt(i)))
                {
                    return true;
                }
            }
            return false;
        }

        static void PressDialogButton(string which)
        {
            // The user waits for the dialog while a progress popup (an export, an import) is up.
            var until = DateTime.UtcNow.AddSeconds(30);
            while (!(Device.TopWindow is AlertDialog) && Device.TopWindow != null && DateTime.UtcNow < until)
            {
                Device.RunUntilIdle();
            }
            var dialog = Device.TopWindow as AlertDialog;
            if (dialog == null)
            {
                throw new InvalidOperationException("no dialog with buttons is shown");
            }
            int button = which == "negative" ? (int)DialogButtonType.Negative : which == "neutral" ? (int)DialogButtonType.Neutral : (int)DialogButtonType.Positive;
            if (dialog.GetButton(button) == null || !dialog.GetButton(button).IsShown)
            {
                throw new InvalidOperationException("the dialog shows no " + which + " button");
            }
            dialog.GetButton(button).PerformClick();
        }

        /// <summary>
        /// The shown view with the id name in the top dialog, else in the top activity.
        /// </summary>
        static View FindView(string idName, bool required = true)
        {
            int id = ResourceTable.Id("id", idName);
            var found = new System.Collections.Generic.List<View>();
            if (id != 0)
            {
                var window = Device.TopWindow;
                if (window != null && window.ContentView != null)
                {
                    FindShown(window.ContentView, id, found);
                }
                if (found.Count == 0 && Device.TopActivity != null && Device.TopActivity.Window.DecorView != null)
                {
                    FindShown(Device.TopActivity.Window.DecorView, id, found);
                }
            }
            if (found.Count == 0 && required)
            {
                throw new ArgumentException("no shown view with the id " + idName);
            }
            return found.Count == 0 ? null : found[0];
        }

        /// <summary>
        /// The shown views with the id in the view and its children, in order: hidden views, and the pages of a
        /// pager other than the one it shows, are passed over.
        /// </summary>
        static void FindShown(View view, int id, System.Collections.Generic.List<View> found)
        {
            if (view.Visibility != ViewStates.Visible)
            {
                return;
            }
            if (view.Id == id)
            {
                found.Add(view);
            }
            var group = view as ViewGroup;
            var pager = view as AndroidX.ViewPager.Widget.ViewPager;
            for (int i = 0; group != null && i < group.ChildCount; i++)
            {
                if (pager == null || pager.IsShownPage(group.GetChildAt(i)))
                {
                    FindShown(group.GetChildAt(i), id, found);
                }
            }
        }

        static void WriteScreen(TextWriter output, string title, ref int toastsShown)
        {
            output.WriteLine("== " + title);
            var activity = Device.TopActivity;
            output.WriteLine("page: " + (activity == null ? "(none)" : activity.GetType().Name));
            if (activity != null && activity.Window.DecorView != null)
            {
                WriteView(output, activity.Window.DecorView, 1);
            }
            if (activity != null && activity.OptionsMenu != null)
            {
                WriteMenu(output, activity.OptionsMenu);
            }
            foreach (var window in Device.Windows)
            {
                var alert = window as AlertDialog;
                output.WriteLine("window: " + window.GetType().Name + (window.Title == null ? string.Empty : " \"" + window.Title + "\""));
                if (alert != null && alert.Message != null)
                {
                    output.WriteLine("  message: " + alert.Message);
                }
                foreach (var buttonName in new[] { "positive", "negative", "neutral" })
                {
                    var button = alert == null ? null : alert.GetButton((int)(buttonName == "positive" ? DialogButtonType.Positive : buttonName == "negative" ? DialogButtonType.Negative : DialogButtonType.Neutral));
                    if (button != null && button.IsShown)
                    {
                        output.WriteLine("  button " + buttonName + ": " + button.Text);
                    }
                }
                if (alert != null && alert.Items != null)
                {
                    for (int i = 0; i < alert.Items.Length; i++)
                    {
                        output.WriteLine("  item " + i + ": " + alert.Items[i] + (alert.CheckedItems == null ? string.Empty : alert.CheckedItems[i] ? " [checked]" : " [not checked]"));
                    }
                }
                var datePicker = window as DatePickerDialog;
                if (datePicker != null)
                {
                    output.WriteLine("  date: " + new DateTime(datePicker.DatePicker.Year, datePicker.DatePicker.Month + 1, datePicker.DatePicker.DayOfMonth).ToString("yyyy-MM-dd"));
                }
                var materialPicker = MaterialDatePickerOf(window);
                if (materialPicker != null)
                {
                    output.WriteLine("  date: " + DateTimeOffset.FromUnixTimeMilliseconds(materialPicker.Selection).UtcDateTime.ToString("yyyy-MM-dd"));
                }
                var timePicker = window as TimePickerDialog;
                if (timePicker != null)
                {
                    output.WriteLine("  time: " + timePicker.TimePicker.Hour.ToString("00") + ":" + timePicker.TimePicker.Minute.ToString("00"));
                }
                var menuWindow = window as MenuWindow;
                if (menuWindow != null)
                {
                    WriteMenu(output, menuWindow.Menu);
                }
                if (window.ContentView != null)
                {
                    WriteView(output, window.ContentView, 1);
                }
            }
            for (; toastsShown < Device.Toasts.Count; toastsShown++)
            {
                output.WriteLine("toast: " + Device.Toasts[toastsShown]);
            }
            // What the app hands to another app (a share through the chooser, a link opened), with its text.
            for (; intentsShown < Device.ExternalIntents.Count; intentsShown++)
            {
                var intent = Device.ExternalIntents[intentsShown];
                var sent = intent.Action == Intent.ActionChooser ? (Intent)intent.GetParcelableExtra(Intent.ExtraIntent) : intent;
                var text = sent.GetStringExtra(Intent.ExtraText);
                output.WriteLine("to another app: " + sent.Action + (text == null ? string.Empty : " \"" + text.Replace("\n", "\\n") + "\""));
            }
        }

        /// <summary>
        /// How many of the intents handed to other apps are printed.
        /// </summary>
        static int intentsShown;

        /// <summary>
        /// The shown items of a menu: by id name, else by title.
        /// </summary>
        static void WriteMenu(TextWriter output, IMenu menu)
        {
            for (int i = 0; i < menu.Size(); i++)
            {
                var item = menu.GetItem(i);
                if (item.IsVisible)
                {
                    var name = item.ItemId > 0 ? ResourceTable.NameOf(item.ItemId) : null;
                    output.WriteLine("  menu " + (string.IsNullOrEmpty(name) ? "-" : name) + ": " + ((MenuItem)item).Title);
                }
            }
        }

        static void WriteView(TextWriter output, View view, int depth)
        {
            if (view.Visibility != ViewStates.Visible)
            {
                return;
            }

            var line = new StringBuilder();
            var name = view.Id > 0 ? ResourceTable.NameOf(view.Id) : null;
            var textView = view as TextView;
            if (name != null || (textView != null && !string.IsNullOrEmpty(textView.Text)))
            {
                line.Append(new string(' ', depth * 2)).Append(view.GetType().Name);
                if (name != null)
                {
                    line.Append(" #").Append(name);
                }
                if (textView != null && !string.IsNullOrEmpty(textView.Text))
                {
                    line.Append(" \"").Append(textView.Text.Replace("\n", "\\n")).Append('"');
                }
                var checkable = view as CompoundButton;
                if (checkable != null)
                {
                    line.Append(checkable.Checked ? " [checked]" : " [not checked]");
                }
                var ratingBar = view as RatingBar;
                if (ratingBar != null)
                {
                    line.Append(" [rating ").Append(ratingBar.Rating.ToString(System.Globalization.CultureInfo.InvariantCulture)).Append(']');
                }
                var spinner = view as Spinner;
                if (spinner != null && spinner.SelectedItemPosition >= 0)
                {
                    line.Append(" [chosen row ").Append(spinner.SelectedItemPosition).Append(']');
                }
                if (!view.Enabled)
                {
                    line.Append(" [disabled]");
                }
                output.WriteLine(line.ToString());
            }

            // The drop-down of an auto-complete field shows its suggestions, which a tap in its rows picks.
            var suggestions = view as AutoCompleteTextView;
            for (int i = 0; suggestions != null && suggestions.IsPopupShowing && i < suggestions.Adapter.Count; i++)
            {
                output.WriteLine(new string(' ', depth * 2 + 2) + "suggestion " + i + ": " + RowText(suggestions.Adapter.GetView(i, null, null)));
            }

            var tabs = view as Android.Support.Design.Widget.TabLayout;
            for (int i = 0; tabs != null && i < tabs.TabCount; i++)
            {
                output.WriteLine(new string(' ', depth * 2 + 2) + "tab " + i + ": " + tabs.GetTabAt(i).Text + (i == tabs.SelectedTabPosition ? " [selected]" : string.Empty));
            }
            var list = view as AdapterView;
            if (list != null && list.RawAdapter != null)
            {
                for (int i = 0; i < list.Count; i++)
                {
                    // A spinner's rows are those of its open drop-down list.
                    var row = list is Spinner spinner ? spinner.Adapter.GetDropDownView(i, null, list) : list.GetRowView(i);
                    output.WriteLine(new string(' ', depth * 2 + 2) + "row " + i + ": " + RowText(row));
                }
                return;
            }
            var recycler = view as RecyclerView;
            if (recycler != null && recycler.GetAdapter() != null)
            {
                for (int i = 0; i < recycler.GetAdapter().ItemCount; i++)
                {
                    output.WriteLine(new string(' ', depth * 2 + 2) + "row " + i + ": " + RowText(recycler.GetRowHolder(i).ItemView));
                }
                return;
            }

            var group = view as ViewGroup;
            var pager = view as AndroidX.ViewPager.Widget.ViewPager;
            if (group != null)
            {
                for (int i = 0; i < group.ChildCount; i++)
                {
                    if (pager == null || pager.IsShownPage(group.GetChildAt(i)))
                    {
                        WriteView(output, group.GetChildAt(i), depth + 1);
                    }
                }
            }
        }

        /// <summary>
        /// The texts shown in a row (check boxes with their state, icon buttons by id), joined.
        /// </summary>
        static string RowText(View row)
        {
            var texts = new System.Collections.Generic.List<string>();
            CollectTexts(row, texts);
            return string.Join(" | ", texts);
        }

        static void CollectTexts(View view, System.Collections.Generic.List<string> texts)
        {
            if (view == null || view.Visibility != ViewStates.Visible)
            {
                return;
            }
            var textView = view as TextView;
            var checkable = view as CompoundButton;
            if (checkable != null)
            {
                texts.Add((string.IsNullOrEmpty(checkable.Text) ? string.Empty : checkable.Text + " ") + (checkable.Checked ? "[checked]" : "[not checked]"));
            }
            else if (textView != null && !string.IsNullOrEmpty(textView.Text))
            {
                texts.Add(textView.Text.Replace("\n", "\\n"));
            }
            else if (view.HasOnClickListeners && view.Id > 0 && !string.IsNullOrEmpty(ResourceTable.NameOf(view.Id)))
            {
                // A button with no text (an icon) by its id, so a script can tap it.
                texts.Add("#" + ResourceTable.NameOf(view.Id));
            }
            var group = view as ViewGroup;
            if (group != null)
            {
                for (int i = 0; i < group.ChildCount; i++)
                {
                    CollectTexts(group.GetChildAt(i), texts);
                }
            }
        }
    }
}
