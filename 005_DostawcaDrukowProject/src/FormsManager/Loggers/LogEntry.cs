/*
 * Holds one log record as three independently settable properties: a boolean status, a message and
 * details, each stored in its own private field.
 */
namespace DostawcaDrukowProject.FormsManager.Loggers
{
    public class LogEntry
    {
        private bool _Status;
        public bool Status
        {
            get { return _Status; }
            set { _Status = value; }
        }

        private string _Message;
        public string Message
        {
            get { return _Message; }
            set { _Message = value; }
        }

        private string _Details;
        public string Details
        {
            get { return _Details; }
            set { _Details = value; }
        }
    }
}
