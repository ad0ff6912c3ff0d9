/*
 * Holds a success flag, a message and error details, raising PropertyChanged only when a setter
 * receives a value different from the stored one. Every constructor chains to the parameterless
 * one and assigns through the setters. The StatusOperacji.Status constructor maps that object's
 * Success, Message and Details onto the three properties through the three-argument constructor.
 */
using System.ComponentModel;

namespace ElectronicFinancialStatements.ViewModels.SendingStatus
{
    public class SendingKasPackageStatus : INotifyPropertyChanged
    {
        #region PRIVATE_VARIABLES
        #endregion

        #region PUBLIC_EVENTS
        public event PropertyChangedEventHandler PropertyChanged;
        #endregion

        #region PUBLIC_PROPERTIES
        private bool _status;
        public bool Status
        {
            get
            {
                return _status;
            }
            set
            {
                if (_status != value)
                {
                    _status = value;
                    NotifyPropertyChanged("Status");
                }
            }
        }

        private string _message;
        public string Message
        {
            get
            {
                return _message;
            }
            set
            {
                // String.Compare handles nulls, so reassigning the same text or null over null
                // raises nothing. Changing between null and an empty string does raise an event.
                if (string.Compare(_message, value) != 0)
                {
                    _message = value;
                    NotifyPropertyChanged("Message");
                }
            }
        }

        private string _errorDetails;
        public string ErrorDetails
        {
            get
            {
                return _errorDetails;
            }
            set
            {
                if (string.Compare(_errorDetails, value) != 0)
                {
                    _errorDetails = value;
                    NotifyPropertyChanged("ErrorDetails");
                }
            }
        }
        #endregion

        #region PublicMethods
        public SendingKasPackageStatus()
        {
        }

        /// <summary>
        /// ErrorDetails is left null here. Use the three-argument constructor when details are
        /// available.
        /// </summary>
        public SendingKasPackageStatus(bool status, string message):this()
        {
            Status = status;
            Message = message;
        }

        public SendingKasPackageStatus(bool status, string message, string errorDetails)
            : this()
        {
            Status = status;
            Message = message;
            ErrorDetails = errorDetails;
        }

        /// <summary>
        /// Reads status.Success, Message and Details while chaining, so a null status throws
        /// NullReferenceException before any property is set.
        /// </summary>
        public SendingKasPackageStatus(StatusOperacji.Status status)
            : this(status.Success, status.Message, status.Details)
        {
        }
        #endregion

        #region PrivatePropertyChangedMethod
        private void NotifyPropertyChanged(string propertyName)
        {
            // A local copy keeps the null check and the invocation on the same delegate if
            // handlers change concurrently.
            var handler = PropertyChanged;
            if (handler == null) return;

            handler(this, new PropertyChangedEventArgs(propertyName));
        }
        #endregion
    }
}
