using BazaKontrahentowProject.Interfaces;
using NHibernate.Event;
using System;
using System.Threading;
using System.Threading.Tasks;

namespace BazaKontrahentowProject.Listeners
{
    /// <summary>
    /// Nadaje nowemu rekordowi identyfikator RowGuid, jeżeli go jeszcze nie ma.
    /// </summary>
    public class RowGuidListener : IPreInsertEventListener
    {
        public bool OnPreInsert(PreInsertEvent @event)
        {
            // A RowGuid that is already set is kept. Only a null or empty one is replaced.
            if (@event.Entity is IAddRowGuid entity && string.IsNullOrEmpty(entity.RowGuid))
            {
                entity.RowGuid = Guid.NewGuid().ToString();
                // Copied into State as well, since the insert is built from it.
                ListenerHelper.SetState(@event.Persister, @event.State, nameof(IAddRowGuid.RowGuid), entity.RowGuid);
            }
            return false;
        }

        public Task<bool> OnPreInsertAsync(PreInsertEvent @event, CancellationToken cancellationToken)
        {
            return Task.FromResult(OnPreInsert(@event));
        }
    }
}
