/*
 * Manages the user list and the flat-file folder setting in the configuration window. Grid and
 * button actions lead into EditUser, which re-reads the chosen user by id, opens a modal
 * WindowLogin in the requested mode and reloads the list through PobierzUzytkownikow after a
 * successful action. Grid selection sets SelectedUser, which Edit and DeleteUser need before they
 * act. The folder textbox is filled from a folder picker or from stored settings, and every text
 * change sets a flag. SaveConfiguration compares the trimmed text with the stored path and, when
 * they differ, either runs a copy window or asks whether to continue.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

using BazaKontrahentowProject.Entities;
using BazaKontrahentowProject.Entities.Helpers;

using BraneTor.ApplicationLogin.Enums;
using BraneTor.ApplicationLogin.Windows;

using KonfiguracjaUzytkownikaProjekt;

using StatusOperacji;

using WPFMessages;
using WPFMessages.Entities;
using WPFMessages.Enums;

namespace BraneTor.Okna.Poczta
{
    public partial class OknoKonfiguracja : Window, INotifyPropertyChanged
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void EditUserButton_Click(object sender, RoutedEventArgs e)
        {
            Edit();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void Edit()
        {
            // Edit does nothing unless exactly one grid row is selected, because the selection
            // handler sets SelectedUser to null otherwise.
            if (SelectedUser != null)
            {
                EditUser(WindowMode.EDIT_USER_AS_ADMIN, SelectedUser);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void AddUser()
        {
            // With a null user no lookup runs, so the status stays successful and the login window
            // opens in ADD_USER mode with no user.
            EditUser(WindowMode.ADD_USER, null);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void DeleteUser()
        {
            if (SelectedUser != null)
            {
                EditUser(WindowMode.DELETE_USER, SelectedUser);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void EditUser(WindowMode mode, User selectedUser)
        {
            // The status starts as successful so that the add path, which skips the lookup, still
            // reaches the window.
            Status status = new Status(true);
            User user = null;

            if (selectedUser != null)
            {
                // The user is read again by id, so the dialog works on current stored data rather
                // than on the grid row object.
                status = UsersHelper.UserGetById(selectedUser.Id, out user);
            }

            if (status.Success)
            {
                // A successful lookup that finds no user means the record no longer exists, so an
                // error names the user and the list is reloaded to remove the stale row.
                if (mode != WindowMode.ADD_USER && user == null)
                {
                    WPFMessages.Error.Show(string.Concat("", selectedUser != null ? selectedUser.UserName : null, ""), this);
                    PobierzUzytkownikow();
                    return;
                }

                var loginWindow = new WindowLogin(mode, user) { Owner = this };

                loginWindow.ShowDialog();

                if (loginWindow.ActionSuccess)
                {
                    // The list is reloaded before the deletion check, so it is current even when
                    // this window is about to close.
                    PobierzUzytkownikow();

                    if (loginWindow.UserAccountDeleted)
                    {
                        // Setting DialogResult closes this window; WPF allows this only when the
                        // window was opened with ShowDialog.
                        DialogResult = true;
                        return;
                    }
                }
            }
            else
            {
                WPFMessages.Error.Show(status.Message, status.Details, this);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void gridUsers_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Selecting no rows or several rows clears SelectedUser, which turns edit and delete
            // into no-ops.
            if (this.gridUsers.SelectedItems.Count == 1)
            {
                this.SelectedUser = this.gridUsers.SelectedItem as User;
            }
            else
            {
                this.SelectedUser = null;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void RefreshButton_Click(object sender, RoutedEventArgs e)
        {
            PobierzUzytkownikow();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void gridUsers_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            Edit();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OptionCheckBox_Checked(object sender, RoutedEventArgs e)
        {
            // Checking and unchecking call the same method, so the option state is worked out
            // again after every toggle.
            WlaczWszystkieMechanizmyWeryfikacjiStatusuVat();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OptionCheckBox_Unchecked(object sender, RoutedEventArgs e)
        {
            WlaczWszystkieMechanizmyWeryfikacjiStatusuVat();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void textBoxFlatFilesFolder_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Changes made by code also set this flag, for example the picker and reset handlers
            // below, and nothing here clears it.
            _zmienionoFolderPlikowPlaskich = true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ChooseCatalogBtn_Click(object sender, RoutedEventArgs e)
        {
            System.Windows.Forms.FolderBrowserDialog chooseCatalogDialog = null;
            try
            {
                chooseCatalogDialog = new System.Windows.Forms.FolderBrowserDialog();

                chooseCatalogDialog.Description = "Zaznacz katalog, w którym mają być tworzone pliki płaskie";
                chooseCatalogDialog.ShowNewFolderButton = true;
                chooseCatalogDialog.RootFolder = System.Environment.SpecialFolder.MyComputer;

                // On Cancel the textbox keeps its text.
                if (chooseCatalogDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    textBoxFlatFilesFolder.Text = chooseCatalogDialog.SelectedPath;
                }
            }
            finally
            {
                // The finally block disposes the WinForms dialog even when showing it throws.
                if (chooseCatalogDialog != null)
                    chooseCatalogDialog.Dispose();
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OpenFlatFilesLocationClick(object sender, RoutedEventArgs e)
        {
            // This loads the stored folder into the textbox, which also raises TextChanged.
            this.textBoxFlatFilesFolder.Text = WzoryDrukowUstawienia.Ustawienia.KatalogPlikiPlaskie;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool SaveConfiguration()
        {
            bool success = false;

            string originalFlatFilesPath = KonfiguracjaUzytkownika.KonfiguracjaPlikPlaski.GetFlatFilesPath();
            string flatFilesLocation = this.textBoxFlatFilesFolder.Text.Trim();

            // For example, " D:\Pliki " trims to "D:\Pliki"; if that equals the stored path the
            // method returns false and copies nothing.
            if (originalFlatFilesPath == flatFilesLocation)
            {
                return success;
            }

            // Jezeli lokalizacja plikow plaskich zostala zmieniona, to rozpoczynamy procedure przenoszenia plikow plaskich:
            originalFlatFilesPath = KonfiguracjaUzytkownika.KonfiguracjaPlikPlaski.GetFlatFilesPath();

            // ZaDuzoPlikow also sets success, and the later branches return that value unless they
            // change it.
            if (ZaDuzoPlikow(originalFlatFilesPath, flatFilesLocation, false, out success))
            {
                var copyFilesWindow = new BraneTor.Okna.Konfiguracja.OknoKopiowaniePlikow(originalFlatFilesPath, flatFilesLocation, true)
                    {
                        Owner = this
                    };
                copyFilesWindow.ShowDialog();

                // DialogResult is nullable, so "!= false" accepts both true and null; with null
                // the method returns without deleting the old folder or saving the new location.
                if (!copyFilesWindow.OperationCanceled && copyFilesWindow.DialogResult != false && copyFilesWindow.StatusOperacji.Success)
                {
                    if (copyFilesWindow.DialogResult == true)
                    {
                        UsunFolder(originalFlatFilesPath, true);
                        // The new location is saved only after the old folder has been removed.
                        KonfiguracjaUzytkownika.KonfiguracjaPlikPlaski.FlatFilesLocation = this.textBoxFlatFilesFolder.Text;
                    }

                    return success;
                }

                if (!copyFilesWindow.StatusOperacji.Success)
                {
                    WPFMessages.Error.Show(copyFilesWindow.StatusOperacji.Message, copyFilesWindow.StatusOperacji.Details, this);
                }

                // On cancel or failure, the folders and files the copy window created under the
                // new location are removed, and the method returns true.
                success = true;
                UsunSkopiowanePliki(copyFilesWindow.CreatedDirectories, copyFilesWindow.CreatedFiles, flatFilesLocation);
                return success;
            }

            if (success)
            {
                return success;
            }

            // This question is asked only when ZaDuzoPlikow returned false and left success false;
            // answering No returns false.
            var result = WPFMessages.Question.Show("Czy chcesz kontynuować?", this);
            if (result.ResponseEnum == ResponseEnum.Yes)
            {
                success = true;
            }

            return success;
        }
    }
}
