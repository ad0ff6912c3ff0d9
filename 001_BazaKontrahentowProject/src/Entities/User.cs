/*
 * Stores an application user as an NHibernate entity whose sensitive fields are kept as byte
 * arrays: the password as a salted hash, and the e-mail and account type as encrypted text, each
 * with its own salt and IV. PasswordEncoded hashes on write. EmailEncrypted and
 * AccountTypeEncrypted encrypt on write, creating any missing salt or IV, and decrypt again on
 * every read. Failures are shown through ErrorWindow and leave the stored bytes null or the read
 * value empty. Static helpers find users by id, name or e-mail, and CheckIfEntityExist opens its
 * own session to test whether an id is present.
 */
using BazaKontrahentowProject.Entities.Helpers;
using BazaKontrahentowProject.Interfaces;
using ClassExtensionProject;
using ExceptionExtensionProject;
using NHibernate;
using NHibernate.Linq;
using StatusOperacji;
using System;
using System.Linq;
using System.Text;
using System.ComponentModel;

namespace BazaKontrahentowProject.Entities
{
    public class User : INotifyPropertyChanged, IAddRowGuid
    {
        private int version;
        private int id;
        private string rowGuid;
        private string userName;

        public virtual int Version
        {
            get { return version; }
            set
            {
                if (version != value)
                {
                    version = value;
                    NotifyPropertyChanged(this, "Version");
                }
            }
        }
        public virtual int Id
        {
            get { return id; }
            set
            {
                if (id != value)
                {
                    id = value;
                    NotifyPropertyChanged(this, "Id");
                }
            }
        }

        public virtual string RowGuid
        {
            get { return rowGuid; }
            set
            {
                if (rowGuid != value)
                {
                    rowGuid = value;
                    NotifyPropertyChanged(this, "RowGuid");
                }
            }
        }
        public virtual string UserName
        {
            get { return userName; }
            set
            {
                if (userName != value)
                {
                    userName = value;
                    NotifyPropertyChanged(this, "UserName");
                }
            }
        }
        /// <summary>
        /// Holds the salted hash produced by PasswordEncoded, not the password text; assigning it
        /// directly stores bytes without hashing.
        /// </summary>
        public virtual byte[] Password { get; set; }
        /// <summary>
        /// Write-only, so the plain password cannot be read back. Null or empty input clears
        /// Password. The salt is created on first use as 32 random bytes and reused for every later
        /// password, so a changed password keeps the same salt.
        /// </summary>
        public virtual string PasswordEncoded
        {
            set
            {
                byte[] hashedPassword = null;
                if (string.IsNullOrEmpty(value) == false)
                {
                    try
                    {
                        var encoder = new UTF8Encoding();
                        byte[] typedPasswordBytes = encoder.GetBytes(value);
                        //generuj sól hasła, tylko wtedy jak jej nie ma
                        if (this.PasswordSalt == null || this.PasswordSalt.Length == 0)
                        {
                            PasswordSalt = DataEncryptor.GenerateBytes(32);
                        }
                        // The hash covers the UTF-8 bytes of the text combined with the current
                        // PasswordSalt, so checking a password later needs that same stored salt.
                        hashedPassword = DataEncryptor.GenerateHash(typedPasswordBytes, PasswordSalt);
                    }
                    catch (Exception exe)
                    {
                        // On failure Password ends up null, but a salt generated just before the
                        // error stays in PasswordSalt.
                        hashedPassword = null;
                        ErrorWindow.Show(Teksty.Bledy.Users.PasswordDecriptionFailed, exe.ErrorInfo());
                    }
                }
                this.Password = hashedPassword;
            }
        }

        public virtual byte[] PasswordSalt { get; set; }

        public virtual byte[] Email { get; set; }

        public virtual string EmailEncrypted
        {
            get
            {
                string decryptedEmail = string.Empty;
                if ((this.Email != null) && (this.Email.Length > 0))
                {
                    try
                    {
                        // The stored bytes are the UTF-8 form of the string EncryptData returned,
                        // so they are turned back into that string before decrypting with the
                        // stored salt and IV.
                        decryptedEmail = DataEncryptor.DecryptData(Encoding.UTF8.GetString(this.Email), this.EmailSalt, this.EmailIV);
                    }
                    catch (Exception exc)
                    {
                        // A decryption error yields an empty string instead of an exception, after
                        // the error window is shown, so callers see the same result as for a user
                        // with no e-mail.
                        decryptedEmail = string.Empty;
                        ErrorWindow.Show(Teksty.Bledy.Users.EmailDecryptionError, exc.ErrorInfo());
                    }
                }
                return decryptedEmail;
            }
            set
            {
                string encryptedEmail = null;
                if (string.IsNullOrEmpty(value) == false)
                {
                    try
                    {
                        //generuj sól tylko jeśli jej nie ma
                        if (this.EmailSalt == null || this.EmailSalt.Length == 0)
                        {
                            // Salt and IV are 16 random bytes each and are created only when
                            // absent. They are kept afterwards, so encrypting a new address reuses
                            // them.
                            this.EmailSalt = DataEncryptor.GenerateBytes(16);
                        }
                        if (this.EmailIV == null || this.EmailIV.Length == 0)
                        {
                            this.EmailIV = DataEncryptor.GenerateBytes(16);
                        }

                        if ((this.EmailSalt != null) && (this.EmailSalt.Length > 0) && (this.EmailIV != null) && (this.EmailIV.Length > 0))
                        {
                            encryptedEmail = DataEncryptor.EncryptData(value, this.EmailSalt, this.EmailIV);
                        }
                    }
                    catch (Exception exc)
                    {
                        encryptedEmail = null;
                        ErrorWindow.Show(Teksty.Bledy.Users.EmailEncryptionError, exc.ErrorInfo());
                    }
                }

                // Null or empty input, or an encryption failure, stores null in Email. For
                // example, assigning "" clears it and the getter then returns an empty string.
                // PropertyChanged is raised in every case.
                if (string.IsNullOrEmpty(encryptedEmail) == false)
                {
                    this.Email = Encoding.UTF8.GetBytes(encryptedEmail);
                }
                else
                {
                    this.Email = null;
                }
                NotifyPropertyChanged(this, "EmailEncrypted");
            }
        }

        public virtual byte[] EmailSalt { get; set; }
        public virtual byte[] EmailIV { get; set; }

        public virtual byte[] AccountType { get; set; }

        /// <summary>
        /// Uses the same scheme as EmailEncrypted, with its salt and IV kept in the separate
        /// AccountTypeSalt and AccountTypeIV fields.
        /// </summary>
        public virtual string AccountTypeEncrypted
        {
            get
            {
                string decryptedSettingType = string.Empty;
                if ((this.AccountType != null) && (this.AccountType.Length > 0))
                {
                    try
                    {
                        decryptedSettingType = DataEncryptor.DecryptData(Encoding.UTF8.GetString(this.AccountType), this.AccountTypeSalt, this.AccountTypeIV);
                    }
                    catch (Exception exc)
                    {
                        decryptedSettingType = string.Empty;
                        ErrorWindow.Show(Teksty.Bledy.Users.AccountTypeDecryptionError, exc.ErrorInfo());
                    }
                }
                return decryptedSettingType;
            }
            set
            {
                string encryptedSettingType = null;
                if (string.IsNullOrEmpty(value) == false)
                {
                    try
                    {
                        //generuj sól tylko jeśli jej nie ma
                        if (this.AccountTypeSalt == null || this.AccountTypeSalt.Length == 0)
                        {
                            this.AccountTypeSalt = DataEncryptor.GenerateBytes(16);
                        }
                        if (this.AccountTypeIV == null || this.AccountTypeIV.Length == 0)
                        {
                            this.AccountTypeIV = DataEncryptor.GenerateBytes(16);
                        }

                        if ((this.AccountTypeSalt != null) && (this.AccountTypeSalt.Length > 0) && (this.AccountTypeIV != null) && (this.AccountTypeIV.Length > 0))
                        {
                            encryptedSettingType = DataEncryptor.EncryptData(value, this.AccountTypeSalt, this.AccountTypeIV);
                        }
                    }
                    catch (Exception exc)
                    {
                        encryptedSettingType = null;
                        ErrorWindow.Show(Teksty.Bledy.Users.AccountTypeEncryptionError, exc.ErrorInfo());
                    }
                }

                if (string.IsNullOrEmpty(encryptedSettingType) == false)
                {
                    this.AccountType = Encoding.UTF8.GetBytes(encryptedSettingType);
                }
                else
                {
                    this.AccountType = null;
                }
                NotifyPropertyChanged(this, "AccountTypeEncrypted");
            }
        }

        /// <summary>
        /// Read-only and recomputed on each access by decrypting AccountType. Enum.TryParse is
        /// case-sensitive here; on failure it leaves default(AccountType), the value 0, so an unset
        /// or undecryptable type maps to that default.
        /// </summary>
        public virtual Enums.AccountType AccountTypeEnum
        {
            get
            {
                Enums.AccountType accounType = new Enums.AccountType();
                Enum.TryParse(this.AccountTypeEncrypted, out accounType);
                return accounType;

            }
        }

        public virtual byte[] AccountTypeSalt { get; set; }
        public virtual byte[] AccountTypeIV { get; set; }

        //Powiadomienie o zmianie pola
        public virtual event PropertyChangedEventHandler PropertyChanged;

        void NotifyPropertyChanged(object sender, string propertyName)
        {
            if (this.PropertyChanged != null)
            {
                this.PropertyChanged(sender, new PropertyChangedEventArgs(propertyName));
            }
        }

        #region BazaDanych
        //metoda pobiera użytkowników istniejących w bazie danych    
        public static System.Collections.Generic.IEnumerable<User> GetAll(ISession session)
        {
            // Returns a LINQ query that has not run yet; it executes when enumerated, so the
            // session must still be open at that point.
            return from user in session.Query<User>()
                   select user;
        }

        //metoda zwraca użytkownika o podanym id
        public static User GetUserById(int idUser, ISession session)
        {
            return (from user in session.Query<User>()
                    where user.Id == idUser
                    select user).FirstOrDefault();
        }

        //metoda zwraca użytkownika o podanej nazwie
        public static User GetUserByName(string name, ISession session)
        {
            // Exact match on the stored name. Returns null when there is none; with duplicate
            // names, whichever row the database returns first.
            return (from user in session.Query<User>()
                    where user.UserName == name
                    select user).FirstOrDefault();
        }

        //metoda zwraca użytkownika o podanym adresie e-mail
        public static User GetUserByEmail(string email, ISession session)
        {
            // AsEnumerable moves filtering into memory, because the e-mail is stored encrypted and
            // can only be compared after decryption. The user table is queried and each user is
            // decrypted in turn until one matches, and each failed decryption shows an error
            // window. The comparison is exact and case-sensitive.
            return (from user in session.Query<User>().AsEnumerable()
                    where user.EmailEncrypted == email
                    select user).FirstOrDefault();
        }

        //sprawdz czy istnieje użytkownik o danym PK w bazie
        public static Status CheckIfEntityExist(int idUser)
        {
            Status status = new Status(false);
            try
            {
                // Takes its own session from NHibernateSessionManager rather than a caller's.
                // Nothing is written, and the transaction is disposed without a commit.
                using (ISession session = NHibernateSessionManager.Instance.GetSession())
                {
                    using (ITransaction transaction = session.BeginTransaction())
                    {
                        if (GetUserById(idUser, session) != null)
                        {
                            status.Success = true;
                        }
                        else
                        {
                            status.Message = string.Format("Użytkownik o id {0} nie został znaleziony.", idUser);
                        }
                    }
                }
            }
            catch (Exception exc)
            {
                // Any exception, for example a failed connection, is folded into the returned
                // Status as Success false with the exception's message instead of propagating.
                status.Success = false;
                status.Message = exc.Message;
            }
            return status;
        }
        #endregion
    }
}
