/*
 * Hands each print step to an adapter created from the page's printing web view, then destroys
 * that web view when printing finishes.
 */
using Android.Print;

namespace GarnoLio.Common
{
    public class GenericPrintDocumentAdapter : PrintDocumentAdapter
    {
        private PrintDocumentAdapter printDocumentAdapter;
        private IPrintingPage page;
        public GenericPrintDocumentAdapter(IPrintingPage page)
        {
            this.page = page;
            // The page's web view must already exist here, because the wrapped adapter is created
            // from it in the constructor.
            printDocumentAdapter = page.printingWebView.CreatePrintDocumentAdapter();
        }

        public override void OnStart()
        {
            printDocumentAdapter.OnStart();
        }

        public override void OnLayout(PrintAttributes oldAttributes, PrintAttributes newAttributes, Android.OS.CancellationSignal cancellationSignal, LayoutResultCallback callback, Android.OS.Bundle extras)
        {
            printDocumentAdapter.OnLayout(oldAttributes, newAttributes, cancellationSignal, callback, extras);
        }

        public override void OnWrite(PageRange[] pages, Android.OS.ParcelFileDescriptor destination, Android.OS.CancellationSignal cancellationSignal, WriteResultCallback callback)
        {
            printDocumentAdapter.OnWrite(pages, destination, cancellationSignal, callback);
        }

        public override void OnFinish()
        {
            printDocumentAdapter.OnFinish();
            // Destroying the web view and then clearing the page's reference releases it once the
            // print job ends, leaving the page with no printing web view.
            page.printingWebView.Destroy();
            page.printingWebView = null;
        }
    }
}
