/*
 * Holds one dependency link as a plain record of the source form, the destination form and the
 * kind of dependency between them.
 */
namespace DostawcaDrukowProject.FormsDependency
{
	using System;

	using DostawcaDrukowProject.FormsDependency.Enums;
	using DostawcaDrukowProject.FormsDependency.Interfaces;

	public class FormsDependencyRegistryEntry : IFormsDependencyRegistryEntry
	{
		public Guid SourceFormId { get; set; }

		public Guid DestinationFormId { get; set; }

		public DependencyKind DependencyKind { get; set; }

		/// <summary>
		/// Copies its three arguments unchanged; the public setters allow them to change later.
		/// </summary>
		public FormsDependencyRegistryEntry(Guid sourceFormId, Guid destinationFormId, DependencyKind dependencyKind)
		{
			SourceFormId = sourceFormId;
			DestinationFormId = destinationFormId;
			DependencyKind = dependencyKind;
		}
	}
}
