/*
 * Contract for a page exposing a settable WebView and a print method.
 */
using GarnoLio.Core.DataModel;
using Android.Webkit;

namespace GarnoLio.Common
{
    public interface IPrintingPage
    {
        WebView printingWebView { get; set; }
        void PrintDocument();
    }
}
