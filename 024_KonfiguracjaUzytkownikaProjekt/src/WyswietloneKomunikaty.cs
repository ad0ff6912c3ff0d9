using System;
using System.Collections.Generic;
using System.Linq;
using WpfOknoInformacyjne.Interfaces;

namespace KonfiguracjaUzytkownikaProjekt
{
    /// <summary>
    /// Struktura do przechowywania komunikatów w katalogu użytkownika, czyli w pliku konfiguracyjnym
    /// Klasa przechowuje komunikaty przekazane w bibliotece WpfOknoInformacyjne
    /// </summary>
    public class WyswietloneKomunikaty
    {
        /// <summary>
        /// Lista komunikatów
        /// </summary>
        public List<WyswietlonyKomunikat> Komunikaty { get; set; }

        /// <summary>
        /// Konstruktor domyślny która tworzy listę
        /// </summary>
        public WyswietloneKomunikaty()
        {
            // The list starts empty, so a new object can record displays at once without a null
            // check.
            Komunikaty = new List<WyswietlonyKomunikat>();
        }

        /// <summary>
        /// Dodaje nową datę wyświetlenia do istniejącego komunikatu szukając go na liście we właściwości Komunikaty
        /// Jeżeli jeszcze takiego komunikatu nie ma, tworzony jest nowy
        /// </summary>
        /// <param name="komunikat">Komunikat do zarejestrowania wyświetlenia</param>
        /// <param name="dataWyswietlenia">Data do dodania do listy wyświetlania</param>
        public void WyswietlenieZarejestruj(IKomunikat komunikat, DateTime dataWyswietlenia)
        {
            //Szukanie czy komunikat jest już w liście
            WyswietlonyKomunikat wypr = Pobierz(komunikat.Id);
            //Jeżeli nie to dodanie go
            if (wypr == null)
            {
                // Pobierz matches on Id only, so every display of the same notice Id goes to a
                // single entry.
                wypr = Utworz(komunikat.Id);
            }
            //Jeżeli istnieje
            if (wypr != null)
            {
                // Dates are appended with no limit, so the list and the saved file grow with every
                // display.
                wypr.DatyWyswietlenia.Add(dataWyswietlenia); //Dodanie nowej daty wyświetlenia
            }
        }

        /// <summary>
        /// Ustawia flagę NiePokazujWiecej na żądaną wartość
        /// Jeżeli nie ma takiego komunikatu, tworzy nowy
        /// </summary>
        /// <param name="komunikat">Komunikat do modyfikacji flag</param>
        /// <param name="niePokazujWiecej">Nowa wartość flagi</param>
        public void NiePokazujWiecej(IKomunikat komunikat, bool niePokazujWiecej)
        {
            //Szukanie czy komunikat jest już w liście
            WyswietlonyKomunikat wypr = Pobierz(komunikat.Id);
            //Jeżeli nie to dodanie go
            if (wypr == null)
            {
                // A notice that has never been shown still gets an entry, so its flag can be
                // stored.
                wypr = Utworz(komunikat.Id);
            }
            //Jeżeli istnieje
            if (wypr != null)
            {
                wypr.NiePokazujWiecej = niePokazujWiecej;
            }
        }

        /// <summary>
        /// Tworzy nowy wyświetlony komunikat z podanym id i dodaje go do listy
        /// </summary>
        /// <param name="id">Id komunikatu do utworzenia</param>
        /// <returns>Zwraca nowy obiekt komunikat</returns>
        private WyswietlonyKomunikat Utworz(int id)
        {
            // Komunikaty has a public setter and may be null, for example after it is assigned
            // directly. It is recreated here rather than failing.
            if (Komunikaty == null)
            {
                Komunikaty = new List<WyswietlonyKomunikat>();
            }
            WyswietlonyKomunikat wypr=new WyswietlonyKomunikat(id);
            Komunikaty.Add(wypr);
            return wypr;
        }

        /// <summary>
        /// Wyszukuje wyświetlony komunikat z listy na podstawie jego id
        /// </summary>
        /// <param name="id">Id komunikatu do wyszukania</param>
        /// <returns>Znaleziony komunikat, jeżeli istnieje, w przeciwnym wypadku zwraca null</returns>
        public WyswietlonyKomunikat Pobierz(int id)
        {
            WyswietlonyKomunikat wypr = null;
            if (Komunikaty != null)
            {
                // If the list holds duplicate Ids, only the first entry is found and updated.
                wypr = Komunikaty.FirstOrDefault(x=> x.IdKomunikat == id);
            }

            return wypr;
        }
    }

    /// <summary>
    /// Pojedynczy komunikat, możliwy do serializacji
    /// </summary>
    public class WyswietlonyKomunikat
    {
        /// <summary>
        /// Id komunikatu
        /// </summary>
        public int IdKomunikat { get; set; }

        /// <summary>
        /// Czy nie wyświetlać komunikatu ponownie
        /// </summary>
        public bool NiePokazujWiecej { get; set; }

        /// <summary>
        /// Lista z datami wyświetlenia komunikatu, nie ma ograniczenia liczby wyświetleń
        /// </summary>
        public List<DateTime> DatyWyswietlenia { get; set; }

        /// <summary>
        /// Konstruktor tworzący pustą listę daty wyświetlania
        /// </summary>
        public WyswietlonyKomunikat()
        {
            // The parameterless constructor is kept for XmlSerializer.
            DatyWyswietlenia = new List<DateTime>();
        }

        /// <summary>
        /// Konstruktor tworzący pustą listę daty wyświetlania oraz ustalający ID komunikatu
        /// </summary>
        /// <param name="id">Wartość ID komunikatu</param>
        public WyswietlonyKomunikat(int id)
        {
            DatyWyswietlenia = new List<DateTime>();
            IdKomunikat = id;
        }

        /// <summary>
        /// Zwraca najpóźniejszą datę z listy DatyWyswietlenia, czyli datę ostatniego wyświetlenia komunikatu
        /// </summary>
        /// <returns>Zwraca datę wyświetlenia lub null, gdy komunikat nie był wyświetlany</returns>
        public DateTime? DataOstatniegoWyswietlenia()
        {
            // Returns null both for a null list and for an empty one.
            if (DatyWyswietlenia != null && DatyWyswietlenia.Any())
            {
                // Max compares ticks only, so dates with a different DateTimeKind are not
                // converted before comparison.
                return DatyWyswietlenia.Max();
            }
            return null;
        }
    }
}
