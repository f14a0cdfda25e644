/*
 * A WPF window that shows an InfoViewModel's title and text, bound one way and only while the
 * window is active, so the bindings are disposed when it unloads.
 */
using ReactiveUI;
using System.Reactive.Disposables;
using FormsDialogResult = System.Windows.Forms.DialogResult;

namespace SyreVik.Pages.Info
{
    public partial class InfoView : ReactiveWindow<InfoViewModel>, IWindow
    {
        public InfoView()
        {
            InitializeComponent();

            this.WhenActivated((disposableRegistration) =>
            {
                this.OneWayBind(ViewModel, vm => vm.Title, v => v.Title).DisposeWith(disposableRegistration);
                this.OneWayBind(ViewModel, vm => vm.Text, v => v.TextBox.Text).DisposeWith(disposableRegistration);
            });
        }

        FormsDialogResult IWindow.ShowDialog()
        {
            // Maps WPF's nullable dialog result to the Windows Forms result that IWindow uses:
            // only true becomes OK, and both false and null become Cancel.
            return ShowDialog() == true ? FormsDialogResult.OK : FormsDialogResult.Cancel;
        }
    }
}
