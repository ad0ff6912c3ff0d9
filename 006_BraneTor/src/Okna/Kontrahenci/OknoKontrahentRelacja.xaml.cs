/*
 * A modal WPF dialog for creating or editing a relation between two contractors. A working copy of
 * the relation serves as the window's data context, and each property change marks the data as
 * edited and enables OK. OK validates the copy and, if it passes, copies its sides and kind into
 * KontrahentRelacja, which the caller reads once the dialog returns true. Closing with unsaved
 * edits asks whether to keep them and may save or cancel the close. Either side can be picked from
 * the contractor database dialog or cleared after a confirmation.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using BazaKontrahentowProject;
using BazaKontrahentowProject.Entities;
using BazaKontrahentowProject.Entities.Helpers;
using BazaKontrahentowProject.Enums;
using BazaKontrahentowProject.Teksty;
using BraneTor.Enums;
using BraneTor.Teksty;
using ExceptionExtensionProject;
using KolejnoscAttributeProject;
using NHibernate.Validator.Engine;
using Bledy = BazaKontrahentowProject.Teksty.Bledy;
using Pytania = BraneTor.Teksty.Pytania;
using WPFMessages;
using WPFMessages.Enums;

#pragma warning disable 1591

namespace BraneTor.Okna.Kontrahenci
{
    /// <summary>
    ///   Interaction logic for OknoKontrahentRelacja.xaml
    /// </summary>
    public partial class OknoKontrahentRelacja
    {
        /// <summary>
        /// Tracks unsaved edits and always matches the OK button's enabled state, because
        /// UstawDostepnoscOk sets both together.
        /// </summary>
        private bool zmienioneDane = false;
        private KontrahentRelacjaTmp kontrahentRelacjaTmp;
        /// <summary>
        /// The contractor the window was opened for; comparing its Id with Kontrahent1 decides
        /// which side's buttons stay visible.
        /// </summary>
        private readonly Kontrahent strona;
        private readonly OknoGlowneAplikacja oknoGlowne;

        /// <summary>
        /// Rebuilt on every read: every value of the relation enum, ordered by SortujWgKolejnosci.
        /// </summary>
        public static List<RelacjeMiedzyKontrahentami> RelacjeMiedzyKontrahentamiKolekcja
        {
            get
            {
                return Enum.GetValues(typeof (RelacjeMiedzyKontrahentami))
                    .Cast<RelacjeMiedzyKontrahentami>()
                    .ToList()
                    .SortujWgKolejnosci();
            }
        }

        /// <summary>
        /// Only Zapisz assigns this, so it stays null until a save passes validation.
        /// </summary>
        public KontrahentRelacja KontrahentRelacja { get; private set; }

        public OknoKontrahentRelacja(Kontrahent kontrahent, OknoGlowneAplikacja oknoGlowne)
        {
            InitializeComponent();
            strona = kontrahent;
            kontrahentRelacjaTmp = new KontrahentRelacjaTmp
                                       {
                                           Kontrahent1 = kontrahent
                                       };
            this.oknoGlowne = oknoGlowne;
        }

        /// <summary>
        /// Edits an existing relation of the contractor: the window starts with its sides and kind.
        /// </summary>
        public OknoKontrahentRelacja(KontrahentRelacja kontrahentRelacja, Kontrahent kontrahent, OknoGlowneAplikacja oknoGlowne) : this(kontrahent, oknoGlowne)
        {
            // Replaces the working copy made by the chained constructor, so side 1 comes from the
            // relation rather than from kontrahent, while strona is still kontrahent.
            kontrahentRelacjaTmp = new KontrahentRelacjaTmp
                                       {
                                           Kontrahent1 = kontrahentRelacja.Kontrahent1,
                                           Kontrahent2 = kontrahentRelacja.Kontrahent2,
                                           Relacja = kontrahentRelacja.Relacja
                                       };
        }

        private void buttonOk_Click(object sender, RoutedEventArgs e)
        {
            if(Zapisz())
            {
                DialogResult = true;
            }
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            UstawKontekst();
        }

        private void UstawKontekst()
        {
            // Clearing the context first makes the bindings re-read the working copy even when the
            // same object is assigned again.
            DataContext = null;
            if (kontrahentRelacjaTmp == null)
            {
                kontrahentRelacjaTmp = new KontrahentRelacjaTmp();
            }
            DataContext = kontrahentRelacjaTmp;
            // Removing before adding keeps one subscription if Loaded is raised again, so one edit
            // never runs the handler twice.
            kontrahentRelacjaTmp.PropertyChanged -= ZmienioneDane;
            kontrahentRelacjaTmp.PropertyChanged += ZmienioneDane;
            // If the opening contractor is not side 1, the side 2 buttons are hidden and only side
            // 1 can be changed; otherwise the side 1 buttons are hidden and the user picks side 2.
            if (kontrahentRelacjaTmp.Kontrahent1.Id != strona.Id)
            {
                przyciskiKontrahent2.Visibility = Visibility.Collapsed;
                return;
            }
            przyciskiKontrahent1.Visibility = Visibility.Collapsed;
        }

        private void ZmienioneDane(object sender, PropertyChangedEventArgs e)
        {
            UstawDostepnoscOk(true);
        }

        private void UstawDostepnoscOk(bool stanDostepnosci)
        {
            buttonOk.IsEnabled = stanDostepnosci;
            zmienioneDane = stanDostepnosci;
        }

        /// <summary>
        /// Returns the messages from SessionHelper.Validate; an empty list means the working copy
        /// may be saved.
        /// </summary>
        private List<string> Walidacja()
        {
            IEnumerable<InvalidValue> walidacja = SessionHelper.Validate(kontrahentRelacjaTmp);
            return walidacja.Select(x => x.Message).ToList();
        }

        private bool Zapisz()
        {
            try
            {
                List<string> walidacja = Walidacja();
                if (walidacja.Any())
                {
                    Error.Show(Bledy.Wspolne.ValidationErrorMessage(Bledy.KontrahentRelacja.NaprawBledy, walidacja), this);
                    return false;
                }

                // Created only on the first successful save, so a later save in the same window
                // updates that same object.
                if (KontrahentRelacja == null)
                {
                    KontrahentRelacja = new KontrahentRelacja();
                }

                KontrahentRelacja.Kontrahent1 = kontrahentRelacjaTmp.Kontrahent1;
                KontrahentRelacja.Relacja = kontrahentRelacjaTmp.Relacja;
                KontrahentRelacja.Kontrahent2 = kontrahentRelacjaTmp.Kontrahent2;
                return true;
            }
            catch (Exception ex)
            {
                // Any exception during validation or copying is shown to the user and reported as
                // a failed save instead of being thrown further.
                Error.Show(Bledy.KontrahentRelacja.ZapisywanieRelacji, ex.ErrorInfo(), this);
                return false;
            }
        }

        private void buttonAnuluj_Click(object sender, RoutedEventArgs e)
        {
            // Resetting the flag before closing stops Window_Closing from asking about unsaved
            // edits.
            UstawDostepnoscOk(false);
            Close();
        }

        private void Window_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Escape)
            {
                Close();
            }
        }

        /// <summary>
        /// Runs after the first render, so any PropertyChanged raised while the window loads leaves
        /// OK disabled and counts as no edit.
        /// </summary>
        private void Window_ContentRendered(object sender, EventArgs e)
        {
            UstawDostepnoscOk(false);
        }

        private void Window_Closing(object sender, CancelEventArgs e)
        {
            // True only when OK has already saved, since buttonOk_Click sets DialogResult only
            // after Zapisz succeeds.
            bool wynik = DialogResult.HasValue && DialogResult.Value;
            // Escape or the title-bar close still ask here, unlike Cancel, which clears the flag
            // first.
            if (zmienioneDane && !wynik)
            {
                if (Question.Show(Pytania.KontrahentRelacja.CzyPotwierdzicZmiany, this).ResponseEnum == ResponseEnum.Yes)
                {
                    if (!Zapisz())
                    {
                        // A failed save keeps the window open so the user can fix the data;
                        // answering No closes it with a false result.
                        e.Cancel = true;
                        return;
                    }
                    wynik = true;
                }
            }
            if (kontrahentRelacjaTmp != null)
            {
                // Unsubscribing stops the working copy from holding a reference to this closed
                // window through its event.
                kontrahentRelacjaTmp.PropertyChanged -= ZmienioneDane;
            }
            DialogResult = wynik;
        }

        private void wybierzKontrahenta_Click(object sender, RoutedEventArgs e)
        {
            Kontrahent kontrahent = WybierzKontrahenta();
            if (kontrahent == null)
            {
                return;
            }
            kontrahentRelacjaTmp.Kontrahent2 = kontrahent;
        }

        private void buttonWyczyscKontrahent1_Click(object sender, RoutedEventArgs e)
        {
            Wyczysc(1);
        }

        private void buttonWyczyscKontrahent2_Click(object sender, RoutedEventArgs e)
        {
            Wyczysc(2);
        }

        /// <summary>
        /// 1 clears side 1, 2 clears side 2, and only after the user confirms; any other value does
        /// nothing.
        /// </summary>
        private void Wyczysc(int wyczyszczenie)
        {
            if (wyczyszczenie == 1)
            {
                if (Question.Show(Pytania.KontrahentRelacja.CzyWyczyscicWybranegoKontrahenta, this).ResponseEnum !=
                    ResponseEnum.Yes)
                {
                    return;
                }
                kontrahentRelacjaTmp.Kontrahent1 = null;
                return;
            }
            if (wyczyszczenie == 2)
            {
                if (Question.Show(Pytania.KontrahentRelacja.CzyWyczyscicWybranegoKontrahenta, this).ResponseEnum !=
                    ResponseEnum.Yes)
                {
                    return;
                }
                kontrahentRelacjaTmp.Kontrahent2 = null;
            }
        }

        private Kontrahent WybierzKontrahenta()
        {
            // The database window is owned by this dialog, so it stays in front of it while the
            // user picks a contractor.
            var dialog = new OknoBazaKontrahentow(TrybOknoBazaKontrahentow.WSKAZYWANIE_KONTRAHENTA_DO_RELACJI, RodzajDanychKontrahenta.BRAK_INFORMACJI, oknoGlowne) { Owner = this };
            Kontrahent kontrahent = null;
            // Returns null when the database dialog is cancelled or closes with no contractor
            // chosen, and callers then leave the side unchanged.
            if (dialog.ShowDialog() == true)
            {
                if (dialog.WybranyKontrahent != null)
                {
                    kontrahent = dialog.WybranyKontrahent;
                }
            }
            return kontrahent;
        }

        private void wybierzKontrahenta1_Click(object sender, RoutedEventArgs e)
        {
            var kontrahent = WybierzKontrahenta();
            if (kontrahent == null)
            {
                return;
            }
            kontrahentRelacjaTmp.Kontrahent1 = kontrahent;
        }
    }
}
