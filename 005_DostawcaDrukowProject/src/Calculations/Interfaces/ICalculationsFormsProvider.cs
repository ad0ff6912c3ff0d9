/*
 * Declares the central access point for a package's forms. Lookups return opened forms by form
 * Guid, version, Druk or package form id. It also covers recalculating and saving all forms and a
 * registry of get-value and set-value dependencies between forms. The JPK proxies are settable, so
 * this object holds that state for any code that reaches it. Calculation can be paused with
 * SuspendCalculations, alongside two resume methods: ResumeCalculations and
 * ResumeCalculationsWithForce.
 */
using System;
using System.Collections.Generic;
using BazaKontrahentowProject.Entities;
using BazaKontrahentowProject.Proxy;
using DostawcaDrukowProject.Entities;
using DostawcaDrukowProject.FormsDependency.Enums;
using DostawcaDrukowProject.FormsDependency.Interfaces;
using DrukProject;
using DrukProject.ElectronicFinancialStatements.Enums;
using DrukProject.Entities.Package;
using DrukProject.Interfejsy;
using StatusOperacji;

namespace DostawcaDrukowProject.Calculations.Interfaces
{
    /// <summary>
    /// Pozwala na dostęp do wszystkich formularzy druków oraz wykonywania akcji odwołujących się do kilku formularzy jednocześnie.
    /// </summary>
    public interface ICalculationsFormsProvider
    {
        Status PrzeliczWszystkieDruki();

        /// <summary>
        /// GetBaseForms overloads return a sequence of ICalculationOpenedForm, while GetBaseForm
        /// overloads return a single OtwartyDruk. Every lookup reports its outcome through an out
        /// Status.
        /// </summary>
        IEnumerable<ICalculationOpenedForm> GetBaseForms(Guid formId, out Status status);

        IEnumerable<ICalculationOpenedForm> GetBaseForms(Guid formId, int formVersion, out Status status);

        /// <summary>
        /// Here formVersion is a nullable int, unlike the int parameter of the overload above.
        /// </summary>
        IEnumerable<ICalculationOpenedForm> GetBaseForms(Druk form, Guid formId, int? formVersion, out Status status);

        IEnumerable<ICalculationOpenedForm> GetBaseForms(Druk form, Guid formId, out Status status);

        OtwartyDruk GetBaseForm(Druk form, out Status status);

        OtwartyDruk GetBaseForm(Druk form, Guid formId, int? formVersion, out Status status);

        OtwartyDruk GetBaseForm(Druk form, Guid formId, out Status status);

        OtwartyDruk GetOpenedFormByPackageFormId(Guid packageFormId, out Status status);

        IEnumerable<ICalculationOpenedForm> GetFormsWithAdditionalInformation(out Status status);

        /// <summary>
        /// These four methods mirror IFormsDependencyRegistry. The dependency kind is fixed by the
        /// method name, not passed as a DependencyKind, while the two queries below do take a
        /// DependencyKind.
        /// </summary>
        Status RegisterGetValueFormsDependency(Guid sourceFormId, Guid destinationFormId);

        Status RegisterSetValueFormsDependency(Guid sourceFormId, Guid destinationFormId);

        Status UnregisterGetValueFormsDependency(Guid sourceFormId, Guid destinationFormId);

        Status UnregisterSetValueFormsDependency(Guid sourceFormId, Guid destinationFormId);

        IEnumerable<IFormsDependencyRegistryEntry> GetFormsDependencyBySource(Guid sourceFormId, DependencyKind dependencyKind);

        IEnumerable<IFormsDependencyRegistryEntry> GetFormsDependencyByDestination(Guid destinationFormId, DependencyKind dependencyKind);

        ZestawienieJPKFAProxy ZestawienieJPKFAProxy { get; set; }

        JPK_PKPiRProxy JPK_PKPiRProxy { get; set; }

        JPK_EWPProxy JPK_EWPProxy { get; set; }

        bool LoadPackagesInSilentMode { get; set; }

        IGeneralFormsContainer GetFormsContainer();

        Status SaveFormsData();

        /// <summary>
        /// Suspend and both resume methods return void, so they report no Status to the caller.
        /// </summary>
        void SuspendCalculations();

        void ResumeCalculations();

        void ResumeCalculationsWithForce();
    }
}
