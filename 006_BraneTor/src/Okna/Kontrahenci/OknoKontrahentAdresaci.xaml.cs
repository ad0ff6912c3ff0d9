/*
 * A WPF dialog for choosing e-mail recipients from counterparties' contacts. When the window
 * loads, Szukaj opens an NHibernate session, loads the counterparties that have e-mails, and binds
 * them to the list. The search button or the Enter key calls FiltrujNazwe, which narrows that list
 * by name. Each checkbox toggle adds its Tag contact to ListaKontaktow or removes it, so the
 * caller can read the choice once the dialog returns. Closing the window closes the NHibernate
 * session factory.
 */
using System.Windows.Controls;
using System.ComponentModel;
using BazaKontrahentowProject;
using BazaKontrahentowProject.Entities;
using NHibernate;
using System.Linq;
using System;
using System.Windows;
using System.Windows.Input;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace BraneTor.Okna.Kontrahenci
{
	/// służy do wyboru adresatów spośród kontaktów kontrahentów
	public partial class OknoKontrahentAdresaci : Window
	{

		/// zmienna przechowująca email
		public String Email { get; private set; }

		/// zmienna listy kontaktów
		public List<Kontakt> ListaKontaktow { get; private set; }

		/// zmienna zawierająca kolekcje kontrahentów
		public ObservableCollection<Kontrahent> KolekcjaKontrahentow {
			// If the field is null, the getter first stores a new empty collection in it, so the
			// property never returns null.
			get { return _kolekcjaKontrahentow ?? (_kolekcjaKontrahentow = new ObservableCollection<Kontrahent>()); }
			private set { _kolekcjaKontrahentow = value; }
		}
		/// <summary>
		/// konstruktor okna wyboru adresatów
		/// </summary>
		public OknoKontrahentAdresaci()
		{
			InitializeComponent();
			ListaKontaktow = new List<Kontakt>();
			// Szukaj adds to the backing field directly, not through the property, so the field
			// must be non-null before the window loads.
			KolekcjaKontrahentow = new ObservableCollection<Kontrahent>();
		}

		/// <summary>
		/// anulowanie wyboru kontaktów
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void buttonAnuluj_Click(object sender, RoutedEventArgs e)
		{
			// Setting DialogResult also closes a window that was opened with ShowDialog.
			DialogResult = false;
		}
		/// <summary>
		/// akceptacja wyboru kontaktów
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void buttonOk_Click(object sender, RoutedEventArgs e)
		{
			DialogResult = true;
		}

		private void Szukaj()
		{
			this.oknoBrakWynikowWyszukiwania.Visibility = Visibility.Collapsed;
			// Initialize runs before GetSession, and the using block disposes the session once the
			// results have been copied.
			NHibernateSessionManager.Instance.Initialize();
			using (ISession session = NHibernateSessionManager.Instance.GetSession()) {
				var wynikiWyszukiwania = Kontrahent.ListWithEmails(session);

				// A null or empty result leaves the collection unchanged, and nothing shows the
				// "no results" text here, since only FiltrujNazwe sets it.
				if (wynikiWyszukiwania != null && wynikiWyszukiwania.Any()) {
					foreach (var item in wynikiWyszukiwania) {
						_kolekcjaKontrahentow.Add(item);
					}
				}
			}
			this.ListaKontrahentow.ItemsSource = KolekcjaKontrahentow;
		}

		private void Window_Loaded(object sender, RoutedEventArgs e)
		{
			Szukaj();
		}

		private void Window_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.Key == Key.Escape) {
				DialogResult = false;
			}
		}

		/// <summary>
		/// Filtrowanie listy nazw kontrahentow
		/// </summary>
		private void FiltrujNazwe()
		{
			var tekstFiltra = this.filtrNazwaKontrahenta.Text.Trim();
			if (String.IsNullOrEmpty(tekstFiltra)) {
				this.ListaKontrahentow.Items.Filter = null;
			} else {
				// The match is a case-insensitive substring test, so the filter "kow" keeps
				// "Nowakowski".
				this.ListaKontrahentow.Items.Filter = item => ((Kontrahent)item).NazwaNazwiskoImie1Imie2Kontrahenta.IndexOf(tekstFiltra, StringComparison.OrdinalIgnoreCase) >= 0;
			}

			// Items.Count counts the filtered view, so zero matches shows the message built from
			// the trimmed filter text.
			var lCount = 0;
			if (this.ListaKontrahentow.Items != null) {
				lCount = this.ListaKontrahentow.Items.Count;
			}
			if (lCount > 0) {
				this.oknoBrakWynikowWyszukiwania.Visibility = Visibility.Collapsed;
				this.oknoBrakWynikowWyszukiwania.Text = String.Empty;
			} else {
				this.oknoBrakWynikowWyszukiwania.Visibility = Visibility.Visible;
				this.oknoBrakWynikowWyszukiwania.Text = BraneTor.Teksty.Informacje.Kontrahent.BrakWynikowWyszukiwania(this.filtrNazwaKontrahenta.Text.Trim());
			}
		}
		/// <summary>
		/// Wyszukiwanie kontrahentow po nazwie kontrahenta
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void buttonSzukaj_Click(object sender, RoutedEventArgs e)
		{
			this.FiltrujNazwe();
		}

		private void ChBox_Checked(object sender, RoutedEventArgs e)
		{
			CheckboxKliknieto(sender);
		}
		/// <summary>
		/// Obsluga logiczna checkboxa 
		/// </summary>
		/// <param name="sender"></param>
		private void CheckboxKliknieto(object sender)
		{
			CheckBox ch = sender as CheckBox;
			if (ch == null) return;
			Kontakt kontakt = ch.Tag as Kontakt;
			if (kontakt == null) return;
			// Contacts with an Id of zero or less are ignored and do not enable OK.
			if (kontakt.Id > 0) {
				if (ch.IsChecked == true) {
					ListaKontaktow.Add(kontakt);
				} else {
					// Remove takes out only the first matching entry.
					ListaKontaktow.Remove(kontakt);
				}

				// Once enabled, OK stays enabled even if every contact is later unchecked.
				buttonOk.IsEnabled = true;

			}
		}

		private void ChBox_Unchecked(object sender, System.Windows.RoutedEventArgs e)
		{
			CheckboxKliknieto(sender);
		}

		private void Window_Keydown_1(object sender, KeyEventArgs e)
		{
			// Only the Return key starts filtering.
			if (e.Key != Key.Return) return;
			this.FiltrujNazwe();
		}

		private ObservableCollection<Kontrahent> _kolekcjaKontrahentow;

		private void OknoOpcjiMechanizmu_OnClosing(object sender, CancelEventArgs e)
		{
			// This runs on every close, whether the dialog was accepted, cancelled or closed with
			// Escape.
			BazaKontrahentowProject.NHibernateSessionManager.Instance.CloseSessionFactory();
		}
	}
}
