// Stand-in for NHibernate.Validator (not served): the listener that refuses to insert or update an invalid entity.
using System.Threading;
using System.Threading.Tasks;
using NHibernate.Event;
using NHibernate.Validator.Engine;

namespace NHibernate.Validator.Event
{
    public class ValidatePreInsertEventListener : IPreInsertEventListener, IPreUpdateEventListener
    {
        private readonly ValidatorEngine engine;

        public ValidatePreInsertEventListener(ValidatorEngine engine)
        {
            this.engine = engine;
        }

        private void Validate(object entity, string entityName)
        {
            var invalid = engine.Validate(entity);
            if (invalid.Length > 0)
                throw new InvalidStateException(invalid, entityName);
        }

        public bool OnPreInsert(PreInsertEvent @event)
        {
            Validate(@event.Entity, @event.Persister.EntityName);
            return false;
        }

        public bool OnPreUpdate(PreUpdateEvent @event)
        {
            Validate(@event.Entity, @event.Persister.EntityName);
            return false;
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
