/*
 * Starts printing through the page's PrintDocument each time the web view reports that a page
 * finished loading.
 */
using Android.Webkit;

namespace GarnoLio.Common
{
    public class PrintWebViewClient : WebViewClient
    {
        private IPrintingPage page;

        public PrintWebViewClient(IPrintingPage page) : base()
        {
            this.page = page;
        }

        public override void OnPageFinished(WebView view, string url)
        {
            page.PrintDocument();
        }

    }
}
