namespace StatusOperacji
{
    /// <summary>
    /// The outcome of an operation: whether it succeeded, a message for the user and the details behind it.
    /// </summary>
    [System.Serializable]
    public class Status
    {
        public bool Success { get; set; }

        public string Message { get; set; }

        public string Details { get; set; }

        public Status() : this(false)
        {
        }

        public Status(bool success) : this(success, string.Empty)
        {
        }

        public Status(bool success, string message) : this(success, message, string.Empty)
        {
        }

        public Status(bool success, string message, string details)
        {
            Success = success;
            Message = message;
            Details = details;
        }
    }
}
