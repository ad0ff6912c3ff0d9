/*
 * Fetches license data and saves or clears remembered login and licensed-user details, reporting
 * every outcome as a StatusOperacji.Status rather than letting exceptions escape to the caller.
 * License lookup goes from the stored activation info for an application to the server's license
 * list for an account, then to the choice of a single license to extend. The two configure methods
 * change fields on the settings object they are given and then persist through the shared
 * KonfiguracjaUzytkownika instance.
 */
using ExceptionExtensionProject;
using Nordazo.AktywacjaAplikacji.AktywacjaWebService;
using KonfiguracjaUzytkownikaProjekt;
using StatusOperacji;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections.ObjectModel;

namespace Nordazo.AktywacjaAplikacji
{
    /// <summary>
    /// Holds only static members; being abstract keeps it from being instantiated directly.
    /// </summary>
    public abstract class AktywacjaMechanizmy
    {
        //Methods:
        
        /// <summary>
        /// Retrieves license information for automatic extension (RegisterApp usage)
        /// </summary>
        /// <param name="accountId">Current account Id</param>
        /// <param name="applicationId">Specific application Id</param>
        /// <returns>Status of call</returns>
        public static StatusOperacji.Status GetLicenseForAutoExtension(int accountId, int applicationId, out AktywacjaWebService.License licenseToActivate) 
        {
            var status = new StatusOperacji.Status(true);
            // Set up front so that every path that picks no license, including the exception path,
            // leaves the caller with null.
            licenseToActivate = null;
            try
            {
                AktywacjaWebService.LicensesList licensesForAccountIdAndApplicationId;
                // A failed server status is passed through unchanged, and the list is not
                // examined.
                status = GetAllLicensesUsingActivationData(accountId, applicationId, out licensesForAccountIdAndApplicationId);
                if (status.Success)
                {
                    // A null or empty list still returns success with a null license, so callers
                    // must check the license as well as the status.
                    if (licensesForAccountIdAndApplicationId != null && licensesForAccountIdAndApplicationId.List != null && licensesForAccountIdAndApplicationId.List.Any())
                    {
                        var licenses = new ObservableCollection<AktywacjaWebService.License>(licensesForAccountIdAndApplicationId.List);
                        // This is a deferred query; it runs again on each of the Any and All calls
                        // below.
                        var requieredLicenses = from i in licenses
                                                where i.IsAvaiable
                                                select i;

                        if (requieredLicenses.Any())
                        {
                            // The comparison uses the first entry of the whole list, not the first
                            // available one, and that entry is the one returned.
                            var firstLicense = licenses.First();
                            // For example, if both available licenses have the same start and end
                            // dates as the first entry, that entry is chosen; if one has a
                            // different end date, nothing is chosen.
                            if (requieredLicenses.All(i => i.StartDate == firstLicense.StartDate && i.ExpirationDate == firstLicense.ExpirationDate))
                            {
                                licenseToActivate = firstLicense;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Exceptions from the server call or from reading the activation info end up here
                // as a failed status with the error details.
                status.Success = false;                
                status.Message = NordazoStatus.LicenseDataRetrievingError;
                status.Details = ExceptionExtensionProject.ExceptionExtension.ErrorInfo(ex);
            }
            return status;
        }
        /// <summary>
        /// Retrieves all available licenses from server
        /// </summary>
        /// <param name="accountId">Current account Id</param>
        /// <param name="applicationId">Specific application Id</param>
        /// <returns>Status of call</returns>
        public static StatusOperacji.Status GetAllLicensesUsingActivationData(int accountId, int applicationId, out AktywacjaWebService.LicensesList licensesFromServerResponse)
        {
            AktywacjaAplikacji aktywacjaAplikacji = new AktywacjaAplikacji(applicationId);                        
            // Reads the stored activation info with a false argument; its key and end date are
            // sent, with the account id, to the server request below.
            AktywacjaWebService.AktywacjaAplikacjiInfo aktywacjaAplikacjiInfo = aktywacjaAplikacji.OdczytajAktywacjaInfo(false);
            // Any exception thrown here reaches the caller; GetLicenseForAutoExtension catches it.
            return aktywacjaAplikacji.LicenseListFromServer(1, accountId, aktywacjaAplikacjiInfo.Klucz, aktywacjaAplikacjiInfo.DataDo, out licensesFromServerResponse);                                                
        }        

        public static StatusOperacji.Status LoginSavedDataConfigure(bool rememberData, string login, string password, DaneLogowania savedLoginData)
        {
            var status = new StatusOperacji.Status(true);
            try
            {
                // The flag is written on both branches, before the values that depend on it.
                savedLoginData.ZapamietajDaneLogowania = rememberData;

                if (rememberData)
                {
                    savedLoginData.LoginOdszyfrowane = login;
                    savedLoginData.HasloOdszyfrowane = password;
                }
                else
                {
                    // Clearing the stored values means credentials from an earlier session are not
                    // saved once remembering is turned off.
                    savedLoginData.LoginOdszyfrowane = null;
                    savedLoginData.HasloOdszyfrowane = null;
                }
            
                // The fields are already changed in memory before saving, so if the save throws
                // they stay changed while the status reports failure.
                KonfiguracjaUzytkownika.Instancja.Zapisz();                
            }
            catch (Exception ex)
            {
                status.Details = ExceptionExtension.ErrorInfo(ex);
                status.Message = NordazoStatus.LoginDataSaveError;
                status.Success = false;                
            }
            return status;
        }

        public static StatusOperacji.Status CleanUserLicenseData(DaneUzytkownikaLicencji savedUserLicenseData)
        {
            // Clearing is the same as configuring with remembering off; the name and surname
            // arguments are ignored on that path.
            return Nordazo.AktywacjaAplikacji.AktywacjaMechanizmy.SavedUserLicenseDataConfigure(false, null, null, savedUserLicenseData);
        }

        public static StatusOperacji.Status SavedUserLicenseDataConfigure(bool rememberData, string name, string surname, DaneUzytkownikaLicencji savedUserLicenseData)
        {
            var status = new StatusOperacji.Status(true);
            try
            {
                savedUserLicenseData.ZapamietajDaneUzytkowaniaLicencji = rememberData;
                if (rememberData)
                {
                    savedUserLicenseData.ImieOdszyfrowane = name;
                    savedUserLicenseData.NazwiskoOdszyfrowane = surname;                    
                }
                else
                {
                    savedUserLicenseData.ImieOdszyfrowane = null;
                    savedUserLicenseData.NazwiskoOdszyfrowane = null;                                        
                }
                // Persists the same way as the login settings, with the same behaviour if the save
                // throws.
                KonfiguracjaUzytkownika.Instancja.Zapisz();
            }
            catch (Exception ex)
            {
                status.Details = ExceptionExtension.ErrorInfo(ex);
                status.Message = NordazoStatus.LicensedUserConfigurationError;                
                status.Success = false;
            }
            return status;
        }

    }
}
