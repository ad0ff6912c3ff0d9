/*
 * Carries the date part of the reply; a null Date makes DateTimeProvider reject the reply and use
 * the local clock.
 */
using System;
using System.Runtime.CompilerServices;

namespace CyvoLin.Entities.CurrentDateTime
{
    public class Response
    {
        public DateTime? Date
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return date;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                date = value;
            }
        }

        private DateTime? date;
    }
}
