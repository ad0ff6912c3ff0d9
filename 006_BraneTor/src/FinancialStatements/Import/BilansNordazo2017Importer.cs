/*
 * Imports a packed financial statement file into the forms of a destination package. Import
 * unpacks the archive into a fresh temporary folder, loads the statement from it and hands it to
 * ImportSprawozdanie. ImportSprawozdanie walks every destination form, pairs it with a saved
 * source form and runs the import formula that the destination form declares for that source.
 * Calculations on the forms provider are suspended for the whole run and resumed in a finally
 * block, which also removes the temporary folder. Each problem, from a failed unpack to a missing
 * formula, is reported through the logger instead of being thrown.
 */
using BraneTor.FinancialStatements.Import;
using DrukProject.Import;
using SprawozdanieProject.Sprawozdanie.Entities;
using SprawozdanieProject.Sprawozdanie.Entities.Save;
using SprawozdanieProject.Sprawozdanie.Enums;
using DrukProject.Interfejsy;
using StatusOperacji;
using StatusOperacji.Interfaces;
using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using WzoryDrukowPakowanie;
using WzoryDrukowUstawienia;
using WzoryDrukowUstawienia.Enums;

namespace BraneTor.FinancialStatements.Import
{
    /// <summary>
    /// Importer for one kind of packed balance-sheet statement; the whole file is imported without
    /// asking the user about balance-sheet import options.
    /// </summary>
    public class BilansNordazo2017Importer : Importer
    {
        public BilansNordazo2017Importer(string importSourceFilePath)
            : base(importSourceFilePath)
        {
        }

        /// <summary>
        /// Returning false tells the caller not to offer the balance-sheet import choice for this
        /// source.
        /// </summary>
        public override bool AskBilansImportOption => false;

        public override async Task Import
            (DrukProject.Interfejsy.IGeneralFormsContainer destinationFormsContainer, DostawcaDrukowDruki.Entities.DostawcaDrukowDruki destinationFormsProvider,
            bool licenseIsCommercial,
            DrukProject.Import.ParametryPrzenoszeniaDanych parametryPrzenoszenia, IStatusLoggerWithSummary logger)
        {
            // A new GUID gives each run its own folder under the temporary path, so parallel or
            // earlier runs cannot collide.
            var tempImportDirectoryPath = Path.Combine(Ustawienia.SciezkaTymczasowa, Guid.NewGuid().ToString());
            // Clears the stored answer column from any earlier import before this run starts.
            Ustawienia.BilansImportKolumnaOdpowiedzZapamietana = null;
            try
            {
                // Suspended before any work so that form values are not recalculated after every
                // transferred field; the finally block resumes them on every exit path, including
                // an early return or an exception.
                destinationFormsProvider.SuspendCalculations();
                Status unzipStatus = new Pakowanie(Ustawienia.SciezkaTymczasowa).Wypakuj(ImportSourceFilePath, tempImportDirectoryPath);
                if (!unzipStatus.Success)
                {
                    // An unpack failure ends the import with the unpack message; the finally block
                    // still cleans up.
                    logger.Log(unzipStatus.Success, unzipStatus.Message);
                    return;
                }

                // The statement's forms are read from the folder the archive was unpacked into.
                var statementFormsFilePath = tempImportDirectoryPath;
                var importedStatement = Sprawozdanie.ToObject(ImportSourceFilePath, statementFormsFilePath);
                await ImportSprawozdanie(importedStatement, destinationFormsContainer, destinationFormsProvider, parametryPrzenoszenia, logger);
            }
            finally
            {
                // Files in the temporary folder are unlocked before the recursive delete, so the
                // folder and all its contents can be removed.
                destinationFormsProvider.ResumeCalculations();
                if (!string.IsNullOrEmpty(tempImportDirectoryPath))
                {

                    if (Directory.Exists(tempImportDirectoryPath))
                    {
                        FileLockerProject.FileLocker.Instancja.UnlockLockedFiles(tempImportDirectoryPath);
                        Directory.Delete(tempImportDirectoryPath, true);
                    }
                }
            }
        }

        /// <summary>
        /// Transfers data form by form and logs one result per destination form; it returns early,
        /// after logging, when the statement, its selection path or its list of chosen forms is
        /// missing or empty.
        /// </summary>
        private async Task ImportSprawozdanie(Sprawozdanie sourceStatement, IGeneralFormsContainer destinationFormsContainer,
            DostawcaDrukowDruki.Entities.DostawcaDrukowDruki destinationFormsProvider, DrukProject.Import.ParametryPrzenoszeniaDanych parametryPrzenoszenia, IStatusLoggerWithSummary logger)
        {
            // Awaiting a 1 ms delay makes the rest of the method run as a continuation after the
            // caller has resumed.
            await TaskEx.Delay(1);
            logger.Log(true, ElectronicFinancialStatements.Texts.ElectronicFinancialStatements.ImportTrwa);

            if (sourceStatement == null)
            {
                logger.Log(false, ElectronicFinancialStatements.Texts.ElectronicFinancialStatements.NullObjectSprawozdanieZrodlowe);
                return;
            }

            if (sourceStatement.SciezkaDoboru == null)
            {
                logger.Log(false, ElectronicFinancialStatements.Texts.ElectronicFinancialStatements.SprawozdanieZrodloweBrakWybranychDrukow);
                return;
            }

            if (sourceStatement.SciezkaDoboru.WybraneDruki == null || !sourceStatement.SciezkaDoboru.WybraneDruki.Any())
            {
                logger.Log(false, ElectronicFinancialStatements.Texts.ElectronicFinancialStatements.SprawozdanieZrodloweBrakWybranychDrukow);
                return;
            }

            // Keeps only chosen entries that hold a saved form; the query is deferred, so each
            // FirstOrDefault below enumerates it again.
            var listaDrukowDocelowych = sourceStatement.SciezkaDoboru.WybraneDruki.Select(x => x.DrukZapisany).Where(x => x != null);

            if (listaDrukowDocelowych != null && listaDrukowDocelowych.Any())
            {
                using (var printFormEnumerator = destinationFormsContainer.GetPackageForms().GetEnumerator())
                {
                    while (printFormEnumerator.MoveNext())
                    {
                        var currentDrukKontener = printFormEnumerator.Current;
                        logger.Log(true, ElectronicFinancialStatements.Texts.ElectronicFinancialStatements.PrzenoszenieDanychZdrukuDoDrukuTrwa(currentDrukKontener.NameToDisplay));
                        var drukDocelowy = destinationFormsProvider.DrukPobierz(currentDrukKontener.Id);
                        if (drukDocelowy != null)
                        {
                            if (drukDocelowy.Druk.ImportInfo != null && drukDocelowy.Druk.ImportInfo.Any())
                            {
                                DrukZapis drukZrodlowy = null;
                                // A destination form with the all-zero Id is paired with the
                                // source entry that has the fixed balance-sheet form identifier
                                // and the same all-zero Id; every other form is paired by equal
                                // Id.
                                if (drukDocelowy.Druk.Id == new Guid("00000000-0000-0000-0000-000000000000"))
                                {
                                    drukZrodlowy = listaDrukowDocelowych.FirstOrDefault(x => x.IdentyfikatorDruku == IdentyfikatoryDrukow.NrIdentyfikacyjnyDrukuBilans2017_1 && x.Id == new Guid("00000000-0000-0000-0000-000000000000"));
                                }
                                else
                                {
                                    drukZrodlowy = listaDrukowDocelowych.FirstOrDefault(x => x.Id == drukDocelowy.Druk.Id);
                                }

                                if (drukZrodlowy != null)
                                {
                                    // A usable formula must match the source form's Id and version
                                    // and have non-empty text; SingleOrDefault throws if two
                                    // entries match.
                                    var importInfo = drukDocelowy.Druk.ImportInfo.SingleOrDefault(x => x.DrukZrodlo.Id == drukZrodlowy.Id && x.DrukZrodlo.Wersja == drukZrodlowy.Wersja && !string.IsNullOrEmpty(x.Formula));
                                    if (importInfo != null)
                                    {
                                        var status = drukDocelowy.ObliczeniaImportDanychWykonaj(importInfo.Id, drukZrodlowy, parametryPrzenoszenia);
                                        // A failure without a message gets a default text so the
                                        // log always shows a reason.
                                        if (!status.Success && string.IsNullOrEmpty(status.Message))
                                        {
                                            status.Message = ElectronicFinancialStatements.Texts.ElectronicFinancialStatements.DaneNieZostalyPrzeniesioneZDrukuDoDruku;
                                        }

                                        if (status.Success)
                                        {
                                            logger.Log(true, ElectronicFinancialStatements.Texts.ElectronicFinancialStatements.DaneZostalyPrzeniesioneZDrukuDoDruku);
                                        }
                                        else
                                        {
                                            logger.Log(false, status.Message);
                                        }
                                    }
                                    else
                                    {
                                        logger.Log(false, ElectronicFinancialStatements.Texts.ElectronicFinancialStatements.BrakFormulyImportujacejDlaDruku);
                                    }
                                }
                                else
                                {
                                    // No matching source form is logged as a success, since there
                                    // is simply nothing to transfer for this form.
                                    logger.Log(true, ElectronicFinancialStatements.Texts.ElectronicFinancialStatements.BrakDanychDoPrzeniesieniaZDrukuDoDruku);
                                }
                            }
                            else
                            {
                                // Logged as a failure when the destination form has no import
                                // entries at all.
                                logger.Log(false, ElectronicFinancialStatements.Texts.ElectronicFinancialStatements.BrakFormulyImportujacejDlaDruku);
                            }

                            // Skips the "could not fetch destination form" message below, which
                            // applies only when DrukPobierz returned null.
                            continue;
                        }

                        logger.Log(false, ElectronicFinancialStatements.Texts.ElectronicFinancialStatements.NieUdaloSiePobracDrukuDocelowego);
                    }
                }
            }
            else
            {
                // Reached when no chosen entry holds a saved form; logged as a success with
                // nothing transferred.
                logger.Log(true, ElectronicFinancialStatements.Texts.ElectronicFinancialStatements.BrakDanychDoPrzeniesieniaZeSprawozdania);
            }
        }
    }
}
