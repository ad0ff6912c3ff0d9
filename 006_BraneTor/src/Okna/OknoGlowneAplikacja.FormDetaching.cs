/*
 * Detaches a child package form from its parent, refreshes the dependent state and reports the
 * outcome in an already open message window. The async handler calls the forms manager, clears the
 * view-model registry, then recalculates all prints. Finally it either leaves the window open with
 * an error summary or closes it. Two static helpers build predicates for matching forms and
 * parent-child pairs.
 */
using System;
using System.ComponentModel;
using System.Windows;
using ApplicationUpdateChecker.Interfaces;
using DostawcaDrukowProject.Entities;
using DostawcaDrukowProject.FormsManager.Reload;
using DostawcaDrukowProject.Interfaces;
using BraneTor.PackageForms.Events;
using DrukProject.Entities.Package;
using DrukProject.Entities.Package.Helpers;
using Nordazo.AktywacjaAplikacji;
using WPFMessages.Entities;
using WPFMessages.Windows;
using WzoryDrukowMechanizmy.Loggers;

namespace BraneTor.Okna
{
    public partial class OknoGlowneAplikacja : Window,
        IPackageFormReloader, IPackageStoreDeclarationId, IAktualizacjaCheckWindow, IActivationProcessWatcher,
        IPackageFormsProvider, INotifyPropertyChanged
    {
        /// <summary>
        /// Odpina formularz od formularza nadrzędnego, przelicza wszystkie druki
        /// i pokazuje podsumowanie błędów albo zamyka okno komunikatu.
        /// </summary>
        private async void DetachPackageFormFromParent(DetachPackageFormFromParentEventArgs args,
            TextBlockStatusLogger statusLogger, MessageParameters messageParameters, MessageWindow messageWindow)
        {
            // Failures are caught and logged here because an exception escaping an async void
            // method cannot be awaited by the caller.
            try
            {
                await _formsManager.DetachFormFromPackageAsync(args.ParentForm, args.FormToDetach, statusLogger);
                // Cleanup and recalculation run only if the detach finished without throwing.
                _formsUpToDateOrNonExistentViewModelsRegistry.Clean();
                DostawcaDrukow.PrzeliczWszystkieDruki();
                messageParameters.AllowToClose = true;
            }
            catch (Exception ex)
            {
                // The window must become closable on failure too, so the user can dismiss the
                // error.
                messageParameters.AllowToClose = true;
                statusLogger.Log(false, ex.Message);
            }

            // Only if the logger recorded an error does the window stay open with a summary;
            // otherwise it closes.
            if (statusLogger.ThereWasError)
                statusLogger.LogSummaryMessage(false, BraneTor.Teksty.PackageForms.ErrorSummaryAfterDetachingForm);
            else
                messageWindow.Close();
        }

        private static Func<PackageForm, bool> HasIdDrukSerwis(int idDrukSerwis)
        {
            // The returned closure captures idDrukSerwis, so each call yields a predicate for one
            // fixed value.
            return x => x.IdDrukSerwis == idDrukSerwis;
        }

        private static Func<ParentChildPackageFormPair, bool> HasChildForm(PackageForm form)
        {
            // Matches on Id rather than reference, so a different instance of the same form still
            // matches.
            return x => x.ChildForm.Id == form.Id;
        }
    }
}
