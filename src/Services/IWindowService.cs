/*
 * Opens windows for ReactiveUI view models, either modeless, handing back the view model, or
 * modal.
 */
using ReactiveUI;
using System;
using System.Windows;

namespace SyreVik.Services
{
    public interface IWindowService
    {
        TViewModel ShowModelessForm<TViewModel>() where TViewModel : ReactiveObject;
        /// <summary>
        /// The optional action takes the view model, and owner optionally names the WPF parent
        /// window.
        /// </summary>
        void ShowModalForm<TViewModel>(Action<TViewModel> action = null, Window owner = null)
            where TViewModel : ReactiveObject;
        /// <summary>
        /// Modal variant that takes a parent view model type instead of an owner window, with no
        /// constraint on that type.
        /// </summary>
        void ShowModalForm<TViewModel, TParentViewModel>(Action<TViewModel> action = null)
            where TViewModel : ReactiveObject;
    }
}
