/*
 * Copies one text value onto the Text of print-form controls, picked either one by one through
 * KontrolkaById or as whole groups through KontrolkiByGroupName. A null or empty identifier list
 * does nothing. Identifiers that match no control, or a null or empty group, are skipped without
 * error, so callers can list controls that the current form lacks.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using BazaKontrahentowProject.Entities;
using BazaKontrahentowProject.Enums;
using ClassExtensionProject;
using DrukProject.Import.Interfaces;
using DrukProject.Import.Subjects;
using DrukProject.Kontrolki;
using ExceptionExtensionProject;
using WPFMessages;

namespace DrukProject
{
    public partial class Druk : MarshalByRefObject, INotifyPropertyChanged, Interfejsy.IMinAppVersionsBackwardCompatible, Interfejsy.IMinAppVersions, IImportDruk
    {
        #region Kontrolki interfejs

        #region KontrolkiUstawText

        /// <summary>
        /// Each identifier is looked up on its own. A repeated identifier just sets the same
        /// control again with the same text.
        /// </summary>
        public void KontrolkiUstawTextCore(string text, IEnumerable<string> identyfikatory)
        {
            if ((identyfikatory != null) && identyfikatory.Any())
            {
                foreach (var identyfikator in identyfikatory)
                {
                    var kontrolka = KontrolkaById(identyfikator);

                    if (kontrolka != null)
                        kontrolka.Text = text;
                }
            }
        }

        /// <summary>
        /// Every control in each named group gets the same text. A control in two listed groups is
        /// set twice.
        /// </summary>
        public void GrupyKontrolekUstawText(string text, IEnumerable<string> identyfikatory)
        {
            if ((identyfikatory != null) && identyfikatory.Any())
            {
                foreach (var identyfikator in identyfikatory)
                {
                    var kontrolki = KontrolkiByGroupName(identyfikator);

                    if ((kontrolki != null) && kontrolki.Any())
                    {
                        foreach (var kontrolka in kontrolki)
                        {
                            kontrolka.Text = text;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// A string[] argument binds to this overload rather than the IEnumerable one, because it
        /// matches without conversion. The body is the same.
        /// </summary>
        public void GrupyKontrolekUstawText(string text, params string[] identyfikatory)
        {
            if ((identyfikatory != null) && identyfikatory.Any())
            {
                foreach (var identyfikator in identyfikatory)
                {
                    var kontrolki = KontrolkiByGroupName(identyfikator);

                    if ((kontrolki != null) && kontrolki.Any())
                    {
                        foreach (var kontrolka in kontrolki)
                        {
                            kontrolka.Text = text;
                        }
                    }
                }
            }
        }
        #endregion
        #endregion
    }
}
