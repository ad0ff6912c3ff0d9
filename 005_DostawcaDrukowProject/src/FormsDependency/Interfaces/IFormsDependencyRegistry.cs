/*
 * Declares a registry of directed dependencies between forms, each entry pairing a source and a
 * destination form Guid with a DependencyKind. Registering and removing are split by kind into
 * separate methods returning a Status. Queries take the kind as an argument and search from either
 * end.
 */
using System;
using System.Collections.Generic;
using DostawcaDrukowProject.FormsDependency.Enums;
using StatusOperacji;

namespace DostawcaDrukowProject.FormsDependency.Interfaces
{
    public interface IFormsDependencyRegistry
    {
        Status RegisterGetValueDependency(Guid sourceFormId, Guid destinationFormId);

        Status RegisterSetValueDependency(Guid sourceFormId, Guid destinationFormId);

        Status UnregisterGetValueDependency(Guid sourceFormId, Guid destinationFormId);

        Status UnregisterSetValueDependency(Guid sourceFormId, Guid destinationFormId);

        IEnumerable<IFormsDependencyRegistryEntry> GetBySource(Guid sourceFormId, DependencyKind dependencyKind);

        IEnumerable<IFormsDependencyRegistryEntry> GetByDestination(Guid destinationFormId, DependencyKind dependencyKind);
    }

    public interface IFormsDependencyRegistryEntry
    {
        Guid SourceFormId { get; set; }

        Guid DestinationFormId { get; set; }

        DependencyKind DependencyKind { get; set; }
    }
}
