// Stand-in for CefSharp.Wpf's ChromiumWebBrowser and CefSettings, which the registry does not
// serve. A browser engine is not rebuilt: the control keeps its address and handlers, but it
// loads and draws no web page.
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows.Controls;

namespace CefSharp.Wpf
{
    public class CefSettings
    {
        public string? CachePath { get; set; }
    }

    /// <summary>
    /// Raises PropertyChanged for Address, so that a two-way binding sees navigation.
    /// </summary>
    public class ChromiumWebBrowser : Control, IWebBrowser, INotifyPropertyChanged
    {
        private string? address;

        public event PropertyChangedEventHandler? PropertyChanged;

        public string? Address
        {
            get => address;
            set
            {
                address = value;
                OnPropertyChanged();
            }
        }

        public IWebBrowser WebBrowser => this;

        public IContextMenuHandler? MenuHandler { get; set; }

        public ILoadHandler? LoadHandler { get; set; }

        public void Reload(bool ignoreCache)
        {
            // Nothing is loaded, so there is nothing to load again.
        }

        public void ShowDevTools(WindowInfo? windowInfo)
        {
            // There is no page to inspect.
        }

        public void LoadHtml(string html, string url)
        {
            Address = url;
        }

        public void UnRegisterResourceHandler(string url)
        {
            // LoadHtml registers no resource handler here, so none is left to remove.
        }

        private void OnPropertyChanged([CallerMemberName] string? name = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
        }
    }
}
