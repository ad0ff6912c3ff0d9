using NHibernate.Persister.Entity;
using System;

namespace BazaKontrahentowProject.Listeners
{
    internal static class ListenerHelper
    {
        /// <summary>
        /// Ustawia wartość właściwości w stanie, który NHibernate zapisze do bazy (tablica stanu zdarzenia).
        /// </summary>
        public static void SetState(IEntityPersister persister, object[] state, string propertyName, object value)
        {
            int index = Array.IndexOf(persister.PropertyNames, propertyName);
            if (index >= 0 && state != null)
                state[index] = value;
        }
    }
}
