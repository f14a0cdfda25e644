/*
 * Window that hosts the embedded browser and connects it to BrowserViewModel each time it is
 * activated. The browser control is pushed into the view model. The handlers and window appearance
 * flow from the view model to the view, the address binds both ways, and key gestures fire
 * view-model commands. After the bindings are made, the native window handle is handed to the view
 * model so dev tools can open as a popup of this window. Through IWindow, the dialog can also be
 * shown with a Windows Forms style result.
 */
using ReactiveUI;
using CefSharp;
using System.Reactive.Disposables;
using FormsDialogResult = System.Windows.Forms.DialogResult;

namespace SyreVik.Pages.Browser
{
    public partial class BrowserView : ReactiveWindow<BrowserViewModel>, IWindow
    {
        public BrowserView()
        {
            InitializeComponent();

            // Registrations added to disposableRegistration are released when the window
            // deactivates and are made again on the next activation.
            this.WhenActivated((disposableRegistration) =>
            {
                // Bind Browser.
                this.WhenAnyValue(v => v.Browser.WebBrowser)
                    .BindTo(ViewModel, vm => vm.Browser);

                // Bind custom handlers.
                this.OneWayBind(ViewModel, vm => vm.MenuHandler, v => v.Browser.MenuHandler).DisposeWith(disposableRegistration);
                // The load handler is what swaps in the offline page when a main page fails to
                // load.
                this.OneWayBind(ViewModel, vm => vm.LoadHandler, v => v.Browser.LoadHandler).DisposeWith(disposableRegistration);

                // Bind other view model values.
                this.OneWayBind(ViewModel, vm => vm.Title, v => v.Title).DisposeWith(disposableRegistration);
                // This binding runs both ways: setting Url navigates the browser, and navigation
                // inside the browser writes the new address back to Url.
                this.Bind(ViewModel, vm => vm.Url, v => v.Browser.Address).DisposeWith(disposableRegistration);
                this.OneWayBind(ViewModel, vm => vm.WindowStyle, v => v.WindowStyle).DisposeWith(disposableRegistration);
                this.OneWayBind(ViewModel, vm => vm.WindowState, v => v.WindowState).DisposeWith(disposableRegistration);
                this.OneWayBind(ViewModel, vm => vm.TopMost, v => v.Topmost).DisposeWith(disposableRegistration);
                this.OneWayBind(ViewModel, vm => vm.ResizeMode, v => v.ResizeMode).DisposeWith(disposableRegistration);

                // Bind commands.
                this.BindCommand(ViewModel, vm => vm.OpenDevTools, v => v.DevToolsKey).DisposeWith(disposableRegistration);
                // The gestures map to commands as follows: F4 toggles topmost, F7 shows ipconfig,
                // F1 checks for updates, F6 sends stats and F9 resets the screen.
                this.BindCommand(ViewModel, vm => vm.ToggleStayOnTop, v => v.F4Key).DisposeWith(disposableRegistration);
                this.BindCommand(ViewModel, vm => vm.OpenIpConfigWindow, v => v.F7Key).DisposeWith(disposableRegistration);
                this.BindCommand(ViewModel, vm => vm.CheckForUpdate, v => v.F1Key).DisposeWith(disposableRegistration);
                this.BindCommand(ViewModel, vm => vm.SendStats, v => v.F6Key).DisposeWith(disposableRegistration);
                this.BindCommand(ViewModel, vm => vm.ResetScreen, v => v.F9Key).DisposeWith(disposableRegistration);
                
                // The handle is read here, when the window exists. Until then Handle stays null
                // and dev tools open without a parent.
                if (ViewModel != null) 
                    ViewModel.Handle = new System.Windows.Interop.WindowInteropHelper(this).Handle;
            });
        }

        /// <summary>
        /// Handler for a routed command that closes this window.
        /// </summary>
        private void CloseWindow(object sender, System.Windows.Input.ExecutedRoutedEventArgs e)
        {
            Close();
        }

        FormsDialogResult IWindow.ShowDialog()
        {
            // WPF's ShowDialog returns bool?, so only true becomes OK, and false or null become
            // Cancel.
            return ShowDialog() == true ? FormsDialogResult.OK : FormsDialogResult.Cancel;
        }
    }
}
