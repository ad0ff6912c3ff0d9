/*
 * Wraps two activation web service calls so that callers get a Status back instead of an
 * exception. GenerateKeyFromWebService asks the service to send an activation code for an e-mail
 * and decrypts the returned code into the out key. SendUsersNames passes a list of user names
 * together with an e-mail to the reminder operation. Both methods take a client from the shared
 * proxy instance and dispose it when the call ends. Both turn a failure reported by the service,
 * or any thrown exception, into Success false with a user-facing Message and a Details string.
 */
using System.Collections.Generic;
using System.ServiceModel;
using StatusOperacji;
using Nordazo.AktywacjaAplikacji.AktywacjaWebService;
using Nordazo.AktywacjaAplikacji;
using Nordazo.AktywacjaAplikacji.Texts;
using System;
using ExceptionExtensionProject;
using System.Net;

namespace BraneTor.ApplicationLogin.Helpers
{
    public abstract class DataHelper
    {
        public static Status GenerateKeyFromWebService(string email, out string key)
        {
            // The key is set to empty before anything else, so every failure path leaves the
            // caller with an empty string rather than an unassigned value.
            key = string.Empty;
            Status status = new Status(true);

            try
            {
                using (AppRegPortTypeClient client = AktywacjaAplikacjiWebServiceConnectionProxy.Instance.GetClient())
                {
                    KomunikatStatus wyslijKodAktywacyjnyKomunikat = client.WyslijKodAktywacyjny(email);
                    // A failure reported by the service is not an exception: the key stays empty,
                    // and the service's own message goes into Details.
                    if (wyslijKodAktywacyjnyKomunikat.Status == false)
                    {
                        status.Success = false;
                        status.Message = "Zgrałem błąd w danych, spróbuj ponownie.";
                        status.Details = wyslijKodAktywacyjnyKomunikat.Message;
                    }
                    else
                    {
                        key = DecryptToString(wyslijKodAktywacyjnyKomunikat.Code);
                    }
                }
            }
            catch (Exception ex)
            {
                status.Success = false;
                // GetBaseException unwraps to the innermost exception, so a WebException nested
                // inside another exception still reaches the connection-error case below.
                Exception exceptionTreat = ex.GetBaseException();
                switch (exceptionTreat)
                {
                    case (WebException webException):
                        {
                            status.Message = Errors.BladBrakPolaczenia;
                            status.Details = webException.ErrorInfo();
                        }
                        break;
                    default:
                        {
                            status.Message = "Generowanie klucza nie powiodło się, skontaktuj się z infolinią.";
                            // Details here come from the outer exception ex, not from the
                            // unwrapped one used to choose the case.
                            status.Details = ex.ErrorInfo();
                        }
                        break;
                }
            }
            return status;
        }

        public static Status SendUsersNames(System.Collections.Generic.List<string> userNames, string email)
        {
            Status status = new Status(true);

            try
            {
                using (var client = AktywacjaAplikacjiWebServiceConnectionProxy.Instance.GetClient())
                {
                    KomunikatStatus komunikatStatus = client.PrzypomnijNazweUzytkownika(email, userNames.ToArray());
                    // Unlike the key request, this call checks for a null reply; in that case
                    // Details becomes null through the null-conditional access.
                    if (komunikatStatus == null || komunikatStatus.Status == false)
                    {
                        status.Success = false;
                        status.Message = "Zgrałem jakiś błąd w wywoływaniu metody, spróbuj ponownie lub skontaktuj się z infolinią.";
                        status.Details = komunikatStatus?.Message;
                    }
                }
            }
            catch (Exception ex)
            {
                status.Success = false;
                Exception exceptionTreat = ex.GetBaseException();
                switch (exceptionTreat)
                {
                    case (WebException wex):
                        {
                            status.Message = Errors.BladBrakPolaczenia;
                            status.Details = wex.ErrorInfo();
                        }
                        break;
                    default:
                        {
                            status.Message = "Zgubiłem się, skontaktuj się z infolinią.";
                            status.Details = ex.ErrorInfo();
                        }
                        break;
                }
            }
            return status;
        }

        /// <summary>
        /// Builds a RijndaelManaged instance through CreateAlgorithm and passes it, together with
        /// the encrypted text, to Deszyfruj, whose string result becomes the key.
        /// </summary>
        private static string DecryptToString(string encryptedData)
        {
            System.Security.Cryptography.RijndaelManaged algorithm = Nordazo.Szyfrowanie.Szyfrowanie.CreateAlgorithm(256, 256, "r0dziny=", "m3ami");
            return Nordazo.Szyfrowanie.Szyfrowanie.Deszyfruj(encryptedData, algorithm);
        }
    }
}
