/*
 * Event argument types for the login views. LoginEventArgs carries the outcome, the user and a
 * deleted-account flag, each fixed once by the constructor. ViewInfoEventArgs carries a title that
 * stays settable.
 */
using System;
using BazaKontrahentowProject.Entities;

namespace BraneTor.ApplicationLogin.LoginEventArgs
{
    public class LoginEventArgs : EventArgs
    {
        public bool ActionSuccesfull { get; private set; }
        public User LoggedUser { get; private set; }
        public bool UserAccountDeleted { get; private set; }

        /// <summary>
        /// userAccountDeleted defaults to false, so ordinary login results can leave it out.
        /// </summary>
        public LoginEventArgs(bool actionSuccesfull, User loggedUser, bool userAccountDeleted = false)
        {
            ActionSuccesfull = actionSuccesfull;
            LoggedUser = loggedUser;
            UserAccountDeleted = userAccountDeleted;
        }
    }

    public class ViewInfoEventArgs : EventArgs
    {
        private string _title;
        public string Title
        {
            get { return _title; }
            set { _title = value; }
        }

        public ViewInfoEventArgs(string title)
        {
            Title = title;
        }
    }
}
