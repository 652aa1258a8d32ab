// Stand-in for Android.Webkit: a WebView keeps the page it is given (and prints its text), WebViewClient, WebSettings,
// [JavascriptInterface] and MimeTypeMap.
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Android.Content;
using Android.OS;
using Android.Print;
using Android.Util;
using Android.Views;

namespace Android.Webkit
{
    /// <summary>
    /// Holds the URL or HTML loaded; when loaded the client's OnPageFinished is queued. Its print adapter writes
    /// the page's text to a PDF.
    /// </summary>
    public class WebView : ViewGroup
    {
        WebViewClient client;
        readonly Dictionary<string, Java.Lang.Object> interfaces = new Dictionary<string, Java.Lang.Object>();

        public WebView(Context context)
            : base(context)
        {
        }

        public WebView(Context context, IAttributeSet attrs)
            : base(context, attrs)
        {
        }

        public WebSettings Settings { get; } = new WebSettings();

        public string Url { get; private set; }

        public string Html { get; private set; }

        public void SetWebViewClient(WebViewClient client)
        {
            this.client = client;
        }

        public void AddJavascriptInterface(Java.Lang.Object obj, string interfaceName)
        {
            interfaces[interfaceName] = obj;
        }

        public void LoadUrl(string url)
        {
            Url = url;
            Html = null;
            Loaded();
        }

        public void LoadData(string data, string mimeType, string encoding)
        {
            Url = null;
            Html = data;
            Loaded();
        }

        public void LoadDataWithBaseURL(string baseUrl, string data, string mimeType, string encoding, string historyUrl)
        {
            Url = baseUrl;
            Html = data;
            Loaded();
        }

        void Loaded()
        {
            var url = Url;
            new Handler().Post(() => client?.OnPageFinished(this, url));
        }

        public void Destroy()
        {
            Html = null;
        }

        /// <summary>
        /// The page's text, tags stripped, a line per block.
        /// </summary>
        public string Text
        {
            get
            {
                if (Html == null)
                {
                    return Url ?? string.Empty;
                }
                var text = Regex.Replace(Html, "<(script|style)[^>]*>.*?</\\1>", string.Empty, RegexOptions.Singleline | RegexOptions.IgnoreCase);
                text = Regex.Replace(text, "<(br|/p|/div|/h[1-6]|/li|/tr)[^>]*>", "\n", RegexOptions.IgnoreCase);
                text = Regex.Replace(text, "<[^>]+>", string.Empty);
                return System.Net.WebUtility.HtmlDecode(text).Trim();
            }
        }

        public PrintDocumentAdapter CreatePrintDocumentAdapter()
        {
            return new WebPrintAdapter(this);
        }

        public PrintDocumentAdapter CreatePrintDocumentAdapter(string documentName)
        {
            return new WebPrintAdapter(this);
        }

        sealed class WebPrintAdapter : PrintDocumentAdapter
        {
            readonly WebView view;
            Android.Print.Pdf.PrintedPdfDocument document;

            public WebPrintAdapter(WebView view)
            {
                this.view = view;
            }

            public override void OnLayout(PrintAttributes oldAttributes, PrintAttributes newAttributes, CancellationSignal cancellationSignal, LayoutResultCallback callback, Bundle extras)
            {
                document = new Android.Print.Pdf.PrintedPdfDocument(view.Context, newAttributes);
                var page = document.StartPage(1);
                page.Canvas.DrawText(view.Text, 0, 0, new Android.Graphics.Paint());
                document.FinishPage(page);
                callback.OnLayoutFinished(new PrintDocumentInfo.Builder("web").SetPageCount(1).Build(), true);
            }

            public override void OnWrite(PageRange[] pages, ParcelFileDescriptor destination, CancellationSignal cancellationSignal, WriteResultCallback callback)
            {
                using (var stream = System.IO.File.Create(destination.FileDescriptor.Path))
                {
                    document.WriteTo(stream);
                }
                callback.OnWriteFinished(pages);
            }
        }
    }

    public class WebSettings : Java.Lang.Object
    {
        public bool JavaScriptEnabled { get; set; }
    }

    public class WebViewClient : Java.Lang.Object
    {
        public virtual void OnPageFinished(WebView view, string url)
        {
        }

    }

    [AttributeUsage(AttributeTargets.Method)]
    public sealed class JavascriptInterfaceAttribute : Attribute
    {
    }

    /// <summary>
    /// Mime types of common file extensions.
    /// </summary>
    public class MimeTypeMap : Java.Lang.Object
    {
        static readonly Dictionary<string, string> types = new Dictionary<string, string>
        {
            { "jpg", "image/jpeg" }, { "jpeg", "image/jpeg" }, { "png", "image/png" }, { "gif", "image/gif" },
            { "pdf", "application/pdf" }, { "zip", "application/zip" }, { "txt", "text/plain" }, { "html", "text/html" },
            { "xml", "text/xml" }, { "json", "application/json" },
        };

        public static MimeTypeMap Singleton { get; } = new MimeTypeMap();

        public string GetMimeTypeFromExtension(string extension)
        {
            string type;
            return extension != null && types.TryGetValue(extension.ToLowerInvariant(), out type) ? type : null;
        }
    }
}
