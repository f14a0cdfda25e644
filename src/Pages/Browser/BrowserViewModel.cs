/*
 * State and commands behind the full-screen browser window. The constructor builds the start
 * address from the settings and command-line options. It then creates one command per hotkey: dev
 * tools, stay-on-top toggle, an ipconfig report in a modal info window, an update check, sending
 * stats and a screen reset. The view supplies the browser control and the window handle after
 * activation, and the first browser it receives is reloaded once. FullScreen sets four window
 * properties together; their setters are private, so the view only reads them.
 */
using ReactiveUI;
using System.Reactive;
using System.Windows;
using System.Diagnostics;
using System.Text;
using static System.Convert;
using System.Windows.Interop;
using CefSharp;
using SyreVik.BrowserHandlers;
using SyreVik.Config;
using SyreVik.Pages.Info;
using SyreVik.Services;
using SyreVik.Setup.CommandLineParser;
using System.IO;
using Environment = System.Environment;
using SyreVik.Utility;

namespace SyreVik.Pages.Browser
{
    public class BrowserViewModel : ReactiveObject
    {
        private readonly IProcessUtility processUtility;

        private string title = "SyreVik";

        private string url = "";

        private IWebBrowser? browser;
        public IWebBrowser? Browser
        {
            get => browser;
            set => SetBrowser(value);
        }

        /// <summary>
        /// This flag limits the forced reload to the first browser instance; later instances are
        /// stored without reloading.
        /// </summary>
        private bool hasReloaded;
        private void SetBrowser(IWebBrowser? newValue)
        {
            if (!hasReloaded && newValue != null)
            {
                // The reload ignores the cache, so the first page is fetched fresh.
                newValue.Reload(true);
                hasReloaded = true;
            }
            this.RaiseAndSetIfChanged(ref browser, newValue);
        }

        public string Title
        {
            get => title;
            set => this.RaiseAndSetIfChanged(ref title, value);
        }

        public string Url
        {
            get => url;
            set => this.RaiseAndSetIfChanged(ref url, value);
        }

        private bool fullScreen = true;
        /// <summary>
        /// FullScreen raises no change itself; it pushes matching values into the four bound
        /// properties. For example, false gives a bordered, normal-size, resizable window that is
        /// not topmost.
        /// </summary>
        public bool FullScreen
        {
            get => fullScreen;
            set
            {
                WindowStyle = value ? WindowStyle.None : WindowStyle.SingleBorderWindow;
                WindowState = value ? WindowState.Maximized : WindowState.Normal;
                ResizeMode = value ? ResizeMode.NoResize : ResizeMode.CanResize;
                TopMost = value;
                fullScreen = value;
            }
        }

        private WindowState windowState = WindowState.Maximized;
        public WindowState WindowState
        {
            get => windowState;
            private set => this.RaiseAndSetIfChanged(ref windowState, value);
        }

        private bool topMost = true;
        public bool TopMost
        {
            get => topMost;
            private set => this.RaiseAndSetIfChanged(ref topMost, value);
        }

        /// <summary>
        /// The default enum values, None and NoResize, already match the initial full-screen state,
        /// so no setter call is needed at startup.
        /// </summary>
        private WindowStyle windowStyle;
        public WindowStyle WindowStyle
        {
            get => windowStyle;
            private set => this.RaiseAndSetIfChanged(ref windowStyle, value);
        }

        private ResizeMode resizeMode;
        public ResizeMode ResizeMode
        {
            get => resizeMode;
            private set => this.RaiseAndSetIfChanged(ref resizeMode, value);
        }

        private IntPtr? handle;
        public IntPtr? Handle {
            get => handle;
            set => this.RaiseAndSetIfChanged(ref handle, value);
        }

        /// <summary>
        /// These handlers are created here and bound into the browser control by the view.
        /// </summary>
        private ContextMenuHandler menuHandler = new();
        public ContextMenuHandler MenuHandler
        {
            get => menuHandler;
            set => this.RaiseAndSetIfChanged(ref menuHandler, value);
        }

        private LoadHandler loadHandler = new();
        public LoadHandler LoadHandler
        {
            get => loadHandler;
            set => this.RaiseAndSetIfChanged(ref loadHandler, value);
        }

        /// <summary>
        /// The commands are public fields assigned once in the constructor, and the view binds them
        /// to keys.
        /// </summary>
        public ReactiveCommand<Unit, Unit> OpenDevTools;
        public ReactiveCommand<Unit, Unit> ToggleStayOnTop;
        public ReactiveCommand<Unit, Unit> OpenIpConfigWindow;
        public ReactiveCommand<Unit, Unit> CheckForUpdate;
        public ReactiveCommand<Unit, Unit> SendStats;
        public ReactiveCommand<Unit, Unit> ResetScreen;

        public BrowserViewModel(IAppSettings appSettings, IWindowService windowService, IProcessUtility processUtility, IAutoUpdaterUtility autoUpdaterUtility, IStatsReportingService statsReportingService, Options? args)
        {
            this.processUtility = processUtility;

            string urlBuilder = appSettings.Protocol + appSettings.BaseUrl;

            if (appSettings.Environment == "sandbox")
            {
                urlBuilder = appSettings.SandboxUrl ?? "";
            }
            else if (!string.IsNullOrEmpty(appSettings.Environment))
            {
                urlBuilder = appSettings.Protocol + appSettings.Environment + "-" + appSettings.BaseUrl;
            }

            if (string.IsNullOrEmpty(args?.ScreenCode))
            {
                Url = urlBuilder + "/home";
            }
            else
            {
                // ScreenCode is non-empty here, because IsNullOrEmpty also returns true when args
                // is null.
                Url = urlBuilder + "/pre-linked/" + args.ScreenCode;
            }

            OpenDevTools = ReactiveCommand.Create(() =>
            {
                var info = new WindowInfo();
                // Without a handle, dev tools open in a default window of their own.
                if (Handle.HasValue) info.SetAsPopup(Handle.Value, "Dev Tools");
                Browser?.ShowDevTools(info);
            });

            ToggleStayOnTop = ReactiveCommand.Create(() =>
            {
                TopMost = !TopMost;
            });

            OpenIpConfigWindow = ReactiveCommand.Create(() => {
                IProcessWrapper? process = processUtility.Start(new ProcessStartInfo("ipconfig", "/all"){ CreateNoWindow = true, UseShellExecute = false, RedirectStandardError = true, RedirectStandardOutput = true});
                // Start can return null when no process is started, and then nothing is shown.
                if (process == null) return;

                // The output is read to its end before WaitForExit so a full output buffer cannot
                // stall the child process.
                string output = process.StandardOutput.ReadToEnd().TrimEnd();
                process.WaitForExit();
                windowService.ShowModalForm<InfoViewModel, BrowserViewModel>(vm =>
                {
                    vm.Title = "ipconfig";
                    vm.Text = output;
                });
            });

            CheckForUpdate = ReactiveCommand.Create(() => {
                // The flag is set before Start so that this run of the updater reports errors.
                autoUpdaterUtility.ReportErrors = true;
                autoUpdaterUtility.Start();
            });

            // Built from a task, this command counts as executing until the send completes and
            // cannot run again in the meantime.
            SendStats = ReactiveCommand.CreateFromTask(async () =>
            {
                await statsReportingService.SendStatsAsync();
            });

            ResetScreen = ReactiveCommand.Create(() =>
            {
                // Order matters here: confirm, launch the script, then shut down. The script waits
                // for this process to exit before deleting anything.
                if (!ConfirmResetScreen())
                {
                    return;
                }

                RunResetAndRestartScript();
                ShutdownApplication();
            });
        }

        /// <summary>
        /// Only a Yes answer confirms the reset.
        /// </summary>
        protected virtual bool ConfirmResetScreen()
        {
            return MessageBox.Show(
                "Warning, you are about to reset this screen, this cannot be undone",
                "Reset Screen",
                MessageBoxButton.YesNo,
                MessageBoxImage.Warning) == MessageBoxResult.Yes;
        }

        private void RunResetAndRestartScript()
        {
            string appDataFolder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "MineFen", "SyreVik");
            string? executablePath = Environment.ProcessPath;
            // Without an executable path there is nothing to restart, so the script is skipped.
            // The caller still shuts the application down.
            if (string.IsNullOrWhiteSpace(executablePath))
            {
                return;
            }

            string escapedAppDataFolder = EscapePowerShellSingleQuotedString(appDataFolder);
            string escapedExecutablePath = EscapePowerShellSingleQuotedString(executablePath);
            // The script waits for this process id to exit and empties the folder's contents,
            // keeping the folder itself. It then starts the executable again if it still exists.
            string command = 
                $"$pidToWait = {Environment.ProcessId}\n" +
                $"$folder = '{escapedAppDataFolder}'\n" +
                $"$exe = '{escapedExecutablePath}'\n" +
                "Wait-Process -Id $pidToWait -ErrorAction SilentlyContinue\n" +
                "if (Test-Path -LiteralPath $folder) { Get-ChildItem -LiteralPath $folder -Force | Remove-Item -Recurse -Force -ErrorAction SilentlyContinue }\n" +
                "if (Test-Path -LiteralPath $exe) { Start-Process -FilePath $exe }";

            // -EncodedCommand expects Base64 of UTF-16LE text, which Encoding.Unicode produces, so
            // the script needs no command-line quoting.
            string encodedCommand = ToBase64String(Encoding.Unicode.GetBytes(command));
            string powerShellPath = Path.Combine(Environment.SystemDirectory, "WindowsPowerShell", "v1.0", "powershell.exe");
            // If Windows PowerShell is not at its system path, no reset happens.
            if (!File.Exists(powerShellPath))
            {
                return;
            }

            var startInfo = new ProcessStartInfo(
                powerShellPath,
                $"-NoProfile -ExecutionPolicy Bypass -WindowStyle Hidden -EncodedCommand {encodedCommand}")
            {
                CreateNoWindow = true,
                UseShellExecute = false
            };

            // The script is started and not awaited; it outlives this process by design of its
            // Wait-Process step.
            processUtility.Start(startInfo);
        }

        /// <summary>
        /// Inside PowerShell single quotes, a quote is written as two quotes. For example, a'b
        /// becomes a''b, and no other character is special there.
        /// </summary>
        private static string EscapePowerShellSingleQuotedString(string value)
        {
            return value.Replace("'", "''");
        }

        protected virtual void ShutdownApplication()
        {
            // Ending the WPF application lets the waiting script continue.
            Application.Current.Shutdown();
        }
    }
}
