using WPFMessages.Enums;

namespace WPFMessages.Entities
{
    /// <summary>
    /// What the user chose in a message window.
    /// </summary>
    public class Response
    {
        public ResponseEnum ResponseEnum { get; set; }

        /// <summary>
        /// State of the "remind me later" box, when the window shows it.
        /// </summary>
        public bool RemindMeLater { get; set; }

        public Response()
        {
        }

        public Response(ResponseEnum responseEnum)
        {
            ResponseEnum = responseEnum;
        }
    }
}
