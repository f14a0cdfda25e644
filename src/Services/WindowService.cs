/*
 * Opens windows by view model type: CreateWindow resolves a new view model from the Locator, finds
 * its view through ReactiveUI's view locator and joins the two. Modeless windows are kept in a
 * list until they close. The parent-typed modal overload searches that list for a window whose
 * view model has the parent type and uses it as the dialog's owner.
 */
using ReactiveUI;
using Splat;
using SyreVik.Pages;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace SyreVik.Services
{
    /// <summary>
    /// Gets the view model from the Locator and its view from ReactiveUI's view locator, and
    /// keeps each modeless window while it is open so that it can own dialogs.
    /// </summary>
    public class WindowService : IWindowService
    {
        private readonly List<IViewFor> openViews = new();

        public TViewModel ShowModelessForm<TViewModel>() where TViewModel : ReactiveObject
        {
            (TViewModel viewModel, IWindow window) = CreateWindow<TViewModel>();
            IViewFor view = (IViewFor)window;
            // Removed again on Closed, so the list holds only windows that are still open.
            openViews.Add(view);
            window.Closed += (sender, e) => openViews.Remove(view);
            window.Show();
            return viewModel;
        }

        public void ShowModalForm<TViewModel>(Action<TViewModel>? action = null, Window? owner = null)
            where TViewModel : ReactiveObject
        {
            (TViewModel viewModel, IWindow window) = CreateWindow<TViewModel>();
            // Runs before the dialog opens, so it can prepare the view model that the window will
            // show.
            action?.Invoke(viewModel);
            window.Owner = owner!;
            window.ShowDialog();
        }

        public void ShowModalForm<TViewModel, TParentViewModel>(Action<TViewModel>? action = null)
            where TViewModel : ReactiveObject
        {
            // If no open window has a TParentViewModel, or the match is not a Window, the owner is
            // null and the dialog opens without one.
            ShowModalForm(action, openViews.FirstOrDefault(v => v.ViewModel is TParentViewModel) as Window);
        }

        private static (TViewModel, IWindow) CreateWindow<TViewModel>() where TViewModel : ReactiveObject
        {
            TViewModel viewModel = Locator.Current.GetService<TViewModel>()!;
            IViewFor view = ViewLocator.Current.ResolveView(viewModel)!;
            view.ViewModel = viewModel;
            // The cast to IWindow means each view resolved here must implement IWindow, as
            // InfoView does.
            return (viewModel, (IWindow)view);
        }
    }
}
