/*
 * Builds the additional-information window for one package form, refusing it without an active
 * commercial license unless the form already has entries. The caller gets either a window with a
 * fresh view model, or null plus a failed status carrying a message. Status starts as successful,
 * so the licensed path needs no further change.
 */
using System.Linq;
using System.Windows;
using AdditionalInformationWindow;
using ElectronicFinancialStatementsManageAdditionalInformation.ViewModels;
using DrukProject.Interfejsy;
using DrukProject.ElectronicFinancialStatements.AdditionalInformation;
using StatusOperacji;
namespace ElectronicFinancialStatementsManageAdditionalInformation.Views {
    public abstract class ManageAdditionalInformationWindowManager {
        public static System.Windows.Window GetWindow(DrukProject.Interfejsy.IGeneralFormsContainer package, DrukProject.Interfejsy.IGeneralFormsContainerElement packageForm, bool licenseIsCommercialActive, bool readOnlyMode, out StatusOperacji.Status status) {
            status = new StatusOperacji.Status(true);
            System.Windows.Window window = null;
            if (!licenseIsCommercialActive) {
                // Null-conditional access makes a missing form or missing additional-information
                // object count the same as an empty entry list.
                System.Collections.ObjectModel.ObservableCollection<DrukProject.ElectronicFinancialStatements.AdditionalInformation.AdditionalInformationEntry> entries = packageForm?.FinancialStatementAdditionalInformation?.Entries;
                // With one existing entry the check passes and the window is built; with zero
                // entries or null, null is returned.
                if (entries == null || !System.Linq.Enumerable.Any(entries)) {
                    status.Success = false;
                    status.Message = DrukProject.Teksty.General.FunkcjonalnoscDostepnaKomercyjnie;
                    return window;
                }
            }
            window = new AdditionalInformationWindow.ManageAdditionalInformationWindow(new ElectronicFinancialStatementsManageAdditionalInformation.ViewModels.ManageAdditionalInformationViewModel(package, packageForm, licenseIsCommercialActive, readOnlyMode));
            return window;
        }
    }
}
