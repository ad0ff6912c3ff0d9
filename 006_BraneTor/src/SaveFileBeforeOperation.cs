using System;
using System.IO;
using ExceptionExtensionProject;
using KonfiguracjaUzytkownikaProjekt;
using KonfiguracjaUzytkownikaProjekt.Enums;
using StatusOperacji;
using WzoryDrukowUstawienia;

namespace BraneTor
{
    /// <summary>
    /// The copy of the contractor database made before an operation that rewrites it (the dictionary conversion): a
    /// database backup (.kopia_bazy, the format the contractor menu reads back) in the user-settings folder. A server
    /// database is first copied into a file database.
    /// </summary>
    public sealed class SaveFileBeforeOperation
    {
        public static SaveFileBeforeOperation Instance { get; } = new SaveFileBeforeOperation();

        private SaveFileBeforeOperation()
        {
        }

        public Status DatabaseBackup()
        {
            string katalogTymczasowy = Path.Combine(Ustawienia.SciezkaTymczasowa, Guid.NewGuid().ToString());
            try
            {
                KonfiguracjaBazyDanych konfiguracja = KonfiguracjaUzytkownika.Instancja.KonfiguracjaBazyDanych;
                string plikBazy = Ustawienia.PlikBazaKontrahenciPelnaSciezka;
                if (konfiguracja.DatabaseType == DatabaseTypes.REMOTE_SERVER_DB)
                {
                    Directory.CreateDirectory(katalogTymczasowy);
                    plikBazy = Path.Combine(katalogTymczasowy, Ustawienia.PlikBazaKontrahenciNazwa);
                    Status kopia = BazaKontrahentowProject.DatabaseHelper.CreateDatabaseCopyFromServer(konfiguracja, true, plikBazy);
                    if (!kopia.Success)
                        return kopia;
                }

                string plikKopii = Path.Combine(Ustawienia.KatalogUstawieniaUzytkownika, UstawieniaProgram.KopiaBazyKontrahentowNazwa);
                return new WzoryDrukowPakowanie.Pakowanie(Ustawienia.SciezkaTymczasowa).Spakuj(plikBazy, plikKopii);
            }
            catch (Exception ex)
            {
                return new Status(false, ex.Message) { Details = ex.ErrorInfo() };
            }
            finally
            {
                if (Directory.Exists(katalogTymczasowy))
                    Directory.Delete(katalogTymczasowy, true);
            }
        }
    }
}
