using BazaKontrahentowProject.Interfaces;
using NHibernate.Event;
using System;
using System.Threading;
using System.Threading.Tasks;

namespace BazaKontrahentowProject.Listeners
{
    /// <summary>
    /// Zapisuje czas dodania nowego rekordu i czas każdej modyfikacji.
    /// </summary>
    public class DataDodaniaModyfikacjiListener : IPreInsertEventListener, IPreUpdateEventListener
    {
        public bool OnPreInsert(PreInsertEvent @event)
        {
            if (@event.Entity is IModifyTimeRegistrable entity)
            {
                entity.DataDodania = DateTime.Now;
                // NHibernate writes the row from the event's State array, not from the entity, so
                // the value is copied there too. Setting only the property would leave the column
                // unchanged.
                ListenerHelper.SetState(@event.Persister, @event.State, nameof(IModifyTimeRegistrable.DataDodania), entity.DataDodania);
            }
            // False lets the insert go ahead; true would cancel it.
            return false;
        }

        public bool OnPreUpdate(PreUpdateEvent @event)
        {
            if (@event.Entity is IModifyTimeRegistrable entity)
            {
                entity.DataModyfikacji = DateTime.Now;
                ListenerHelper.SetState(@event.Persister, @event.State, nameof(IModifyTimeRegistrable.DataModyfikacji), entity.DataModyfikacji);
            }
            return false;
        }

        public Task<bool> OnPreInsertAsync(PreInsertEvent @event, CancellationToken cancellationToken)
        {
            // Runs the synchronous handler on the calling thread; the token is not observed.
            return Task.FromResult(OnPreInsert(@event));
        }

        public Task<bool> OnPreUpdateAsync(PreUpdateEvent @event, CancellationToken cancellationToken)
        {
            return Task.FromResult(OnPreUpdate(@event));
        }
    }
}
