/*
 * Returned by DateTimeProvider: the status of the attempt to read the server time, together with
 * the date and time the caller should use.
 */
using System;
using System.Runtime.CompilerServices;
using StatusOperacji;

namespace CyvoLin.Entities
{
    public class DateTimeResult
    {
        /// <summary>
        /// Success is false whenever CurrentDateTime came from the local clock; Message and Details
        /// then describe why.
        /// </summary>
        public Status StatusGettingDateFromServer
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return statusGettingDateFromServer;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                statusGettingDateFromServer = value;
            }
        }

        /// <summary>
        /// Filled by DateTimeProvider on both paths, so it holds a value either way.
        /// </summary>
        public DateTime? CurrentDateTime
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return currentDateTime;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                currentDateTime = value;
            }
        }

        private Status statusGettingDateFromServer;

        private DateTime? currentDateTime;
    }
}
