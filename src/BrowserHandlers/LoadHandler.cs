/*
 * Replaces a failed main-page load with a bundled offline page, shown under the failed address.
 * The constructor reads the page once from an embedded resource. OnLoadError shows the page and
 * records the failed URL. The next OnFrameLoadEnd unregisters the resource handler for that URL
 * and clears the record, so later loads of the address go back to the network.
 */
using CefSharp;
using CefSharp.Handler;
using System.IO;

namespace SyreVik.BrowserHandlers
{
    public class LoadHandler : CefSharp.Handler.LoadHandler
    {
        private string? errorUrl = null;
        private readonly string pageHtml;

        public LoadHandler() 
        {
            using (MemoryStream ms = new MemoryStream(Properties.Resources.NoConnectionPage))
            {
                using (StreamReader sr = new StreamReader(ms))
                {
                    pageHtml = sr.ReadToEnd();
                }
            }
        }

        protected override void OnLoadError(IWebBrowser chromiumWebBrowser, LoadErrorEventArgs loadErrorArgs)
        {
            // Subframe errors and the cancelled, pending, shut-down and retryable codes return
            // early, so only a real main-page failure shows the offline page.
            if (!loadErrorArgs.Frame.IsMain || loadErrorArgs.ErrorCode == CefErrorCode.Aborted || 
                loadErrorArgs.ErrorCode == CefErrorCode.IoPending || loadErrorArgs.ErrorCode == CefErrorCode.ContextShutDown || 
                loadErrorArgs.ErrorCode == CefErrorCode.QuicGoawayRequestCanBeRetried)
            {
                return;
            }

            chromiumWebBrowser.LoadHtml(pageHtml, loadErrorArgs.FailedUrl);
            // The URL is recorded so that OnFrameLoadEnd knows which handler to remove.
            errorUrl = loadErrorArgs.FailedUrl;
        }

        protected override void OnFrameLoadEnd(IWebBrowser chromiumWebBrowser, FrameLoadEndEventArgs frameLoadEndArgs)
        {
            // With nothing recorded, a normal load end does no work.
            if (!string.IsNullOrEmpty(errorUrl))
            {
                chromiumWebBrowser.UnRegisterResourceHandler(errorUrl);
                errorUrl = null;
            }
        }
    }
}
