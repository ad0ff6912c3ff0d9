using BazaKontrahentowProject.Interfaces;
using NHibernate.Event;
using System;
using System.Threading;
using System.Threading.Tasks;

namespace BazaKontrahentowProject.Listeners
{
    /// <summary>
    /// Rekordy usuwane są tylko oznaczane (ISoftDeletable.IsDeleted). Rekord już oznaczony jako usunięty nie jest dalej
    /// zmieniany: jego aktualizacja zostaje pominięta. Nowy rekord zapisuje się bez zmian.
    /// </summary>
    public class SoftDeleteListener : IPreInsertEventListener, IPreUpdateEventListener
    {
        public bool OnPreInsert(PreInsertEvent @event)
        {
            return false;
        }

        public bool OnPreUpdate(PreUpdateEvent @event)
        {
            if (!(@event.Entity is ISoftDeletable) || @event.OldState == null)
                return false;
            int index = Array.IndexOf(@event.Persister.PropertyNames, nameof(ISoftDeletable.IsDeleted));
            return index >= 0 && true.Equals(@event.OldState[index]) && true.Equals(@event.State[index]);
        }

        public Task<bool> OnPreInsertAsync(PreInsertEvent @event, CancellationToken cancellationToken)
        {
            return Task.FromResult(OnPreInsert(@event));
        }

        public Task<bool> OnPreUpdateAsync(PreUpdateEvent @event, CancellationToken cancellationToken)
        {
            return Task.FromResult(OnPreUpdate(@event));
        }
    }
}
