/*
 * Finds controls in tab order across all pages of a form and loads a form from its XML
 * configuration file. The four tab-order searches share one filter: on a page whose SuwakAktywny
 * is nonzero, only Printable controls count. Loading opens the file through FileLocker, locks it
 * and copies it into memory. It can convert embedded XAML objects to parameters, then deserializes
 * the copy. Finally it links each control to its page and fills the Id and Guid caches. It also
 * completes ignored-validation entries from those caches and adds the structure tab.
 */
using System;
using System.Linq;
using System.Xml;
using System.Xml.Serialization;
using System.IO;
using System.Xaml;
using System.Windows.Markup;
using System.Windows.Controls;
using ExceptionExtensionProject;
using System.ComponentModel;
using System.Windows;
using System.Xml.Schema;
using WzoryDrukowUstawienia;
using KonwerteryProject;
using System.Xml.Serialization.Configuration;
using FileLockerProject;
using DrukProject.Enums;
using DrukProject.Entities;
using DrukProject.Interfejsy;
using DrukProject.Import.Interfaces;

namespace DrukProject
{
    public partial class Druk : MarshalByRefObject, INotifyPropertyChanged, IMinAppVersionsBackwardCompatible, IMinAppVersions, IImportDruk
    {
        /// <summary>
        /// Takes every eligible control with TabIndex above tabindex, sorts them ascending and
        /// returns the first, or null if none remain. Example: indices 3, 5 and 8 with tabindex 5
        /// give the control at 8. A non-empty pominGrupe also skips controls of that group.
        /// </summary>
        public Kontrolka KontrolkaNextByTabIndex(int tabindex, string pominGrupe)
        {
            IOrderedEnumerable<Kontrolka> tryb2 = null;
            if (string.IsNullOrEmpty(pominGrupe))
            {
                // Each control is paired with its page so the page's SuwakAktywny can be tested
                // together with the control's own Printable flag.
                tryb2 = Strony.SelectMany((Strona x) => x.Kontrolki, (Strona s, Kontrolka k) => new
                {
                    Strona = s,
                    Kontrolka = k
                }).Where(x => (x.Strona.SuwakAktywny == 0 || x.Kontrolka.Printable) && x.Kontrolka.TabIndex > tabindex).Select(x => x.Kontrolka).OrderBy((Kontrolka x) => x.TabIndex);
            }
            else
            {
                // The group test is a plain inequality, so controls whose GroupName differs from
                // pominGrupe, including null ones, stay in the result.
                tryb2 = from x in Strony.SelectMany((Strona x) => x.Kontrolki, (Strona s, Kontrolka k) => new
                        {
                            Strona = s,
                            Kontrolka = k
                        }).Where(x => (x.Strona.SuwakAktywny == 0 || x.Kontrolka.Printable) && x.Kontrolka.TabIndex > tabindex && x.Kontrolka.GroupName != pominGrupe)
                       select x.Kontrolka into x
                       orderby x.TabIndex
                       select x;
            }
            // OrderBy is stable, so among controls sharing a TabIndex the earliest in page and
            // control order wins.
            return tryb2.FirstOrDefault();
        }

        /// <summary>
        /// Same filter and ascending sort as the next-control search, but with no lower bound, so
        /// the lowest TabIndex on any page is returned.
        /// </summary>
        public Kontrolka KontrolkaFirstByTabIndex()
        {
            var kontrolki = from x in Strony.SelectMany((Strona x) => x.Kontrolki, (Strona s, Kontrolka k) => new
                            {
                                Strona = s,
                                Kontrolka = k
                            }).Where(x => x.Strona.SuwakAktywny == 0 || x.Kontrolka.Printable)
                            select x.Kontrolka into x
                            orderby x.TabIndex
                            select x;
            return kontrolki.FirstOrDefault();
        }

        /// <summary>
        /// Limits the search to the page whose Numer equals numerStrony; a number matching no page
        /// yields null.
        /// </summary>
        public Kontrolka KontrolkaFirstByTabIndex(int numerStrony)
        {
            var kontrolki = from x in Strony.SelectMany((Strona x) => x.Kontrolki, (Strona s, Kontrolka k) => new
                            {
                                Strona = s,
                                Kontrolka = k
                            }).Where(x => x.Strona.Numer == numerStrony && (x.Strona.SuwakAktywny == 0 || x.Kontrolka.Printable))
                            select x.Kontrolka into x
                            orderby x.TabIndex
                            select x;
            return kontrolki.FirstOrDefault();
        }

        public Kontrolka KontrolkaLastByTabIndex()
        {
            var kontrolki = from x in Strony.SelectMany((Strona x) => x.Kontrolki, (Strona s, Kontrolka k) => new
                            {
                                Strona = s,
                                Kontrolka = k
                            }).Where(x => x.Strona.SuwakAktywny == 0 || x.Kontrolka.Printable)
                            select x.Kontrolka into x
                            orderby x.TabIndex
                            select x;
            // Taking the last element of the ascending sort gives the highest TabIndex; with ties,
            // the last one in page and control order.
            return kontrolki.LastOrDefault();
        }

        /// <summary>
        /// Mirror of the next-control search: keeps eligible controls below tabIndex, sorts them
        /// ascending and takes the last, which is the nearest lower one. Example: indices 3, 5 and
        /// 8 with tabIndex 8 give the control at 5.
        /// </summary>
        public Kontrolka KontrolkaPrevByTabIndex(int tabIndex, string pominGrupe)
        {
            IOrderedEnumerable<Kontrolka> tryb1 = null;
            if (string.IsNullOrEmpty(pominGrupe))
            {
                tryb1 = from x in Strony.SelectMany((Strona x) => x.Kontrolki, (Strona s, Kontrolka k) => new
                        {
                            Strona = s,
                            Kontrolka = k
                        }).Where(x => (x.Strona.SuwakAktywny == 0 || x.Kontrolka.Printable) && x.Kontrolka.TabIndex < tabIndex)
                        select x.Kontrolka into x
                        orderby x.TabIndex
                        select x;
            }
            else
            {
                tryb1 = from x in Strony.SelectMany((Strona x) => x.Kontrolki, (Strona s, Kontrolka k) => new
                        {
                            Strona = s,
                            Kontrolka = k
                        }).Where(x => (x.Strona.SuwakAktywny == 0 || x.Kontrolka.Printable) && x.Kontrolka.TabIndex < tabIndex && x.Kontrolka.GroupName != pominGrupe)
                        select x.Kontrolka into x
                        orderby x.TabIndex
                        select x;
            }
            return tryb1.LastOrDefault();
        }

        /// <summary>
        /// Returns null when the file does not exist or the copy into memory fails. Otherwise the
        /// XML is read with a serializer built for Druk and the result is cast to T.
        /// </summary>
        public static T ToObjectFromConfigFile<T>(string pathToConfigFile, bool convertControlsParams = true, bool displayInfoAboutConverting = true)
        where T : Druk
        {
            T result = null;

            if (File.Exists(pathToConfigFile))
            {
                // Reuses a stream FileLocker already holds for this path; only when it has none is
                // the file opened read-only with shared read access.
                FileStream fs = FileLocker.Instancja.GetFileStream(pathToConfigFile);
                FileStream temp = null;
                if (fs != null)
                    temp = fs;
                else
                    temp = File.Open(pathToConfigFile, FileMode.Open, FileAccess.Read, FileShare.Read);

                // The stream is locked before copying, so the in-memory copy is taken under that
                // lock.
                FileLocker.Instancja.LockFileStream(temp);
                using (var output = new MemoryStream())
                {
                    // Everything after this works on the memory copy; the file stream is used only
                    // for this copy.
                    var copyResult = FileLocker.Instancja.CopyStream(temp, (Stream)output);
                    if (copyResult.Success)
                    {
                        XmlSerializer serializer = new XmlSerializer(typeof(Druk));
                        // When requested and the XML contains an embedded XAML object, the memory
                        // copy is rewritten with parameters before any reader is created over it.
                        if (convertControlsParams)
                            if (CheckIfDrukHaveObiektXaml(output))
                                ObiektXamlReplaceWithParametry(output, displayInfoAboutConverting);
                        XmlTextReader reader = new XmlTextReader(output);
                        // Whitespace nodes are kept, so text values are deserialized with their
                        // whitespace intact.
                        reader.WhitespaceHandling = WhitespaceHandling.All;
                        // With no resolver, external resources referenced by the XML are not
                        // fetched while reading.
                        reader.XmlResolver = null;
                        using (XmlTextReader textReader = reader)
                        {
                            result = (T)serializer.Deserialize(textReader);
                            if (result != null)
                                result.FormFilesDirectory = Path.GetDirectoryName(pathToConfigFile);
                            if (result?.Strony != null && result.Strony.Any())
                            {
                                foreach (var strona in result.Strony)
                                {
                                    if (strona.Kontrolki != null && strona.Kontrolki.Any())
                                    {
                                        foreach (var kontrolka in strona.Kontrolki)
                                        {
                                            // Each control takes its page number from the owning
                                            // page and the summing-display flag from the form.
                                            kontrolka.NumerStrony = strona.Numer;
                                            kontrolka.PokazSumatorWDruku = result.PokazSumatorWDruku;
                                            // Both caches are filled here, before the
                                            // ignored-field pass below, which looks controls up by
                                            // Id.
                                            result.KontrolkiCacheById.Add(kontrolka.Id, kontrolka);
                                            result.KontrolkiCacheByGuid.Add(kontrolka.Guid, kontrolka);
                                        }
                                    }
                                }
                            }
                            if (result?.DrukWalidacja != null && result?.DrukWalidacja?.IgnorowanePola != null &&
                                result.DrukWalidacja.IgnorowanePola.Any())
                            {
                                foreach (var pole in result.DrukWalidacja.IgnorowanePola)
                                {
                                    // Only entries missing a control name or having page number 0
                                    // are completed. Entries whose IdKontrolka matches no cached
                                    // control are left as they were.
                                    if (string.IsNullOrWhiteSpace(pole.NazwaKontrolki) || pole.NumerStrony == 0)
                                    {
                                        var znalezionaKontrolka = result.KontrolkaById(pole.IdKontrolka);
                                        if (znalezionaKontrolka != null)
                                        {
                                            pole.NazwaKontrolki = znalezionaKontrolka.NazwaOpisowa;
                                            pole.NumerStrony = znalezionaKontrolka.NumerStrony;
                                            // The entry's tab order is copied from the control's
                                            // TabIndex.
                                            pole.KolejnoscPrzechodzenia = znalezionaKontrolka.TabIndex;
                                        }
                                    }
                                }
                            }
                            // Runs last, once pages, controls and caches are fully set up.
                            result?.DodajZakladkeStrukturaSubTypZal();
                        }
                    }
                }
            }

            return result;
        }

        public static T ToObjectFromFolder<T>(string sciezka, bool convertControlsParams = true, bool displayInfoAboutConverting = true)
        where T : Druk
        {
            T result = null;
            // The folder is joined with the configuration file name from Ustawienia, so a missing
            // file yields null just as in the direct load.
            result = ToObjectFromConfigFile<T>(Path.Combine(sciezka, Ustawienia.PlikKonfiguracyjny), convertControlsParams, displayInfoAboutConverting);
            return result;
        }
    }
}
