/*
 * Keeps a queue of opened forms with pending changes, one entry per opened-form identifier, and
 * tells listeners when entries are added. Add registers a form and ignores ones already present,
 * while GetAndRemove drains entries in insertion order and the private filter removes them by
 * opened-form or base-form id. Removals never raise the notification.
 */
using DostawcaDrukowProject.Calculations.Interfaces;
using DostawcaDrukowProject.Texts;
using DrukProject;
using StatusOperacji;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;


namespace DostawcaDrukowProject.Calculations.FormsChanges
{
    public class FormsChangesRegistry
    {
        /// <summary>
        /// EVENTS
        /// </summary>
        public event EventHandler NewChangesHaveAppeared;


        /// <summary>
        /// COLLECTIONS
        /// </summary>
        private readonly ObservableCollection<FormsChangesRegistryEntry> ObservableCollectionEntries;


        /// <summary>
        /// CONSTRUCTORS
        /// </summary>
        public FormsChangesRegistry()
        {
            ObservableCollectionEntries = new ObservableCollection<FormsChangesRegistryEntry>();
            ObservableCollectionEntries.CollectionChanged += this.OnObservableCollectionChanged;
        }


        /// <summary>
        /// EVENTS METHODS
        /// </summary>
        private void OnObservableCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Only additions carry NewItems; removals leave it null, so draining the registry
            // raises no event.
            if (e.NewItems != null)
            {
                // Copying the handler to a local stops an unsubscribe between the null check and
                // the call from causing a null invocation.
                EventHandler @event = this.NewChangesHaveAppeared;

                if (@event != null)
                {
                    @event(this, EventArgs.Empty);
                }
            }
        }


        /// <summary>
        /// CONDITIONAL METHODS
        /// </summary>
        public bool AreThereFormChanges()
        {
            return ObservableCollectionEntries == null ? false : ObservableCollectionEntries.Any();
        }
        
        
        /// <summary>
        /// PUBLIC METHODS
        /// </summary>
        public Status Add(ICalculationOpenedForm openedForm)
        {
            Status result = new Status(true);
            if (openedForm == null)
            {
                result.Success = false;
                result.Message = Errors.Error_FormsChanges_RegisteringNullOpenedForm;
                return result;
            }
            else if (this.Contains(openedForm.IdentyfikatorDruku))
            {
                return result;
            }
            ObservableCollectionEntries.Add(new FormsChangesRegistryEntry(openedForm));
            return result;
        }

        public bool Contains(Guid openedFormId)
        {
            return ObservableCollectionEntries.Any(x => x.OpenedForm.IdentyfikatorDruku == openedFormId);
        }

        public FormsChangesRegistryEntry GetAndRemove()
        {
            // On an empty registry this returns null and removes nothing.
            FormsChangesRegistryEntry entry = ObservableCollectionEntries.FirstOrDefault();
            if (entry != null)
            {
                ObservableCollectionEntries.Remove(entry);
            }
            return entry;
        }

        private IEnumerable<FormsChangesRegistryEntry> GetAndRemoveEntries(Guid id, bool isBase)
        {
            IEnumerable<FormsChangesRegistryEntry> filteredEntries = null;
            // A base id matches every opened copy sharing that Druk.Id, so several entries may
            // return; an opened-form id matches at most one.
            if (isBase)
            {
                // ToList snapshots the matches so removing them below does not change the
                // collection mid-enumeration, and the returned sequence keeps them.
                filteredEntries = ObservableCollectionEntries.Where(x => x.OpenedForm.Druk.Id == id).ToList();
            }
            else
            {
                filteredEntries = ObservableCollectionEntries.Where(x => x.OpenedForm.IdentyfikatorDruku == id).ToList();
            }

            if (filteredEntries != null && filteredEntries.Any())
            {
                filteredEntries.ToList().ForEach(x => ObservableCollectionEntries.Remove(x));
            }
            return filteredEntries;
        }

        public FormsChangesRegistryEntry GetAndRemoveByOpenedFormId(Guid openedFormId)
        {
            // Because ids are unique, this yields the one match or null.
            return this.GetAndRemoveEntries(openedFormId, false).SingleOrDefault();
        }

        public IEnumerable<FormsChangesRegistryEntry> GetAndRemoveByBaseFormId(Guid baseFormId)
        {
            // Returns an empty sequence, not null, when nothing matches.
            return this.GetAndRemoveEntries(baseFormId, true);
        }
    }
}
