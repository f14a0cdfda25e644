/*
 * Drives LoadHandler and ContextMenuHandler through a FakeWebBrowser that records calls instead of
 * loading pages. A main-frame error outside the ignored codes replaces the page with offline HTML
 * served under the failed URL. That URL's resource handler is unregistered at the next frame load
 * end, and only once.
 */
using CefSharp;
using SyreVik.BrowserHandlers;
using Xunit;

namespace SyreVik.Tests
{
    public class BrowserHandlerTests
    {
        private const string FailedUrl = "https://screens.example.com/home";

        private readonly FakeWebBrowser browser = new();
        /// <summary>
        /// Typed as ILoadHandler so the tests call the interface methods, which forward to the
        /// protected overrides.
        /// </summary>
        private readonly ILoadHandler loadHandler = new LoadHandler();

        [Fact]
        public void MainFrameFailureShowsOfflinePageUnderFailedUrlUntilTheNextLoad()
        {
            loadHandler.OnLoadError(browser, new LoadErrorEventArgs(new FakeFrame(true), CefErrorCode.ConnectionRefused, FailedUrl));

            (string html, string url) = Assert.Single(browser.LoadedHtml);
            Assert.Equal(FailedUrl, url);
            Assert.Contains("no connection", html);

            loadHandler.OnFrameLoadEnd(browser, new FrameLoadEndEventArgs());
            // The second load end adds nothing to UnregisteredUrls, so the handler forgets the URL
            // after the first.
            loadHandler.OnFrameLoadEnd(browser, new FrameLoadEndEventArgs());
            Assert.Equal([FailedUrl], browser.UnregisteredUrls);
        }

        [Theory]
        [InlineData(false, CefErrorCode.ConnectionRefused)]
        [InlineData(true, CefErrorCode.Aborted)]
        [InlineData(true, CefErrorCode.IoPending)]
        [InlineData(true, CefErrorCode.ContextShutDown)]
        [InlineData(true, CefErrorCode.QuicGoawayRequestCanBeRetried)]
        public void SubframeAndIgnoredFailuresKeepThePage(bool isMain, CefErrorCode errorCode)
        {
            loadHandler.OnLoadError(browser, new LoadErrorEventArgs(new FakeFrame(isMain), errorCode, FailedUrl));
            loadHandler.OnFrameLoadEnd(browser, new FrameLoadEndEventArgs());

            Assert.Empty(browser.LoadedHtml);
            Assert.Empty(browser.UnregisteredUrls);
        }

        [Fact]
        public void ContextMenuIsLeftWithoutEntries()
        {
            var model = new MenuModel();

            new ContextMenuHandler().OnBeforeContextMenu(browser, null!, new FakeFrame(true), null!, model);

            Assert.Equal(0, model.Count);
        }

        private class MenuModel : IMenuModel
        {
            /// <summary>
            /// Starts at three so that a count of zero proves Clear was called.
            /// </summary>
            public int Count { get; private set; } = 3;

            public bool Clear()
            {
                Count = 0;
                return true;
            }
        }
    }
}
