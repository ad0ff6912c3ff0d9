/*
 * Keeps an in-memory list of directed links between forms and answers lookups over it. Each link
 * is a source id, a destination id and a kind, either get-value or set-value. The four public
 * register and unregister methods fix the kind and pass the call to the private Register and
 * Unregister. Those two return a Status rather than throwing: any exception is caught and its
 * message copied into the Status. Contains, GetBySource and GetByDestination all read the same
 * list.
 */
namespace DostawcaDrukowProject.FormsDependency
{
	using System;
	using System.Collections.Generic;
	using System.Linq;

	using StatusOperacji;

	using DostawcaDrukowProject.FormsDependency.Enums;
	using DostawcaDrukowProject.FormsDependency.Interfaces;
	using DostawcaDrukowProject.Texts;

	public class FormsDependencyRegistry : IFormsDependencyRegistry
	{
		/// <summary>
		/// Holds at most one entry per source, destination and kind, because Register checks
		/// Contains before adding.
		/// </summary>
		readonly List<FormsDependencyRegistryEntry> _registryEntries;

		public FormsDependencyRegistry()
		{
			_registryEntries = new List<FormsDependencyRegistryEntry>();
		}

		Status Register(Guid sourceFormId, Guid destinationFormId, DependencyKind dependencyKind)
		{
			var status = new Status(true);

			try
			{
				// A form cannot depend on itself, so this returns a failed Status with a message
				// and adds nothing.
				if (sourceFormId == destinationFormId)
				{
					status.Success = false;
					status.Message = Errors.Error_FormsDependency_SourceShouldBeDifferentFromDestination;

					return status;
				}

				// A duplicate is not an error: the Status stays successful and nothing is added,
				// so registering the same link twice leaves one entry.
				if (Contains(sourceFormId, destinationFormId, dependencyKind))
				{
					return status;
				}

				_registryEntries.Add(new FormsDependencyRegistryEntry(sourceFormId, destinationFormId, dependencyKind));
			}
			catch (Exception exc)
			{
				status.Success = false;
				status.Message = exc.Message;
			}

			return status;
		}

		public Status Clear()
		{
			var status = new Status(true);

			try
			{
				_registryEntries.Clear();

				// Checks the list after clearing, and reports a failure if any entry is still
				// there.
				if (_registryEntries.Any())
				{
					status.Success = false;
					status.Message = Errors.Error_FormsDependency_RegistryClearing;
				}
			}
			catch (Exception exc)
			{
				status.Success = false;
				status.Message = exc.Message;
			}

			return status;
		}

		public IEnumerable<IFormsDependencyRegistryEntry> GetBySource(Guid sourceFormId, DependencyKind dependencyKind)
		{
			// The result is lazy: the filter runs only when the caller enumerates it, so it
			// reflects entries added or removed before that point.
			return _registryEntries.Where(x => x.SourceFormId == sourceFormId && x.DependencyKind == dependencyKind);
		}

		public IEnumerable<IFormsDependencyRegistryEntry> GetByDestination(Guid destinationFormId, DependencyKind dependencyKind)
		{
			return _registryEntries.Where(x => x.DestinationFormId == destinationFormId && x.DependencyKind == dependencyKind);
		}

		public bool Contains(Guid sourceFormId, Guid destinationFormId, DependencyKind dependencyKind)
		{
			return _registryEntries.Any(x => x.SourceFormId == sourceFormId && x.DestinationFormId == destinationFormId && x.DependencyKind == dependencyKind);
		}

		Status Unregister(Guid sourceFormId, Guid destinationFormId, DependencyKind dependencyKind)
		{
			var status = new Status(true);

			try
			{
				// Removes every matching entry; if nothing matches, the Status still reports
				// success.
				_registryEntries.RemoveAll(x => x.SourceFormId == sourceFormId && x.DestinationFormId == destinationFormId && x.DependencyKind == dependencyKind);

				// Confirms the removal; any match that remains turns the result into a failure.
				if (Contains(sourceFormId, destinationFormId, dependencyKind))
				{
					status.Success = false;
					status.Message = Errors.Error_FormsDependency_NotAllRemoved;
				}
			}
			catch (Exception exc)
			{
				status.Success = false;
				status.Message = exc.Message;
			}

			return status;
		}

		public Status RegisterGetValueDependency(Guid sourceFormId, Guid destinationFormId)  { return Register(sourceFormId, destinationFormId, DependencyKind.GET_VALUE); }

		public Status RegisterSetValueDependency(Guid sourceFormId, Guid destinationFormId)  { return Register(sourceFormId, destinationFormId, DependencyKind.SET_VALUE); }

		public Status UnregisterGetValueDependency(Guid sourceFormId, Guid destinationFormId)  { return Unregister(sourceFormId, destinationFormId, DependencyKind.GET_VALUE); }

		public Status UnregisterSetValueDependency(Guid sourceFormId, Guid destinationFormId)  { return Unregister(sourceFormId, destinationFormId, DependencyKind.SET_VALUE); }
	}
}
