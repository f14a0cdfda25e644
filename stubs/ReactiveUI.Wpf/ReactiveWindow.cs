// Stand-in for ReactiveUI.WPF, which the registry does not serve: the window base class that the
// views derive from, and the registrations that let WhenActivated and bindings work on WPF.
using System.Reactive.Concurrency;
using System.Reactive.Linq;
using System.Windows;
using System.Windows.Markup;
using System.Windows.Threading;
using ReactiveUI;

[assembly: XmlnsDefinition("http://reactiveui.net", "ReactiveUI")]

namespace ReactiveUI
{
    /// <summary>
    /// A WPF window that is the view of a TViewModel.
    /// </summary>
    public class ReactiveWindow<TViewModel> : Window, IViewFor<TViewModel>
        where TViewModel : class
    {
        public static readonly DependencyProperty ViewModelProperty =
            DependencyProperty.Register(nameof(ViewModel), typeof(TViewModel), typeof(ReactiveWindow<TViewModel>));

        public TViewModel? ViewModel
        {
            get => (TViewModel?)GetValue(ViewModelProperty);
            set => SetValue(ViewModelProperty, value);
        }

        object? IViewFor.ViewModel
        {
            get => ViewModel;
            set => ViewModel = (TViewModel?)value;
        }
    }
}

namespace ReactiveUI.Wpf
{
    /// <summary>
    /// A WPF element is active from Loaded to Unloaded.
    /// </summary>
    public class ActivationForViewFetcher : IActivationForViewFetcher
    {
        public int GetAffinityForView(Type view)
        {
            return typeof(FrameworkElement).IsAssignableFrom(view) ? 10 : 0;
        }

        public IObservable<bool> GetActivationForView(IActivatableView view)
        {
            if (view is not FrameworkElement element)
            {
                return Observable.Empty<bool>();
            }

            IObservable<bool> loaded = Observable.FromEventPattern<RoutedEventHandler, RoutedEventArgs>(
                h => element.Loaded += h, h => element.Loaded -= h).Select(_ => true);
            IObservable<bool> unloaded = Observable.FromEventPattern<RoutedEventHandler, RoutedEventArgs>(
                h => element.Unloaded += h, h => element.Unloaded -= h).Select(_ => false);
            return loaded.Merge(unloaded).DistinctUntilChanged();
        }
    }

    /// <summary>
    /// Found by ReactiveUI by name when it initialises; runs on the thread that starts it, which
    /// is the UI thread.
    /// </summary>
    public class Registrations : IWantsToRegisterStuff
    {
        public void Register(Action<Func<object>, Type> registerFunction)
        {
            registerFunction(() => new ActivationForViewFetcher(), typeof(IActivationForViewFetcher));
            RxApp.MainThreadScheduler = new SynchronizationContextScheduler(
                new DispatcherSynchronizationContext(Dispatcher.CurrentDispatcher), false);
        }
    }
}
