/*
 * Base for API responses: it carries an error "code" and "message" and formats them as text for
 * display or logging.
 */
using RestSharp.Deserializers;

namespace CheckingVatStatus.Entitites
{
    public class ResponseException
    {
        [DeserializeAs(Name = "code")]
        public string Code { get; set; }
        [DeserializeAs(Name = "message")]
        public string Message { get; set; }

        /// <summary>
        /// Gives "X - Y" for Code "X" and Message "Y", or just Code when Message is null or empty.
        /// This can return null if both are null.
        /// </summary>
        public override string ToString()
        {
            if (string.IsNullOrEmpty(Message))
            {
                return Code; 
            }
            return Code + " - " + Message;
        }
    }
}
