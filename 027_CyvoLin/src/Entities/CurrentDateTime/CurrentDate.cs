/*
 * Holds the time service's deserialized reply: a success flag, a nested Response carrying the
 * date, and an optional error code and message. Json.NET fills it through the public setters, and
 * DateTimeProvider reads these four values to decide between the server date and the local clock.
 */
using System.Runtime.CompilerServices;

namespace CyvoLin.Entities.CurrentDateTime
{
    public class CurrentDate
    {
        /// <summary>
        /// False marks the reply as failed even when a date is present.
        /// </summary>
        public bool Status
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return status;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                status = value;
            }
        }

        public Response Response
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return response;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                response = value;
            }
        }

        /// <summary>
        /// When set, it is placed at the start of the failure details; null means the reply gave no
        /// code.
        /// </summary>
        public int? ErrorCode
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return errorCode;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                errorCode = value;
            }
        }

        /// <summary>
        /// Appended to the failure details whenever the reply is rejected.
        /// </summary>
        public string Message
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return message;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                message = value;
            }
        }

        private bool status;

        private Response response;

        private int? errorCode;

        private string message;
    }
}
