/*
 * Adds editing operations to the base print model. Pages can be inserted, swapped and removed by
 * shifting or exchanging their numbers, controls can be removed by guid, and the model can be
 * saved. Each page edit and each control removal then raises JestZmianaDruku. Saving does four
 * things in order: it copies each page's pending temporary image into the pages folder, deletes
 * files there that no page references, takes a baseline copy of the control parameters, and writes
 * the configuration XML. DrukToDrukNarzedziowy builds an instance from a plain Druk through
 * reflection.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DrukProject.Import.Subjects;
using DrukProject.Kontrolki;
using System.Reflection;
using DrukProject.Entities.Parametry;
using FileLockerProject;
using System.IO;
using WzoryDrukowUstawienia;

namespace DrukProject
{
    public class DrukNarzedziowy : Druk
    {
        /// <summary>
        /// Raised after a page is inserted, swapped or removed, and after controls are removed by
        /// guid.
        /// </summary>
        public event ChangedEventHandler JestZmianaDruku;

        public DrukNarzedziowy()
            : base()
        {
        }

        /// <summary>
        /// Inserts a page at position index and shifts later pages up. With pages 1,2,3 and index
        /// 2, the old pages 2 and 3 become 3 and 4, and the new page takes 2. On an empty print
        /// only index 1 is accepted.
        /// </summary>
        public Strona StronaDodaj(int index)
        {
            Strona nowa;

            if (index < 1)
            {
                throw new ArgumentOutOfRangeException(
                    nameof(index),
                    "Numer strony musi być co najmniej 1.");
            }

            int maxIndex = 0;

            if (this.Strony != null && this.Strony.Any())
            {
                maxIndex = this.Strony.Max(x => x.Numer);
            }

            // The limit of maxIndex + 1 allows appending right after the last page but never
            // leaves a gap in numbering.
            if (index > maxIndex + 1)
            {
                throw new ArgumentOutOfRangeException(
                    nameof(index),
                    string.Format("Numer strony nie może być większy niż {0}.", maxIndex + 1));
            }

            nowa = new Strona()
            {
                Numer = index
            };

            if (this.Strony != null && this.Strony.Any())
            {
                // The shift runs before the new page is added, so only existing pages are
                // renumbered.
                this.Strony.Where(x => x.Numer >= index).ToList().ForEach(x => x.Numer = x.Numer + 1);
            }

            this.Strony.Add(nowa);
            this.JestZmianaDruku?.Invoke(this, EventArgs.Empty);

            return nowa;
        }

        /// <summary>
        /// Swaps the numbers of two pages instead of shifting the pages between them. With pages
        /// 1..3, moving 1 to 3 makes page 1 become 3 and page 3 become 1, while page 2 stays. Only
        /// newIndex is range-checked.
        /// </summary>
        public void StronaPrzesun(int oldIndex, int newIndex)
        {
            if (oldIndex == newIndex)
            {
                return;
            }

            int maxIndex = 0;

            if (this.Strony != null && this.Strony.Any())
            {
                maxIndex = this.Strony.Max(x => x.Numer);
            }

            if (newIndex < 1 || newIndex > maxIndex)
            {
                throw new ArgumentOutOfRangeException(
                    nameof(newIndex),
                    "Wskazana strona nie istnieje.");
            }

            var source = this.StronaPobierz(oldIndex);
            var destination = this.StronaPobierz(newIndex);

            // If either lookup yields null, nothing changes and no event is raised.
            if (source == null || destination == null)
            {
                return;
            }

            // Both pages were fetched before either number changes, so each lookup found the page
            // by its old number.
            source.Numer = newIndex;
            destination.Numer = oldIndex;
            this.JestZmianaDruku?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Usunięcie strony z kolekcji Strony DrukuNarzedziowego.
        /// </summary>
        /// <param name="numerStrony">Numer usuwanej strony</param>
        /// <param name="drukPlikiSciezka">Katalog plików druku</param>
        /// <returns>True jeżli operacja się powiodła</returns>
        public bool StronaUsun(int numerStrony, string drukPlikiSciezka)
        {
            bool usunieto = false;
            Strona usuwana;

            // When the page is absent, the method returns false and raises no event.
            if (this.StronaJest(numerStrony))
            {
                usuwana = this.StronaPobierz(numerStrony);

                //Zwolnienie pliku obrazu strony
                if (usuwana.Obrazek != null)
                {
                    // The image path is the pages folder under drukPlikiSciezka plus the stored
                    // file name. It goes to FileLocker before the page is dropped.
                    string plikObrazu = Path.Combine(Path.Combine(drukPlikiSciezka, Ustawienia.KatalogStrony), usuwana.Obrazek);
                    FileLocker.Instancja.UnlockFileStream(plikObrazu);
                }

                // After removal, higher pages shift down. Removing page 2 of 1..4 turns pages 3
                // and 4 into 2 and 3.
                usunieto = this.Strony.RemoveAll(x => x.Numer == numerStrony) > 0; //usunięto stronę

                //Uaktualnienie numerów stron
                this.Strony.Where(x => x.Numer >= numerStrony).ToList().ForEach(x => x.Numer = x.Numer - 1);

                this.JestZmianaDruku?.Invoke(this, EventArgs.Empty);
            }

            return usunieto;
        }

        /// <summary>
        /// A null drukPlikiSciezka returns a success status without writing anything.
        /// pagesToDeletePaths receives the full path of each unreferenced file deleted from the
        /// pages folder. The final status comes from the XML write.
        /// </summary>
        public StatusOperacji.Status ZapiszPlikKonfiguracyjnyOrazStrony(string drukPlikiSciezka, out List<string> pagesToDeletePaths)
        {
            pagesToDeletePaths = new List<string>();

            StatusOperacji.Status status = new StatusOperacji.Status(true);

            if (drukPlikiSciezka == null)
            {
                return status;
            }

            //Ścieżka do katalogu ze stronami
            string stronyCatalog = Path.Combine(drukPlikiSciezka, Ustawienia.KatalogStrony);

            //Zapisanie plików obrazów strony
            if (this.LiczbaStron > 0)
            {
                foreach (var strona in this.Strony)
                {
                    //pobranie pliku obrazu jak jest
                    if (string.IsNullOrEmpty(strona.ObrazekTmp) == false)
                    {
                        string rozszerzenie = Path.GetExtension(strona.ObrazekTmp);
                        // A fresh GUID name keeps the extension and makes each copy unique.
                        // Clearing ObrazekTmp afterwards stops the next save from copying the same
                        // file again.
                        string plikObrazu = $"{Guid.NewGuid().ToString()}{rozszerzenie}";
                        string destinationObraz = Path.Combine(stronyCatalog, plikObrazu);

                        if (Directory.Exists(stronyCatalog) == false)
                        {
                            Directory.CreateDirectory(stronyCatalog);
                        }

                        //kopiowanie pliku gdy jest
                        File.Copy(strona.ObrazekTmp, destinationObraz, true);
                        strona.Obrazek = plikObrazu;
                        strona.ObrazekTmp = string.Empty;
                    }
                }
            }

            //Usunięcie ze Strony wszystkich plików nie używanych
            if (Directory.Exists(stronyCatalog))
            {
                // This cleanup runs after the copies, so newly assigned names count as used. A
                // page's previous image that was replaced by a new temporary image is no longer
                // referenced, so it is deleted here.
                string[] fileEntries = Directory.GetFiles(stronyCatalog);

                foreach (string fileName in fileEntries.ToList().Select(x => Path.GetFileName(x)).ToList())
                {
                    if (this.DrukJestStronaDlaObrazka(fileName) == false)
                    {
                        string filePath = Path.Combine(stronyCatalog, fileName);
                        File.Delete(filePath);
                        pagesToDeletePaths.Add(filePath);
                    }
                }
            }

            foreach (var strona in this.Strony)
            {
                foreach (var kontrolka in strona.Kontrolki)
                {
                    // Each control's current parameters are cloned into
                    // ParametryKontrolkiWzorcowe. The saved state thereby becomes the new
                    // baseline.
                    kontrolka.ParametryKontrolkiWzorcowe =
                        (ParametryKontrolki)kontrolka.ParametryKontrolki.CloneProperties(true);
                }
            }

            //Zapisanie pliku konfiguracyjnego
            status = Druk.ToXML(this, Path.Combine(drukPlikiSciezka, Ustawienia.PlikKonfiguracyjny));

            return status;
        }

        /// <summary>
        /// Matching uses invariant culture and ignores case. Pages with a null or empty Obrazek are
        /// skipped, and the method returns false when there are no pages.
        /// </summary>
        public bool DrukJestStronaDlaObrazka(string obrazek)
        {
            bool jest = false;
            if (this.LiczbaStron > 0)
            {
                foreach (var strona in this.Strony)
                {
                    if (string.IsNullOrEmpty(strona.Obrazek))
                    {
                        continue;
                    }
                    if (strona.Obrazek.Equals(obrazek, System.StringComparison.InvariantCultureIgnoreCase))
                    {
                        jest = true;
                        break;
                    }
                }
            }
            return jest;
        }

        public void KontrolkaUsunByGuid(string guid)
        {
            foreach (var strona in Strony)
            {
                // Removes matching controls from every page. The event is raised afterwards even
                // if nothing matched.
                strona.Kontrolki.RemoveAll(x => x.Guid == guid);
            }

            this.JestZmianaDruku?.Invoke(this, EventArgs.Empty);
        }

        public static DrukNarzedziowy DrukToDrukNarzedziowy(Druk druk)
        {
            if (druk != null)
            {
                // Takes the public fields and properties of Druk, not of the runtime type of the
                // argument.
                FieldInfo[] drukFi = typeof(Druk).GetFields();
                PropertyInfo[] drukPi = typeof(Druk).GetProperties();

                DrukNarzedziowy drukNarzedziowy = new DrukNarzedziowy();

                // These caches start empty. They are replaced only if the source holds non-null
                // values for the same public members.
                drukNarzedziowy.KontrolkiCacheByGuid = new Dictionary<string, Kontrolka>();
                drukNarzedziowy.KontrolkiCacheById = new Dictionary<string, Kontrolka>();

                foreach (var fi in drukFi)
                {
                    // Null source values are skipped, so the new instance keeps its own values for
                    // those members.
                    if (fi.GetValue(druk) != null)
                    {
                        fi.SetValue(drukNarzedziowy, fi.GetValue(druk));
                    }
                }

                foreach (var pi in drukPi)
                {
                    if (pi.GetValue(druk, null) != null)
                    {
                        // Properties without a public setter are skipped, because SetValue would
                        // fail on them.
                        if (pi.GetSetMethod() != null)
                        {
                            pi.SetValue(drukNarzedziowy, pi.GetValue(druk, null), null);
                        }
                    }
                }

                return drukNarzedziowy;
            }

            return null;
        }

        public bool GrupaDaneKontrahentaUsun(GrupaDaneKontrahenta grupa)
        {
            bool usunieto;

            if (grupa != null)
            {
                // Returns false when the group is not in the list.
                usunieto = this.GrupyDaneKontrahenta.Remove(grupa);
            }
            else
            {
                usunieto = false;
            }

            return usunieto;
        }

        public IEnumerable<Kontrolka> KontrolkiPosiadajaceBledy()
        {
            // The query is lazy and evaluated on each enumeration. A control appears once for each
            // page that contains it and has at least one entry in Bledy.
            return this.Strony
                .SelectMany(strona => strona.Kontrolki, (strona, kontrolka) => new { strona, kontrolka })
                .Where(e => e.kontrolka.Bledy.Any())
                .Select(e => e.kontrolka);
        }

        private void ZglosZmianeDruku()
        {
            this.JestZmianaDruku?.Invoke(this, EventArgs.Empty);
        }
    }
}
