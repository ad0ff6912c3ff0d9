/*
 * Saves a package in stages: form data first, then the package XML configuration file, then the
 * package zip archive, and finally the in-memory change markers are cleared. Each stage runs only
 * if the previous one reported success. Any failure returns a status with the shared save-error
 * message and the failing stage's text in Details.
 */
using DrukProject.ExternalAttachments.Entities;
using System;
using System.Collections.Generic;
using System.Linq;
using StatusOperacji;
using DrukProject.Entities.Package;
using DrukProject.ElectronicFinancialStatements.FilesInfo;
using DrukProject.ElectronicFinancialStatements.AdditionalInformation;
using DrukProject.Helpers;

namespace DostawcaDrukowProject.Saving
{
    public class PackageSaver : IPackageSaver
    {
        public Status SavePackage(Package package, Calculations.Interfaces.ICalculationsFormsProvider formsProvider, bool markPackageAsSaved, bool deleteUnneededFiles)
        {
            var zwrocStatus = new Status(false);

            Status statusXml, statusPakowanie, statusFormy;

            // The file list is taken before forms are saved or XML is written, and it is passed to
            // UpdateZip unchanged.
            List<String> pliki = package.FilesToSave();

            statusFormy = formsProvider.SaveFormsData();

            if (statusFormy.Success)
            {
                // The flag is set before ToXML runs. It is not reset if a later stage fails.
                if (markPackageAsSaved)
                {
                    package.WasSaved = true;
                }

                // This runs before ToXML, so the XML is written after the minimal versions are
                // updated.
                MinAppVersionHelper.UpdateMinimalAppVersions(package);

                var pathToXmlFile = System.IO.Path.Combine(package.PathToExtractedPackage, WzoryDrukowUstawienia.Ustawienia.PackageConfigFile);

                statusXml = package.ToXML(pathToXmlFile);


                if (statusXml.Success)
                {
                    List<string> packageFilesToRemove;

                    if (deleteUnneededFiles)
                    {
                        packageFilesToRemove = package.RemoveNonExistentFilesAndFoldersRelatedWithFormsAndGetFilePaths();
                    }
                    else
                    {
                        // With no paths to remove, UpdateZip is only asked to add the listed
                        // files.
                        packageFilesToRemove = new List<string>();
                    }

                    // The archive at PathToPackageFile is updated from the extracted folder, using
                    // the configured temporary path.
                    statusPakowanie = new WzoryDrukowPakowanie.Pakowanie(WzoryDrukowUstawienia.Ustawienia.SciezkaTymczasowa).UpdateZip(package.PathToPackageFile, pliki, packageFilesToRemove, package.PathToExtractedPackage);

                    // Only after a successful zip update are PackAllFiles and FileHasChanged reset
                    // and the KRS/KAS file managers cleared. On failure they stay marked, so a
                    // later save still sees the pending files.
                    if (statusPakowanie.Success)
                    {
                        package.GetPackageForms().Where(x => x.PackAllFiles).ToList().ForEach(x => x.PackAllFiles = false);

                        package.GetPackageForms().Where(x => x.FinancialStatementAdditionalInformation != null
                            && x.FinancialStatementAdditionalInformation.HasFilesToSave()).
                            SelectMany(x => x.FinancialStatementAdditionalInformation.Entries).
                            Where(y => y.File!=null && y.File.FileHasChanged == true).ToList().ForEach(y => y.File.FileHasChanged=false);

                        package.GetPackageForms().Where(x => x.ExternalAttachmentsInformation != null && x.ExternalAttachmentsInformation.HasFilesToSave()).
                            SelectMany(x => x.ExternalAttachmentsInformation.Entries).Where(y => y.File != null && y.File.FileHasChanged == true).
                            ToList().ForEach(y => y.File.FileHasChanged=false);

                        package.KrsFilesManager?.ClearInformationAboutFilesToSaveAndRemove();

                        package.KasFilesManager?.ClearInformationAboutFilesToSaveAndRemove();

                        zwrocStatus.Success = true;
                    }
                    else
                    {
                        zwrocStatus.Success = false;

                        zwrocStatus.Message = Texts.Errors.BladDrukZapis;

                        zwrocStatus.Details = statusPakowanie.Message;
                    }
                }
                else
                {
                    zwrocStatus.Success=false;

                    zwrocStatus.Message = Texts.Errors.BladDrukZapis;

                    // Message and Details are joined; Trim drops the trailing newline when Details
                    // is empty.
                    zwrocStatus.Details = (statusXml.Message + Environment.NewLine + statusXml.Details).Trim();
                }                
            }
            else
            {
                zwrocStatus.Success=false;

                zwrocStatus.Message=Texts.Errors.BladDrukZapis;

                // Same shape as the XML branch, built with String.Join instead of concatenation.
                zwrocStatus.Details = String.Join(Environment.NewLine, statusFormy.Message, statusFormy.Details).Trim();
            }

            return zwrocStatus;
        }
    }
}
