using System;
using Microsoft.Web.WebView2.Core;
using Microsoft.Web.WebView2.WinForms;

namespace Obsalin.Shared
{
    public static class WebView2Extensions
    {
        /// <summary>
        /// Answers each request to one of the URLs, in that context, with a blocked response.
        /// </summary>
        public static async void InitFilterUrl(this WebView2 browser, string[] urls, CoreWebView2WebResourceContext context)
        {
            // The method is async void, so failures cannot reach the caller; they are logged here
            // instead.
            try
            {
                await browser.EnsureCoreWebView2Async();
                foreach (var url in urls) browser.CoreWebView2.AddWebResourceRequestedFilter(url, context);
                // Removing before adding keeps a single handler across repeated calls, so a
                // request is answered once.
                browser.CoreWebView2.WebResourceRequested -= Block;
                browser.CoreWebView2.WebResourceRequested += Block;
            }
            catch (Exception ex)
            {
                App.Debug(ex.Message, nameof(InitFilterUrl));
            }
        }

        private static void Block(object sender, CoreWebView2WebResourceRequestedEventArgs e)
        {
            // A 403 with no content ends the request without it reaching the network.
            e.Response = ((CoreWebView2)sender).Environment.CreateWebResourceResponse(null, 403, "Blocked", "");
        }
    }
}
