/*
 * Holds one shared, lazily created AccountManager that keeps the logged-in user and notifies
 * listeners through PropertyChanged each time that user is replaced. CurrentUserSet and
 * RefreshCurrentUser are the only public ways to change the user, and both go through the private
 * setter, so every change raises the event. The admin checks read CurrentUser, or query
 * UsersHelper for all administrator accounts, and filter that list in memory.
 */
using BazaKontrahentowProject.Entities;
using BazaKontrahentowProject.Entities.Helpers;
using BazaKontrahentowProject.Enums;
using BraneTor.ApplicationLogin.Enums;
using StatusOperacji;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.ComponentModel;
namespace BraneTor.ApplicationLogin
{
    public class AccountManager : INotifyPropertyChanged
    {
        /// <summary>
        /// Marked volatile so that a thread reading it outside the lock sees a fully constructed
        /// instance for the double-checked locking in Instance.
        /// </summary>
        private static volatile AccountManager instance;
        private static readonly object lockingObject = new object();
        
        
        public static AccountManager Instance
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // The first check skips the lock once the instance exists. The second check,
                // inside the lock, stops two threads that both saw null from each creating an
                // instance.
                if (instance == null)
                {
                    lock (lockingObject)
                    {
                        if (instance == null)
                        {
                            instance = new AccountManager();
                        }
                    }
                }

                return instance;
            }
        }

        private User currentUser;
        public User CurrentUser
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return currentUser;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            private set
            {
                currentUser = value;
                // Raised on every assignment, even when the same user is set again, so listeners
                // also re-read a user whose fields were refreshed.
                OnPropertyChanged(this, "CurrentUser");
            }
        }

        public virtual event PropertyChangedEventHandler PropertyChanged;


        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnPropertyChanged(object sender, string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(sender, new PropertyChangedEventArgs(propertyName));
            }
        }

        //metoda podpięta na koniec innych metod, po których odbyła się zmiana np. wartości w bazie danych użytkownika,
        //a klask musi wiedzieć o zmianie, wywołuje CurrentUserSet z nowym userem, powodującym wywołanie Propert..
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void CurrentUserSet(User user)
        {
            CurrentUser = user;
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void RefreshCurrentUser()
        {
            try
            {
                // The user stays null when nobody is logged in or when the lookup by Id reports
                // failure.
                var user = CurrentUser != null
                    ? UsersHelper.UserGetById(CurrentUser.Id, out User result).Success
                        ? result
                        : null
                    : null;

                // A failed or empty lookup, or any exception, leaves the current user and
                // listeners unchanged.
                if (user != null)
                {
                    CurrentUserSet(user);
                }
            }
            catch
            {
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool UserIsAdmin()
        {
            if (CurrentUser != null)
            {
                // With no logged-in user, nobody counts as an administrator.
                return CurrentUser.AccountTypeEnum == AccountType.ADMINISTRATOR;
            }
            else
            {
                return false;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public StatusOperacji.Status ThereAreOtherAdminsWithEmail(User adminUser, out bool thereAreOtherAdmins)
        {
            return ThereAreOtherAdminsProtected(adminUser, true, out thereAreOtherAdmins);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public StatusOperacji.Status ThereAreOtherAdmins(User adminUser, out bool thereAreOtherAdmins)
        {
            return ThereAreOtherAdminsProtected(adminUser, false, out thereAreOtherAdmins);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private StatusOperacji.Status ThereAreOtherAdminsProtected(User adminUser, bool onlyWithCorrectEmail, out bool thereAreOtherAdmins)
        {
            // Loads every administrator account, and the caller is excluded afterwards by
            // comparing Ids.
            Status action = UsersHelper.UsersGetByAccountType(AccountType.ADMINISTRATOR, out List<User> admins);

            if (action.Success)
            {
                List<User> result = null;

                if (admins != null && admins.Any())
                {
                    if (onlyWithCorrectEmail)
                    {
                        // adminUser must be non-null whenever the list has entries, because the
                        // filter reads its Id. For example, with admins Id 1 (email set) and Id 2
                        // (empty email) and adminUser Id 1, this filter finds no one, while the
                        // one without email rules finds Id 2.
                        result = admins.Where(x => x.Id != adminUser.Id && !string.IsNullOrEmpty(x.EmailEncrypted)).ToList();
                    }
                    else
                    {
                        result = admins.Where(x => x.Id != adminUser.Id).ToList();
                    }
                }

                if (result != null)
                {
                    thereAreOtherAdmins = result.Any();
                }
                else
                {
                    thereAreOtherAdmins = false;
                }
            }
            else
            {
                // On a failed query the flag is false, but the failed status is still returned so
                // callers can tell "no other admins" from "could not check".
                thereAreOtherAdmins = false;
            }

            return action;
        }
    }
}
