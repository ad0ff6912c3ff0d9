using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Xml.Serialization;
using DostawcaDrukowProject.Calculations.Interfaces;
using DostawcaDrukowProject.Helpers;
using DrukProject;
using DrukProject.ElectronicFinancialStatements.AdditionalDocuments;
using DrukProject.ElectronicFinancialStatements.Enums;
using DrukProject.ElectronicFinancialStatements.ExternalAdditionalFilesToAttach;
using DrukProject.ElectronicFinancialStatements.FilesInfo;
using DrukProject.ElectronicFinancialStatements.Formulas;
using DrukProject.ElectronicFinancialStatements.SignaturesInformation;
using StatusOperacji;

namespace DostawcaDrukowProject.Calculations.Helpers
{
    /// <summary>
    /// The opened form's generation jobs as they run inside an isolated domain: each creates the form's calculations
    /// object there (from the calculations assembly in the form's folder) and calls it.
    /// </summary>
    public class OtwartyDrukFacade : MarshalByRefObject
    {
        private string _formFilesDirectory;

        /// <summary>
        /// Loads the assembly into this domain; assemblies the calculations reference are looked for in the form's folder.
        /// </summary>
        public void LoadAssembly(string formFilesDirectory, string pathToAssembly)
        {
            _formFilesDirectory = formFilesDirectory;
            // The handler is attached before the load, so references met from then on are looked
            // for in the form's folder. The assembly itself is loaded only when the path is given
            // and the file exists. Otherwise the method does nothing more and reports nothing.
            AppDomain.CurrentDomain.AssemblyResolve += ResolveFromFormFolder;
            if (!string.IsNullOrEmpty(pathToAssembly) && File.Exists(pathToAssembly))
                Assembly.LoadFrom(pathToAssembly);
        }

        /// <summary>
        /// The folder is taken from _formFilesDirectory, so a handler added by an earlier call also
        /// searches the folder of the latest call.
        /// </summary>
        private Assembly ResolveFromFormFolder(object sender, ResolveEventArgs args)
        {
            string path = Path.Combine(_formFilesDirectory ?? string.Empty, new AssemblyName(args.Name).Name + ".dll");
            return File.Exists(path) ? Assembly.LoadFrom(path) : null;
        }

        /// <summary>
        /// The object runs in another domain, so arguments and results cross the boundary through
        /// remoting, the out status included. When the calculations object can't be created, this
        /// returns null and the status holds the reason. isAttachment picks between filling an
        /// attachment and filling the main form.
        /// </summary>
        public object GenerujDeklaracje(ICalculationsFormsProvider formsProvider, Druk form, bool isAttachment, bool licenseIsCommercial,
            string formFilesDirectory, ApplicationInfo applicationInfo, out Status status)
        {
            IFormCalculations calculations = CalculationsObjectCreator.CreateCalculationsObject(form, formsProvider, formFilesDirectory, licenseIsCommercial, applicationInfo, out status);
            if (!status.Success)
                return null;
            return isAttachment
                ? calculations.WypelnijDeklaracjeZalacznik(formsProvider, out status)
                : calculations.WypelnijDeklaracjeGlowna(formsProvider, out status);
        }

        public FinancialStatementXmlContentInfo GetXmlForFinancialStatement(TypeOfCalculationsUnit calculationsUnit, ICalculationsFormsProvider formsProvider,
            Druk form, bool licenseIsCommercial, string formFilesDirectory, string mainFormulaFilePath, IEnumerable<AdditionalFileToAttach> additionalFilesToAttach,
            ApplicationInfo applicationInfo, out Status status)
        {
            IFormCalculations calculations = CalculationsObjectCreator.CreateCalculationsObject(form, formsProvider, formFilesDirectory, licenseIsCommercial, applicationInfo, out status);
            if (!status.Success)
                return null;
            // Only ZLOTOWKI and TYSIACE have a handler. Any other unit gives a failed status
            // naming it, and null.
            switch (calculationsUnit)
            {
                case TypeOfCalculationsUnit.ZLOTOWKI:
                    return calculations.GetElectronicFinancialStatementZlotowki(additionalFilesToAttach, out status);
                case TypeOfCalculationsUnit.TYSIACE:
                    return calculations.GetElectronicFinancialStatementTysiace(additionalFilesToAttach, out status);
                default:
                    status = new Status(false, Texts.Errors.ErrorNotDefinedHandlerMethodForElectronicFinancialStatementCalculationUnit(calculationsUnit));
                    return null;
            }
        }

        public FinancialStatementXmlContentInfo GetFinancialStatementFileMetricXml(ICalculationsFormsProvider formsProvider, Druk form,
            FinancialStatementFile financialStatementFile, IEnumerable<Document> additionalDocuments, IEnumerable<SigningPerson> signaturesAdditionalInformation,
            DateTime financialStatementApprovalDate, string subjectEmailAddress, bool licenseIsCommercial, string formFilesDirectory,
            ApplicationInfo applicationInfo, out Status status)
        {
            IFormCalculations calculations = CalculationsObjectCreator.CreateCalculationsObject(form, formsProvider, formFilesDirectory, licenseIsCommercial, applicationInfo, out status);
            if (!status.Success)
                return null;
            // A null metric or a failed status both give null. The serializer is built from
            // metric's runtime type, so the members of the actual type are written.
            object metric = calculations.GetElectronicFinancialStatementFileMetric(financialStatementFile, additionalDocuments,
                signaturesAdditionalInformation, financialStatementApprovalDate, subjectEmailAddress, out status);
            if (metric == null || !status.Success)
                return null;
            using (var writer = new Utf8StringWriter())
            {
                new XmlSerializer(metric.GetType()).Serialize(writer, metric);
                // The caller gets both the object and its XML text.
                return new FinancialStatementXmlContentInfo { StatementObject = metric, StatementObjectAsXml = writer.ToString() };
            }
        }
    }
}
