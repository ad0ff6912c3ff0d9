/*
 * Static helpers that read, check and add application users, each returning a Status instead of
 * throwing. Every method except the credential check opens its own session from
 * NHibernateSessionManager.Instance and a transaction, calls a User query, and disposes both; only
 * UserAdd commits. Out values are set to their defaults before the try, so a failed call leaves
 * false or null in them. Each method maps a SocketException found as the innermost exception to
 * the connection-error text with that exception's message, and any other failure to an
 * operation-specific text with the outer exception's message.
 */
using KonfiguracjaUzytkownikaProjekt.Entities;
using NHibernate.Linq;
using StatusOperacji;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Sockets;
using BazaKontrahentowProject.Enums;

namespace BazaKontrahentowProject.Entities.Helpers
{
    public static class UsersHelper
    {
        #region UsersListNotEmpty
        /// <summary>
        /// Sprawdza, czy jest wymagane założenie konta użytkownika, na podstawie ilości użytkowników zapisanych w bazie danych
        /// </summary>
        /// <param name="usersListNotEmpty">Zawiera informację czy lista użytkowników jest pusta</param>
        /// <returns></returns>
        public static Status UsersListNotEmpty(out bool usersListNotEmpty)
        {
            // Starts as success; only the catch block turns it into a failure.
            var status = new Status(true);
            usersListNotEmpty = false;
            try
            {
                // The transaction is only read under and is disposed without a commit when the
                // using block ends.
                using (var session = NHibernateSessionManager.Instance.GetSession())
                    using (session.BeginTransaction())
                    {
                        var users = User.GetAll(session);
                        // A null result from User.GetAll counts as no users, so the out value is
                        // true only when at least one user is returned.
                        usersListNotEmpty = users != null && users.Any();
                    }
            }
            catch (Exception ex)
            {
                // GetBaseException follows InnerException to the innermost exception, so a socket
                // failure wrapped in other exceptions is still reported as a connection problem.
                var baseException = ex.GetBaseException();
                if (baseException is SocketException)
                {
                    status.Message = Teksty.Bledy.Users.ConnectionError;
                    // This branch puts the socket exception's own message in Details, while the
                    // other branch uses the outer exception's message.
                    status.Details = baseException.Message;
                }
                else
                {
                    status.Message = Teksty.Bledy.Users.GettingUserInfoFailed;
                    status.Details = ex.Message;
                }
                // Success is cleared last, after Message and Details are filled, for both kinds of
                // failure.
                status.Success = false;
            }
            return status;
        }
        #endregion

        /// <summary>
        /// Pobiera z bazy danych wszystkich użytkowników o podanym typie konta
        /// </summary>
        /// <param name="usersList">Lista użytkowników</param>
        /// <returns></returns>
        public static Status UsersGetByAccountType(AccountType accountType, out List<User> usersList)
        {
            var status = new Status(true);
            // Stays null when GetAll returns null, so callers must test for null as well as for an
            // empty list.
            usersList = null;
            try
            {
                using (var session = NHibernateSessionManager.Instance.GetSession())
                    using (session.BeginTransaction())
                    {
                        var users = User.GetAll(session);
                        if (users != null)
                        {
                            // Keeps only users whose AccountTypeEnum equals the requested type;
                            // ToList runs inside the using block, so the returned list is filled
                            // before the session is disposed.
                            users = users.Where(x => x.AccountTypeEnum == accountType);
                            usersList = users.ToList();
                        }
                    }
            }
            catch (Exception ex)
            {
                var baseException = ex.GetBaseException();
                if (baseException is SocketException)
                {
                    status.Message = Teksty.Bledy.Users.ConnectionError;
                    status.Details = baseException.Message;
                }
                else
                {
                    status.Message = Teksty.Bledy.Users.GettingUserInfoFailed;
                    status.Details = ex.Message;
                }
                status.Success = false;
            }
            return status;
        }

        /// <summary>
        /// Pobiera z bazy danych wszystkich użytkowników o podanym adresie e-mail
        /// </summary>
        /// <param name="usersList">Lista użytkowników</param>
        /// <returns></returns>
        public static Status UsersGetByEmail(string email, out List<User> usersList)
        {
            var status = new Status(true);
            // Stays null when GetAll returns null, as in UsersGetByAccountType.
            usersList = null;
            try
            {
                using (var session = NHibernateSessionManager.Instance.GetSession())
                    using (session.BeginTransaction())
                    {
                        var users = User.GetAll(session);
                        if (users != null)
                        {
                            // The given email is compared as it stands with EmailEncrypted, so the
                            // caller must pass it in the same form as that stored property.
                            users = users.Where(x => x.EmailEncrypted == email);
                            usersList = users.ToList();
                        }
                    }
            }
            catch (Exception ex)
            {
                var baseException = ex.GetBaseException();
                if (baseException is SocketException)
                {
                    status.Message = Teksty.Bledy.Users.ConnectionError;
                    status.Details = baseException.Message;
                }
                else
                {
                    status.Message = Teksty.Bledy.Users.GettingUserInfoFailed;
                    status.Details = ex.Message;
                }
                status.Success = false;
            }
            return status;
        }

        #region UserGetByName
        /// <summary>
        /// Pobiera dane użytkownika o podanej nazwie
        /// </summary>
        /// <param name="userName">Nazwa użytkownika</param>
        /// <param name="user">Informacje o użytkowniku</param>
        /// <returns>Status</returns>
        public static Status UserGetByName(string userName, out User user)
        {
            var status = new Status(true);
            // If the lookup throws, user stays null and Success is false; Success is what tells a
            // failure apart from a null lookup result.
            user = null;
            try
            {
                using (var session = NHibernateSessionManager.Instance.GetSession())
                    using (session.BeginTransaction())
                        user = User.GetUserByName(userName, session);
            }
            catch (Exception ex)
            {
                var baseException = ex.GetBaseException();
                if (baseException is SocketException)
                {
                    status.Message = Teksty.Bledy.Users.ConnectionError;
                    status.Details = baseException.Message;
                }
                else
                {
                    status.Message = Teksty.Bledy.Users.GettingUserInfoFailed;
                    status.Details = ex.Message;
                }
                status.Success = false;
            }
            return status;
        }
        #endregion

        #region UserGetById
        /// <summary>
        /// Pobiera dane użytkownika o podanej Id
        /// </summary>
        /// <param name="idUser">Id użytkownika</param>
        /// <param name="user">Informacje o użytkowniku</param>
        /// <returns>Status</returns>
        public static Status UserGetById(int idUser, out User user)
        {
            var status = new Status(true);
            // Same as UserGetByName: a thrown lookup leaves user null with Success false.
            user = null;
            try
            {
                using (var session = NHibernateSessionManager.Instance.GetSession())
                    using (session.BeginTransaction())
                        user = User.GetUserById(idUser, session);
            }
            catch (Exception ex)
            {
                var baseException = ex.GetBaseException();
                if (baseException is SocketException)
                {
                    status.Message = Teksty.Bledy.Users.ConnectionError;
                    status.Details = baseException.Message;
                }
                else
                {
                    status.Message = Teksty.Bledy.Users.GettingUserInfoFailed;
                    status.Details = ex.Message;
                }
                status.Success = false;
            }
            return status;
        }
        #endregion

        #region UserExist
        /// <summary>
        /// Sprawdza w bazie danych czy podany użytkownik istnieje
        /// </summary>
        /// <param name="userName">Nazwa użytkownika</param>
        /// <returns>Status</returns>
        public static Status UserExist(string userName, out bool userExist)
        {
            var status = new Status(true);
            userExist = false;
            try
            {
                using (var session = NHibernateSessionManager.Instance.GetSession())
                    using (session.BeginTransaction())
                    {
                        // Existence is derived from GetUserByName returning a non-null user; a
                        // failed lookup also leaves false, so Success must be checked first.
                        var user = User.GetUserByName(userName, session);
                        userExist = user != null;
                    }
            }
            catch (Exception ex)
            {
                var baseException = ex.GetBaseException();
                if (baseException is SocketException)
                {
                    status.Message = Teksty.Bledy.Users.ConnectionError;
                    status.Details = baseException.Message;
                }
                else
                {
                    status.Message = Teksty.Bledy.Users.GettingUserInfoFailed;
                    status.Details = ex.Message;
                }
                status.Success = false;
            }
            return status;
        }

        /// <summary>
        /// Sprawdza w bazie danych czy istnieje użytkownik o Id
        /// </summary>
        /// <param name="idUser">Id użytkownika</param>
        /// <returns>Status</returns>
        public static Status UserExist(int idUser, out bool userExist)
        {
            var status = new Status(true);
            userExist = false;
            try
            {
                using (var session = NHibernateSessionManager.Instance.GetSession())
                    using (session.BeginTransaction())
                    {
                        // Same test as the name overload, using GetUserById.
                        var user = User.GetUserById(idUser, session);
                        userExist = user != null;
                    }
            }
            catch (Exception ex)
            {
                var baseException = ex.GetBaseException();
                if (baseException is SocketException)
                {
                    status.Message = Teksty.Bledy.Users.ConnectionError;
                    status.Details = baseException.Message;
                }
                else
                {
                    status.Message = Teksty.Bledy.Users.GettingUserInfoFailed;
                    status.Details = ex.Message;
                }
                status.Success = false;
            }
            return status;
        }
        #endregion

        /// <summary>
        /// Dodaje nowego użytkownika do bazy danych
        /// </summary>
        /// <param name="user">Informacje o użytkowniku</param>
        /// <returns>Status</returns>
        public static Status UserAdd(User user)
        {
            var status = new Status(true);
            try
            {
                using (var session = NHibernateSessionManager.Instance.GetSession())
                    using (var transaction = session.BeginTransaction())
                    {
                        // Only the listed password, email and account type values with their salts
                        // and IVs are copied into a fresh User; anything else on the given object
                        // is not passed to SaveOrUpdate.
                        var userMap = new User { Password = user.Password, UserName = user.UserName, PasswordSalt = user.PasswordSalt, Email = user.Email,EmailSalt = user.EmailSalt, EmailIV = user.EmailIV, AccountType = user.AccountType, AccountTypeSalt = user.AccountTypeSalt, AccountTypeIV= user.AccountTypeIV };
                        session.SaveOrUpdate(userMap);
                        // Without Commit nothing is written; an exception before it disposes the
                        // transaction uncommitted and is reported as AddingUserFailed or a
                        // connection error.
                        transaction.Commit();
                    }
            }
            catch (Exception ex)
            {
                var baseException = ex.GetBaseException();
                if (baseException is SocketException)
                {
                    status.Message = Teksty.Bledy.Users.ConnectionError;
                    status.Details = baseException.Message;
                }
                else
                {
                    status.Message = Teksty.Bledy.Users.AddingUserFailed;
                    status.Details = ex.Message;
                }
                status.Success = false;
            }
            return status;
        }

        /// <summary>
        /// Sprawdza czy podane dane uwierzytelniające są prawidłowe.
        /// </summary>
        /// <param name="user">Informacje o użytkowniku</param>
        /// <param name="password">Hasło</param>
        /// <param name="credentialsAreCorrect">Informacja analizująca czy dane uwierzytelniające są prawidłowe</param>
        /// <returns>Status analizy danych</returns>
        public static Status UserCheckCredentials(User user, string password, out bool credentialsAreCorrect)
        {
            var status = new Status(true);
            credentialsAreCorrect = false;
            try
            {
                // A null user is not an error: the method returns success with
                // credentialsAreCorrect left false.
                if (user != null)
                {
                    var passSalt = user.Password;
                    var passwordSalt = user.PasswordSalt;
                    // Hashes the UTF-8 bytes of the supplied password with the user's PasswordSalt
                    // through DataEncryptor.GenerateHash; a null password makes GetBytes throw,
                    // which ends as PasswordCheckCredentialFailed rather than a false result.
                    var pass1 = DataEncryptor.GenerateHash(System.Text.Encoding.UTF8.GetBytes(password), passwordSalt);
                    // The stored Password bytes and the new hash are both encoded as Base64 and
                    // compared as strings; a result of 0 is taken as correct credentials.
                    credentialsAreCorrect = string.Compare(Convert.ToBase64String(passSalt), Convert.ToBase64String(pass1)) == 0;
                }
            }
            catch (Exception ex)
            {
                var baseException = ex.GetBaseException();
                if (baseException is SocketException)
                {
                    status.Message = Teksty.Bledy.Users.ConnectionError;
                    status.Details = baseException.Message;
                }
                else
                {
                    status.Message = Teksty.Bledy.Users.PasswordCheckCredentialFailed;
                    status.Details = ex.Message;
                }
                status.Success = false;
            }
            return status;
        }
    }
}
