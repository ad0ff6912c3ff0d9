/*
 * Saves the contractor edited in this window through NHibernate and handles optimistic-locking
 * conflicts. Zapisz first confirms that an already stored contractor still exists, then strips
 * separators from the bank account number, validates the entity and saves it in one transaction. A
 * StaleObjectStateException leads to a question; if the user agrees, UpdateVersion copies the
 * stored version onto the entity and saves again. If that also clashes, the user may reload the
 * contacts and relations instead, and the window is refreshed.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using BazaKontrahentowProject;
using BazaKontrahentowProject.Entities;
using StatusOperacji;
using NHibernate;
using WPFMessages;
using WPFMessages.Enums;
using Trans = BazaKontrahentowProject.Teksty.Bledy.Kontrahent;
using BKTeksty = BazaKontrahentowProject.Teksty.Bledy.Wspolne;
using TPytania = BazaKontrahentowProject.Teksty.Pytania.Kontrahent;

using ExceptionExtensionProject;

using Kontr = BazaKontrahentowProject.Entities.Kontrahent;

namespace BraneTor.Okna.Kontrahenci
{
    /// <summary>
    /// Interaction logic for OknoKontrahent.xaml
    /// </summary>
    public partial class OknoKontrahent : Window, INotifyPropertyChanged
    {
        private bool Zapisz()
        {
            var result = true;
            try
            {
                var status = new Status(true);
                // Only a contractor with a positive id has a stored row to check; a new one (id 0)
                // keeps the initial success status and goes straight on.
                if (_idKontrahenta > 0)
                {
                    status = Kontr.CheckIfEntityExist(_idKontrahenta);
                }
                if (!status.Success)
                {
                    Error.Show(Trans.ZapisDanychKontrahentNieIstnieje, status.Message, this);
                    return false;
                }

                if (Kontrahent != null && Kontrahent.BankAccountNumber != null)
                {
                    // The lookbehind rules out matches at positions that follow the start of the
                    // string, an optional two-letter prefix and up to two digits; elsewhere one
                    // character from the range space to period is removed.
                    var regex = new Regex(@"(?<!((^[a-zA-Z]{2})|^)[0-9]{0,2})[ -.]?");
                    Kontrahent.BankAccountNumber = regex.Replace(Kontrahent.BankAccountNumber, string.Empty);
                }

                // Every validation message is collected, so the user sees all problems in one
                // dialog rather than only the first.
                var validationResults = SessionHelper.Validate(Kontrahent).Select(x => x.Message).ToList();
                if (validationResults.Any())
                {
                    Error.Show(BKTeksty.ValidationErrorMessage(GetType().Name, validationResults), this);
                    return false;
                }

                try
                {
                    PrzepiszWartosciSlownikow();

                    using (var session = NHibernateSessionManager.Instance.GetSession())
                    {
                        using (var transaction = session.BeginTransaction())
                        {
                            session.SaveOrUpdate(Kontrahent);
                            transaction.Commit();
                            // This is reached only after Commit returns, so the controls are
                            // switched only for a save that went through.
                            ZmienWartoscKontrolek(false);
                        }
                    }
                }
                catch (StaleObjectStateException)
                {
                    // A stale-object error means the stored version differs from the one loaded;
                    // declining the question returns false without any message.
                    var ponStatus = PytanieOKonfliktWersji();
                    if (!ponStatus.Success)
                    {
                        result = false;
                    }
                    else
                    {
                        bool isConflicted;
                        ponStatus = UpdateVersion(out isConflicted);
                        if (!ponStatus.Success)
                        {
                            Error.Show(Trans.ZapisDanych, ponStatus.Message, this);
                            result = false;
                        }
                        else if (isConflicted)
                        {
                            // isConflicted means the data was reloaded instead of saved, so the
                            // caller is told the save did not happen even though no error
                            // occurred.
                            result = false;
                        }
                    }
                }
            }
            catch (Exception exc)
            {
                // Any other failure, including one from GetActualVersion, which runs outside
                // UpdateVersion's try, ends here; the relation check only chooses which message is
                // shown.
                if (DoesExistsCorrespondingEntities(Kontrahent).Success)
                {
                    Error.Show(Trans.ZapisDanych, exc.ErrorInfo(), this);
                }
                else
                    Error.Show(Trans.ZapisDanycKontrahentWRelacjiNieIstnieje, exc.ErrorInfo(), this);
                return false;
            }
            return result;
        }

        /// <summary>
        /// Fails on the first relation in either collection whose first or second contractor id no
        /// longer exists; a null entity, null collections and null items all pass.
        /// </summary>
        private Status DoesExistsCorrespondingEntities(Kontr e)
        {
            var status = new Status(true);
            if (e == null)
                return status;
            if (e.KontrahentRelacjaKontrahent1 != null && e.KontrahentRelacjaKontrahent1.Any())
                foreach (var r in e.KontrahentRelacjaKontrahent1)
                {
                    if (r == null)
                        continue;
                    if (!Kontr.CheckIfEntityExist(r.IdKontrahent1).Success || !Kontr.CheckIfEntityExist(r.IdKontrahent2).Success)
                    {
                        status.Success = false;
                        return status;
                    }
                }
            if (e.KontrahentRelacjaKontrahent2 != null)
                foreach (var r in e.KontrahentRelacjaKontrahent2)
                {
                    if (r == null)
                        continue;
                    if (!Kontr.CheckIfEntityExist(r.IdKontrahent1).Success || !Kontr.CheckIfEntityExist(r.IdKontrahent2).Success)
                    {
                        status.Success = false;
                        return status;
                    }
                }
            return status;
        }

        /// <summary>
        /// Forces an overwrite by stamping the entity with the version now stored, so the next save
        /// passes the version check, e.g. loaded 3, stored 4, saved as 4.
        /// </summary>
        private Status UpdateVersion(out bool isConflicted)
        {
            isConflicted = false;
            var result = new Status(true);
            var previousVersion = Kontrahent.Version;
            var actualVersion = GetActualVersion();
            try
            {
                using (var session = NHibernateSessionManager.Instance.GetSession())
                {
                    using (var transaction = session.BeginTransaction())
                    {
                        Kontrahent.Version = actualVersion;
                        session.SaveOrUpdate(Kontrahent);
                        transaction.Commit();
                        ZmienWartoscKontrolek(false);
                    }
                }
            }
            catch (StaleObjectStateException)
            {
                // A second conflict means someone saved again in the meantime; declining returns a
                // failure with the version-update message.
                var pytanieStatus = PytanieOAktualizacjeDanych();
                if (!pytanieStatus.Success)
                {
                    result.Success = false;
                    result.Message = BKTeksty.AktualizacjaWersji;
                }
                else if ((result = ReloadEntity()).Success)
                {
                    isConflicted = true;
                    RefreshWindow(Kontrahent);
                }
            }
            catch (Exception exc)
            {
                result.Success = false;
                result.Message = exc.ErrorInfo();
                // Restores the loaded version so a later attempt does not carry a version that was
                // never saved.
                Kontrahent.Version = previousVersion;
            }
            return result;
        }

        /// <summary>
        /// Replaces only contacts and both relation collections with stored data; the other fields
        /// keep the user's edits.
        /// </summary>
        private Status ReloadEntity()
        {
            var result = new Status(true);
            try
            {
                using (var session = NHibernateSessionManager.Instance.GetSession())
                {
                    using (var transaction = session.BeginTransaction())
                    {
                        var k = Kontr.Dane(_idKontrahenta, session);
                        Kontrahent.Kontakty = k.Kontakty;
                        Kontrahent.KontrahentRelacjaKontrahent1 = k.KontrahentRelacjaKontrahent1;
                        Kontrahent.KontrahentRelacjaKontrahent2 = k.KontrahentRelacjaKontrahent2;

                        // The grids are rebound because the collections are new objects and the
                        // old bindings would still show the previous ones.
                        kontaktyGrid.ItemsSource = Kontrahent.Kontakty;
                        relacjeGrid.ItemsSource = Kontrahent.KolekcjaRelacjiExtended;
                    }
                }
            }
            catch (Exception exc)
            {
                result.Success = false;
                result.Message = exc.ErrorInfo();
            }
            // Runs even when loading failed, so the entity is marked changed and the controls are
            // switched back in either case.
            Kontrahent.IsChanged = true;
            ZmienWartoscKontrolek(true);
            return result;
        }

        /// <summary>
        /// Shows the entity again after its contacts and relations were read anew.
        /// </summary>
        private void RefreshWindow(Kontr kontrahent)
        {
            // Assigning null first makes WPF re-evaluate every binding, which assigning the same
            // object again would not do.
            DataContext = null;
            DataContext = kontrahent;
            OdswiezLiczbeKontaktow();
            OdswiezLiczbeRelacji();
        }

        private int GetActualVersion()
        {
            var version = 0;
            using (var session = NHibernateSessionManager.Instance.GetSession())
            {
                using (var transaction = session.BeginTransaction())
                {
                    // The transaction is never committed; it only wraps the read of the current
                    // version.
                    version = Kontr.Dane(_idKontrahenta, session).Version;
                }
            }
            return version;
        }

        private Status PytanieOKonfliktWersji()
        {
            // The status starts as failure, so any answer other than Yes, including closing the
            // dialog, counts as refusal.
            var result = new Status(false);
            var odpowiedz = Question.Show(TPytania.ZapisDanychNiekatualneDane, this).ResponseEnum;
            if (odpowiedz == ResponseEnum.Yes)
            {
                result.Success = true;
            }
            return result;
        }

        private Status PytanieOAktualizacjeDanych()
        {
            var result = new Status(false);
            var odpowiedz = Question.Show(TPytania.ZapisDanychAktualizacjaDanych, this).ResponseEnum;
            if (odpowiedz == ResponseEnum.Yes)
            {
                result.Success = true;
            }
            return result;
        }
    }
}
