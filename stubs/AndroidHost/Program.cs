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
    /// tap &lt;id&gt; (a view, else a menu item), type &lt;id&gt; &lt;text&gt;, row &lt;id&gt; &lt;position&gt;,
    /// button positive|negative|neutral, back, link &lt;url&gt;, share &lt;text&gt;,
    /// drag &lt;id&gt; &lt;x1&gt; &lt;y1&gt; &lt;x2&gt; &lt;y2&gt;; # starts a comment.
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
            var app = typeof(GarnoLio.App).Assembly;
            ResourceTable.ResourceClass = typeof(GarnoLio.Resource);
            Device.ResourcesFolder = Path.Combine(Path.GetDirectoryName(app.Location), "Resources");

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
                    Tap(argument);
                    break;
                case "type":
                    ((TextView)FindView(argument)).Text = rest ?? string.Empty;
                    break;
                case "row":
                    PickRow(FindView(argument), int.Parse(rest));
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
                    var text = line.Substring(parts[0].Length).Trim();
                    var share = new Intent(Intent.ActionSend).SetType("text/plain");
                    share.PutExtra(Intent.ExtraText, text);
                    Device.StartActivity(share, null, -1);
                    break;
                case "drag":
                    Drag(FindView(argument), rest.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries).Select(float.Parse).ToArray());
                    break;
                case "pick":
                    Device.PickedDocument = Path.GetFullPath(line.Substring(parts[0].Length).Trim());
                    break;
                default:
                    throw new ArgumentException("unknown action: " + line);
            }
        }

        static void Tap(string idName)
        {
            int id = ResourceTable.Id("id", idName);
            var menuWindow = Device.TopWindow as MenuWindow;
            if (menuWindow != null && menuWindow.Menu.FindItem(id) != null)
            {
                menuWindow.Pick(id);
                return;
            }

            var view = FindView(idName, false);
            if (view != null)
            {
                view.PerformClick();
                return;
            }

            var activity = Device.TopActivity;
            var item = activity == null || activity.OptionsMenu == null ? null : activity.OptionsMenu.FindItem(id);
            if (item == null)
            {
                throw new ArgumentException("nothing to tap with the id " + idName);
            }
            activity.OnOptionsItemSelected(item);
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
            var list = view as AdapterView;
            if (list != null)
            {
                list.PerformItemClick(null, position, position);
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
            dialog.GetButton(button).PerformClick();
        }

        /// <summary>
        /// The view with the id name in the top dialog, else in the top activity.
        /// </summary>
        static View FindView(string idName, bool required = true)
        {
            int id = ResourceTable.Id("id", idName);
            View view = null;
            if (id != 0)
            {
                var window = Device.TopWindow;
                view = window != null ? window.FindViewById(id) : null;
                if (view == null && Device.TopActivity != null)
                {
                    view = Device.TopActivity.FindViewById(id);
                }
            }
            if (view == null && required)
            {
                throw new ArgumentException("no view with the id " + idName);
            }
            return view;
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
            foreach (var window in Device.Windows)
            {
                var alert = window as AlertDialog;
                output.WriteLine("window: " + window.GetType().Name + (window.Title == null ? string.Empty : " \"" + window.Title + "\""));
                if (alert != null && alert.Message != null)
                {
                    output.WriteLine("  message: " + alert.Message);
                }
                if (alert != null && alert.Items != null)
                {
                    for (int i = 0; i < alert.Items.Length; i++)
                    {
                        output.WriteLine("  item " + i + ": " + alert.Items[i]);
                    }
                }
                var menuWindow = window as MenuWindow;
                if (menuWindow != null)
                {
                    for (int i = 0; i < menuWindow.Menu.Size(); i++)
                    {
                        var item = menuWindow.Menu.GetItem(i);
                        output.WriteLine("  menu " + ResourceTable.NameOf(item.ItemId) + ": " + ((MenuItem)item).Title);
                    }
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
        }

        static void WriteView(TextWriter output, View view, int depth)
        {
            if (view.Visibility == ViewStates.Gone)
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
                    line.Append(" \"").Append(textView.Text).Append('"');
                }
                var checkable = view as CompoundButton;
                if (checkable != null && checkable.Checked)
                {
                    line.Append(" [checked]");
                }
                if (view.Visibility == ViewStates.Invisible)
                {
                    line.Append(" [invisible]");
                }
                if (!view.Enabled)
                {
                    line.Append(" [disabled]");
                }
                output.WriteLine(line.ToString());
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
            if (group != null)
            {
                for (int i = 0; i < group.ChildCount; i++)
                {
                    WriteView(output, group.GetChildAt(i), depth + 1);
                }
            }
        }

        /// <summary>
        /// The texts shown in a row, joined.
        /// </summary>
        static string RowText(View row)
        {
            var texts = new System.Collections.Generic.List<string>();
            CollectTexts(row, texts);
            return string.Join(" | ", texts);
        }

        static void CollectTexts(View view, System.Collections.Generic.List<string> texts)
        {
            if (view == null || view.Visibility == ViewStates.Gone)
            {
                return;
            }
            var textView = view as TextView;
            if (textView != null && !string.IsNullOrEmpty(textView.Text))
            {
                texts.Add(textView.Text);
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
