// Stand-in for the CefSharp browser engine (CefSharp.Common), which the registry does not serve.
// A browser engine is not rebuilt: this holds only the types and members that SyreVik calls, so
// that its handlers and view model compile and run. No page is loaded or drawn.

namespace CefSharp
{
    public interface IBrowser
    {
    }

    public interface IFrame
    {
        bool IsMain { get; }
    }

    public class WindowInfo
    {
        public void SetAsPopup(IntPtr parentHandle, string windowName)
        {
            // No dev tools window is opened here, so there is nothing to place.
        }
    }

    public interface IWebBrowser
    {
        void Reload(bool ignoreCache);
        void ShowDevTools(WindowInfo? windowInfo);

        /// <summary>
        /// Serves the html under url through a resource handler and navigates there.
        /// </summary>
        void LoadHtml(string html, string url);
        void UnRegisterResourceHandler(string url);
    }

    public interface IMenuModel
    {
        bool Clear();
    }

    public interface IContextMenuParams
    {
    }

    public interface IRunContextMenuCallback
    {
    }

    public enum CefMenuCommand
    {
        NotFound = -1
    }

    [Flags]
    public enum CefEventFlags
    {
        None = 0
    }

    public interface IContextMenuHandler
    {
        void OnBeforeContextMenu(IWebBrowser chromiumWebBrowser, IBrowser browser, IFrame frame, IContextMenuParams parameters, IMenuModel model);
        bool OnContextMenuCommand(IWebBrowser chromiumWebBrowser, IBrowser browser, IFrame frame, IContextMenuParams parameters, CefMenuCommand commandId, CefEventFlags eventFlags);
        void OnContextMenuDismissed(IWebBrowser chromiumWebBrowser, IBrowser browser, IFrame frame);
        bool RunContextMenu(IWebBrowser chromiumWebBrowser, IBrowser browser, IFrame frame, IContextMenuParams parameters, IMenuModel model, IRunContextMenuCallback callback);
    }

    /// <summary>
    /// Chromium's network error codes that SyreVik names, and one failure for its tests.
    /// </summary>
    public enum CefErrorCode
    {
        IoPending = -1,
        Aborted = -3,
        ContextShutDown = -26,
        ConnectionRefused = -102,
        QuicGoawayRequestCanBeRetried = -368
    }

    public class LoadErrorEventArgs : EventArgs
    {
        public LoadErrorEventArgs(IFrame frame, CefErrorCode errorCode, string failedUrl)
        {
            Frame = frame;
            ErrorCode = errorCode;
            FailedUrl = failedUrl;
        }

        public IFrame Frame { get; }
        public CefErrorCode ErrorCode { get; }
        public string FailedUrl { get; }
    }

    public class FrameLoadEndEventArgs : EventArgs
    {
    }

    /// <summary>
    /// What the browser calls as frames load or fail.
    /// </summary>
    public interface ILoadHandler
    {
        void OnLoadError(IWebBrowser chromiumWebBrowser, LoadErrorEventArgs loadErrorArgs);
        void OnFrameLoadEnd(IWebBrowser chromiumWebBrowser, FrameLoadEndEventArgs frameLoadEndArgs);
    }

    public static class Cef
    {
        public static bool Initialize(Wpf.CefSettings settings)
        {
            return true;
        }
    }
}

namespace CefSharp.Handler
{
    /// <summary>
    /// Base class whose overridable members do nothing until a subclass overrides them.
    /// </summary>
    public class LoadHandler : ILoadHandler
    {
        void ILoadHandler.OnLoadError(IWebBrowser chromiumWebBrowser, LoadErrorEventArgs loadErrorArgs)
        {
            OnLoadError(chromiumWebBrowser, loadErrorArgs);
        }

        void ILoadHandler.OnFrameLoadEnd(IWebBrowser chromiumWebBrowser, FrameLoadEndEventArgs frameLoadEndArgs)
        {
            OnFrameLoadEnd(chromiumWebBrowser, frameLoadEndArgs);
        }

        protected virtual void OnLoadError(IWebBrowser chromiumWebBrowser, LoadErrorEventArgs loadErrorArgs)
        {
        }

        protected virtual void OnFrameLoadEnd(IWebBrowser chromiumWebBrowser, FrameLoadEndEventArgs frameLoadEndArgs)
        {
        }
    }
}
