/*
 * Turns a list of recipes into printable HTML, loads it into an off-screen WebView, and hands the
 * result to Android's print manager. Print builds the HTML and starts the load, giving this
 * instance to a PrintWebViewClient. PrintDocument then runs page script whose HTML length comes
 * back through the HTMLOUT bridge to showSource. showSource moves to the UI thread and calls
 * ShowPrintManager. The activity, recipes and scale set in the constructor, and the WebView made
 * by Print, are shared across these steps, so PrintDocument needs Print to have created the view
 * first.
 */
using System;
using System.Threading.Tasks;
using Android.OS;
using Android.Content;
using Android.Print;
using Android.Webkit;
using Localization.Core;
using Android.Support.V7.App;
using GarnoLio.Common;
using GarnoLio.Core.DataModel;
using System.Collections.Generic;
using Java.Interop;
using System.Linq;
using GarnoLio.Core;
using Android.Support.V7.Widget;

namespace GarnoLio.DataModel
{
    public class RecipePrint : IPrintingPage
    {
        /// <summary>
        /// Upper limit, in characters, for the HTML on Android 6.0 (M) and older. For example,
        /// 16,000,000 characters on such a device is refused before any WebView is built; newer
        /// versions get no length check.
        /// </summary>
        const int MaxWebViewHtmlSize = 15000000;

        AppCompatActivity activity;
        List<Recipe> recipes;
        string scale;

        public WebView printingWebView { get; set; }

        /// <summary>
        /// Single-recipe form: wraps the recipe in a one-item list so every later step works on a
        /// list.
        /// </summary>
        public RecipePrint(AppCompatActivity activity, 
                           Recipe recipe,
                           string scale)
            : this(activity, new List<Recipe>() { recipe }, scale)
        {
        }

        public RecipePrint(AppCompatActivity activity,
                           List<Recipe> recipes)
            : this(activity, recipes, "1")
        {
        }

        RecipePrint(AppCompatActivity activity, 
                           List<Recipe> recipes, 
                           string scale)
        {
            this.activity = activity;
            this.recipes = recipes;
            this.scale = scale; 
        }

        public async Task Print()
        {
            try
            {
                var html = await RecipeFormat.GetHtmlDescriptionForPrinting(this.recipes, scale);
                if (Build.VERSION.SdkInt <= BuildVersionCodes.M && html.Length > MaxWebViewHtmlSize)
                {
                    ShowNotEnoughMemoryError();
                    return;
                }
                this.printingWebView = new WebView(activity);
                this.printingWebView.Settings.JavaScriptEnabled = true;
				this.printingWebView.SetWebViewClient(new PrintWebViewClient(this));
				// Exposes DefaultJavascriptInterface to page script as window.HTMLOUT, the name
				// PrintDocument's script calls; JavaScriptEnabled above is what lets that script
				// run.
				this.printingWebView.AddJavascriptInterface(new DefaultJavascriptInterface(this), "HTMLOUT");
                this.printingWebView.LoadDataWithBaseURL(null, html, "text/html", "UTF-8", null);
            }
            catch(Exception ex)
            {
                // Both the .NET and the Java out-of-memory types are caught, since building or
                // loading large HTML can fail on either side; any other exception is rethrown
                // unchanged.
                if (ex is System.OutOfMemoryException || ex is Java.Lang.OutOfMemoryError)
                {
                    ShowNotEnoughMemoryError();
                }
                else
                {
                    throw;
                }
            }
        }

        public void PrintDocument()
        {
            // This will fire JavaScriptInterface
            this.printingWebView.LoadUrl(
                "javascript:window.HTMLOUT.showSource(" +
                "document.getElementsByTagName('html')[0].innerHTML.length);");
        }

        public void ShowPrintManager(int htmlLength)
        {
            // A page whose innerHTML is under 100 characters, say 40, is treated as a failed load
            // and gets the memory message instead of a print job.
            if (htmlLength < 100)
            {
                ShowNotEnoughMemoryError();
                return;
            }
            PrintManager printManager = (PrintManager)this.activity.GetSystemService(Context.PrintService);
            // The job name is the first recipe's title, or the generic print label when the list
            // is empty or that title is null.
            printManager.Print(this.recipes.FirstOrDefault()?.Title ?? AppResources.App_Print,
                               new GenericPrintDocumentAdapter(this), 
                               null);
            // The print page that asked is done once the print manager has the job.
            this.activity.Finish();
        }

        void ShowNotEnoughMemoryError()
        {
            MessageBoxUtils.ShowMessageBox(this.activity, 
                AppResources.Recipe_Print_Not_enough_memory_to_complete_print_operation, 
                AppResources.App_Print);
            // A full collection is requested on every memory-failure path: the size check, a
            // caught exception or a too-short page.
            System.GC.Collect();
        }

        public sealed class DefaultJavascriptInterface : Java.Lang.Object
        {
			RecipePrint recipePrint;

            public DefaultJavascriptInterface(RecipePrint recipePrint)
            {
                this.recipePrint = recipePrint;
            }

            [Export]
            [JavascriptInterface]
            public void showSource(int htmlLength)
            {
                // JavaScript interface calls arrive off the UI thread, so the work is posted to
                // the UI dispatcher before it touches the activity or the print manager.
                Core.ServiceLocator.UIDispatcher.InvokeOnUI(() =>
                {
                    this.recipePrint.ShowPrintManager(htmlLength);
                });
            }
        }
    }
}
