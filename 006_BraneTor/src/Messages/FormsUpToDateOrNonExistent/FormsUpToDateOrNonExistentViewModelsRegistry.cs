/*
 * Caches one message view model per open form and switches a single shared view between them.
 * ProcessForm creates and refreshes a view model the first time a form id is seen, and then binds
 * the cached instance to the view. Clean(id) drops one entry and hides the view only if that entry
 * is the one displayed. Clean() drops every entry and always hides the view. The package and web
 * service proxy given to the constructor are passed to each new view model.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Windows;
using BraneTor.Messages.FormsUpToDateOrNonExistent.ViewModels;
using BraneTor.Messages.FormsUpToDateOrNonExistent.Views;
using DrukProject.Entities.Package;
using WzoryDrukowWebService;

namespace BraneTor.Messages.FormsUpToDateOrNonExistent
{
    public class FormsUpToDateOrNonExistentViewModelsRegistry
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public FormsUpToDateOrNonExistentViewModelsRegistry(FormsUpToDateOrNonExistentMessageView view, Package package, DrukiWebServiceConnectionProxy webServiceConnectionProxy)
        {
            _view = view;
            _package = package;
            _webServiceConnectionProxy = webServiceConnectionProxy;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ProcessForm(Guid? openFormId)
        {
            FormIsNotUpToDateOrNonExistentMessageViewModel viewModel;
            // A null id is stored under Guid.Empty, so null and Guid.Empty share one view model.
            // The dictionary key is therefore never null.
            Guid? key = openFormId ?? Guid.Empty;
            // RefreshInformation runs only when the entry is created. Later calls for the same id
            // rebind the cached view model without refreshing it.
            if (!_viewModels.TryGetValue(key, out viewModel))
            {
                viewModel = new FormIsNotUpToDateOrNonExistentMessageViewModel(_package, openFormId, _webServiceConnectionProxy);
                _viewModels.Add(key, viewModel);
                RefreshViewModel(viewModel);
            }

            // Binding always happens, so a cached view model replaces whatever the view showed
            // before. This does not change the view's visibility.
            _view.DataContext = viewModel;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void RefreshViewModel(FormIsNotUpToDateOrNonExistentMessageViewModel viewModel)
        {
            if (viewModel == null)
                return;

            viewModel.RefreshInformation();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Clean(Guid? openFormId)
        {
            FormIsNotUpToDateOrNonExistentMessageViewModel viewModel;
            Guid? key = openFormId ?? Guid.Empty;
            if (_viewModels.TryGetValue(key, out viewModel))
            {
                // Reference comparison. Hiding is skipped when another form's view model is bound
                // to the view.
                if (_view.DataContext == viewModel)
                    _view.SetCurrentValue(FrameworkElement.VisibilityProperty, Visibility.Collapsed);
            }

            // Removing an id that is not present does nothing.
            if (_viewModels.ContainsKey(key))
                _viewModels.Remove(key);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Clean()
        {
            // The view is collapsed even when the dictionary was already empty.
            _viewModels.Clear();
            _view.SetCurrentValue(FrameworkElement.VisibilityProperty, Visibility.Collapsed);
        }

        private readonly Package _package;
        private readonly FormsUpToDateOrNonExistentMessageView _view;
        /// <summary>
        /// Keyed by the normalized form id (see ProcessForm). Entries stay until one of the Clean
        /// overloads removes them.
        /// </summary>
        private readonly Dictionary<Guid?, FormIsNotUpToDateOrNonExistentMessageViewModel> _viewModels = new Dictionary<Guid?, FormIsNotUpToDateOrNonExistentMessageViewModel>();
        private readonly DrukiWebServiceConnectionProxy _webServiceConnectionProxy;
    }
}
