/*
 * Shows the dictionaries loaded through NHibernate, lets the user rename single values in a
 * dialog, and saves the edited values. The static SlownikiLista property loads the dictionaries in
 * its own session. If loading fails it shows an error and sets the static NieUdaloSie flag, which
 * Window_Loaded checks to close the window at once. Edits from a button or a double-click go
 * through ZmienDaneSlownika into ListaZmodyfikowana, and Zapisz writes that list when OK is
 * pressed or when the user confirms saving on close.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Net.Sockets;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using BazaKontrahentowProject;
using BazaKontrahentowProject.Entities;
using BazaKontrahentowProject.Entities.Helpers;
using BazaKontrahentowProject.Enums;
using BazaKontrahentowProject.Mappings;
using BraneTor.Dictionaries.Texts;
using ExceptionExtensionProject;
using NHibernate;
using NHibernate.Linq;
using WPFMessages;
using WPFMessages.Enums;

namespace BraneTor.Dictionaries.Windows
{
    /// <summary>
    /// Interaction logic for DictionariesListWindow.xaml
    /// </summary>
    public partial class DictionariesListWindow
    {
        /// <summary>
        /// Each read opens a new session and loads every dictionary. On failure it returns null
        /// after showing an error. A socket error at the base of the exception gets the connection
        /// message; any other error shows the outer message with an empty title.
        /// </summary>
        public static List<Slownik> SlownikiLista
        {
            get
            {
                try
                {
                    using (ISession session = NHibernateSessionManager.Instance.GetSession())
                    {
                        return Slownik.GetList(session).ToList();
                    }
                }
                catch (Exception exception)
                {
                    // This class only ever sets the flag to true, so once it is set, every later
                    // Window_Loaded closes the window.
                    NieUdaloSie = true;

                    Exception baseException = exception.GetBaseException();

                    if (baseException is SocketException)
                        Error.Show(BazaKontrahentowProject.Teksty.Bledy.Users.ConnectionError, baseException.Message, Application.Current.MainWindow);
                    else
                        Error.Show("", exception.Message, Application.Current.MainWindow);

                    return null;
                }
            }
        }

        /// <summary>
        /// When true, Window_Closing asks whether to save.
        /// </summary>
        private bool IsChanged { get; set; }

        /// <summary>
        /// Holds the edited values to persist, at most one per Id. It must be non-null before
        /// AddChanged or Zapisz runs.
        /// </summary>
        private List<DictionaryValue> ListaZmodyfikowana;

        private static bool NieUdaloSie;

        private void Ok_Click(object sender, RoutedEventArgs e)
        {
            // A failed save keeps the window open. After a successful save IsChanged is false, so
            // Close does not ask again.
            if (!Zapisz()) return;
            Close();
        }

        private void comboBoxSlowniki_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            ZmienSlownik();
        }

        private void ZmienSlownik()
        {
            // The selection handler can run before the grid field is set, for example while the
            // XAML is still loading.
            if (gridSlownik == null) return;

            textBoxFiltr.Text = string.Empty;

            object dictionaryValuePoprzenio=null;

            // Dictionaries of type TKodGminy take their rows from SlownikHelper instead of the
            // dictionary's own Values.
            if ((comboBoxSlowniki.SelectedItem as Slownik).Type == RodzajSlownika.TKodGminy.ToString())
            {
                gridSlownik.ItemsSource = SlownikHelper.GminyKolekcjaZeSlownika;
            }
            else
            {
                var lista = (comboBoxSlowniki.SelectedItem as Slownik).Values.ToList();
                gridSlownik.ItemsSource = lista;
            }

            // Scrolls back to the first row, if there is one.
            if (gridSlownik.Items.Count > 0)
                dictionaryValuePoprzenio = gridSlownik.Items[0];

            if (dictionaryValuePoprzenio != null)
                gridSlownik.ScrollIntoView(dictionaryValuePoprzenio);
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            var tag = (sender as Button).Tag;

            ZmienDaneSlownika(tag);
        }

        private void SetIsChanged(bool value)
        {
            IsChanged = value;
            buttonOk.IsEnabled = true;
        }

        private void AddChanged(DictionaryValue dictionaryValue)
        {
            // Duplicates are matched by Id. If value 5 is edited twice, the first object added
            // stays in the list.
            var value = ListaZmodyfikowana.FirstOrDefault(x => x.Id == dictionaryValue.Id);

            if (value!=null) return;

            ListaZmodyfikowana.Add(dictionaryValue);
        }

        private void gridSlownik_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (gridSlownik== null) return;

            var customerView = gridSlownik.Items;

            // Setting the view's Filter makes it run FilterCusomers again over the items with the
            // current text.
            customerView.Filter += FilterCusomers;
        }

        private bool Zapisz()
        {
            try
            {
                using (var session = NHibernateSessionManager.Instance.GetSession())
                {
                    using (var transaction = session.BeginTransaction())
                    {
                        // All edits are written in one transaction. If any save or the commit
                        // throws, nothing is committed, and the list and IsChanged stay as they
                        // were so the user can retry.
                        foreach (DictionaryValue dictionaryValue in ListaZmodyfikowana)
                        {
                            session.SaveOrUpdate(dictionaryValue);
                        }
                        transaction.Commit();
                    }
                }

                // ListaZmodyfikowana is not cleared, so a later save writes these values again.
                SetIsChanged(false);

                return true;
            }
            catch (Exception ex)
            {
                Error.Show(DictionariesTexts.ZapisDanych, ex.ErrorInfo(), this);

                return false;
            }
        }

        private void gridSlownik_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            // Only a double-click opens the editor.
            if (e.ClickCount != 2) return;

            // The clicked TextBlock carries the DictionaryValue in its Tag.
            var tag = (sender as TextBlock).Tag;

            ZmienDaneSlownika(tag);
        }

        private void ZmienDaneSlownika(object tag)
        {
            if (tag is DictionaryValue)
            {
                DictionaryValueCustomNameWindow window = new DictionaryValueCustomNameWindow((tag as DictionaryValue));
                window.Owner = this;
                window.ShowDialog();

                // Only a confirmed dialog records a change, and the recorded object is the
                // dialog's DictionaryValue.
                if (window.DialogResult == true)
                {
                    AddChanged(window.DictionaryValue);
                    SetIsChanged(true);
                }
            }
        }

        private void Window_Closing(object sender, CancelEventArgs e)
        {
            bool canClose = false;

            if (IsChanged)
            {
                var result = Question.Show(DictionariesTexts.CzyZapisacZmiany, this);

                // Yes saves and cancels the close if the save fails. Any other answer closes
                // without saving.
                switch (result.ResponseEnum)
                {
                    case ResponseEnum.Yes:
                        if (Zapisz())
                            canClose = true;
                        else
                            e.Cancel = true;
                        break;
                    default:
                        canClose = true;
                        break;
                }
            }
            else
            {
                canClose = true;
            }

            if (canClose)
            {
                // The session factory is closed only when the close is not cancelled.
                NHibernateSessionManager.Instance.CloseSessionFactory();
            }
        }

        private void Zamknij_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

        private void Window_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Escape)
            {
                // Marking the key as handled stops it from reaching other handlers.
                e.Handled = true;
                Close();
            }
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // The dictionaries failed to load, so the window has nothing to show.
            if (NieUdaloSie)
            {
                Close();
            }
        }

        private bool FilterCusomers(object item)
        {

            var dictionaryValue= item as DictionaryValue;

            if (dictionaryValue == null) return false;

            // A value with a null Value is shown only while the filter is empty or whitespace.
            if (dictionaryValue.Value == null)
                return textBoxFiltr.Text.Trim() == "";

            // Matching ignores case and searches Key, Value and UserValue. For example, the filter
            // "ab" matches the Value "ABC".
            var text = (textBoxFiltr.Text).ToLower();

            if ((dictionaryValue.Key.ToString()).ToLower().Contains(text)) return true;

            if ((dictionaryValue.Value.ToString()).ToLower().Contains(text)) return true;

            if (dictionaryValue.UserValue != null && (dictionaryValue.UserValue.ToString()).ToLower().Contains(text))
                return true;

            return false;
        }
    }
}
