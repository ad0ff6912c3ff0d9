/*
 * Turns requests to show or hide popups (message, calendar, dictionary, summing helper,
 * multiple-choice list) into events for whatever view subscribes, and passes import and
 * recalculation requests to the form's calculations object. Each popup method copies its event
 * field into a local and raises it only if someone listens, passing IdentyfikatorDruku where its
 * argument type carries it. The import methods check CalculationsAreLoaded first and report every
 * outcome through a Status, so exceptions from the calculations never reach the caller.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.ComponentModel;
using StatusOperacji;
using DrukProject.Import.Subjects;
using DrukProject.Enums;
using DrukProject.Import;
using System.Collections.Generic;
using ExceptionExtensionProject;
using DrukProject.Import.Interfaces;
using BazaKontrahentowProject.Enums;
using BazaKontrahentowProject.Teksty;
using Bledy = BazaKontrahentowProject.Teksty.Bledy;
using Informacje = BazaKontrahentowProject.Teksty.Informacje;
using DostawcaDrukowProject.Calculations.Interfaces;
using DostawcaDrukowProject.Texts;

namespace DostawcaDrukowProject.Entities
{
    public partial class OtwartyDruk : MarshalByRefObject, INotifyPropertyChanged, IContextValidationLogger, ICalculationOpenedForm
    {
        public void InformAboutChangesToSave()
        {
            // The handler is copied to a local before the null test, so a subscriber removed
            // between the test and the call cannot cause a NullReferenceException.
            EventHandler<Events.DrukPojawilySieZmianyDoZapisaniaEventArgs> handler = DrukPojawilySieZmianyDoZapisaniaEvent;
            if (handler != null)
            {
                handler(this, new Events.DrukPojawilySieZmianyDoZapisaniaEventArgs { IdentyfikatorDruku = IdentyfikatorDruku });
            }
        }

        public void InformacjaPokaz(string trescInformacji)
        {
            EventHandler<Events.ChcePokazacKomunikatEventArgs> handler = _chcePokazacKomunikatEvent;
            if (handler != null)
            {
                handler(this, new Events.ChcePokazacKomunikatEventArgs(trescInformacji));
            }
        }

        public void InformacjaSchowaj()
        {
            EventHandler handler = _chceSchowacKomunikatEvent;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// The control goes to the subscriber with the form identifier, so the view can place the
        /// calendar next to that control on the right form.
        /// </summary>
        public void KalendarzPokaz(Control kontrolka)
        {
            EventHandler<Events.ChcePokazacKalendarzEventArgs> handler = ChcePokazacKalendarzEvent;
            if (handler != null)
            {
                handler(this, new Events.ChcePokazacKalendarzEventArgs(IdentyfikatorDruku, kontrolka));
            }
        }

        public void KalendarzSchowaj()
        {
            EventHandler handler = ChceSchowacKalendarzeEvent;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }

        public void SlownikPokaz(Control kontrolka)
        {
            EventHandler<Events.ChcePokazacSlownikEventArgs> handler = ChcePokazacSlownikEvent;
            if (handler != null)
            {
                handler(this, new Events.ChcePokazacSlownikEventArgs(IdentyfikatorDruku, kontrolka));
            }
        }

        /// <summary>
        /// This raises ChcePokazacSumatorButtonEvent, while SumatorPokaz raises
        /// ChcePokazacSumatorEvent with the same argument type, so subscribers tell the two apart
        /// only by which event they handle.
        /// </summary>
        public void SumatorButtonPokaz(Control kontrolka)
        {
            EventHandler<Events.ChcePokazacSumatorEventArgs> handler = ChcePokazacSumatorButtonEvent;
            if (handler != null)
            {
                handler(this, new Events.ChcePokazacSumatorEventArgs(IdentyfikatorDruku, kontrolka));
            }
        }

        public void SumatorPokaz(Control kontrolka)
        {
            EventHandler<Events.ChcePokazacSumatorEventArgs> handler = ChcePokazacSumatorEvent;
            if (handler != null)
            {
                handler(this, new Events.ChcePokazacSumatorEventArgs(IdentyfikatorDruku, kontrolka));
            }
        }

        public void SlownikSchowaj()
        {
            EventHandler handler = ChceSchowacSlownikEvent;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }

        public void SumatorSchowaj()
        {
            EventHandler handler = ChceSchowacSumatorButtonEvent;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// This reuses the dictionary argument type, so listeners get the same form identifier and
        /// control as SlownikPokaz gives them.
        /// </summary>
        public void MultipleChoiceListShow(Control kontrolka)
        {
            EventHandler<Events.ChcePokazacSlownikEventArgs> handler = _chcePokazacListeWielokrotnegoWyboruEvent;
            if (handler != null)
            {
                handler(this, new Events.ChcePokazacSlownikEventArgs(IdentyfikatorDruku, kontrolka));
            }
        }

        public void MultipleChoiceListHide()
        {
            EventHandler handler = _chceSchowacListeWielokrotnegoWyboruEvent;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }

        public Status ObliczeniaImportDanychWykonaj(string idImport, IImportDruk drukZrodlowy, ParametryPrzenoszeniaDanych parametryPrzenoszenia)
        {
            Status status = new Status(true);
            // Without loaded calculations, the message names the import id and the parent
            // container's NameToDisplay, and the method returns before any transfer is tried.
            if (!CalculationsAreLoaded)
            {
                status.Success = false;
                status.Message = string.Format(Errors.ErrorExecutingImportFormula, idImport);
                status.Message += Environment.NewLine + Errors.ErrorNullObjectObliczenia(_formularzeNadrzedneContainerElement.NameToDisplay);
                return status;
            }
            try
            {
                // On success, the Status returned by PrzeniesDaneDruk replaces the local one. If
                // that call throws, the assignment never happens, so the catch block edits the
                // original Status, and Details holds the exception information.
                status = _kalkulacjeFormularza.PrzeniesDaneDruk(idImport, drukZrodlowy, parametryPrzenoszenia);
            }
            catch (Exception ex)
            {
                status.Success = false;
                status.Message = string.Format(Errors.ErrorExecutingImportFormula, idImport);
                status.Details = ExceptionExtension.ErrorInfo(ex);
            }
            return status;
        }

        public Status ImportSubjectData(IEnumerable<ParaGrupaAdresowaKontrahent> paryGrupaAdresowaKontrahent)
        {
            Status status = new Status(true);
            if (CalculationsAreLoaded)
            {
                // Each pair is handled on its own, so one failing contractor does not stop the
                // rest. Errors pile up in Message, one per line. An empty sequence leaves Success
                // true.
                foreach (ParaGrupaAdresowaKontrahent para in paryGrupaAdresowaKontrahent)
                {
                    // Only a non-null contractor with a positive Id is imported. Any other pair,
                    // even one whose Id is 0, falls through to the error appended below.
                    if (para.Kontrahent != null && para.Kontrahent.Id > 0)
                    {
                        try
                        {
                            // The last argument is true only when DeclarationKind is ZALACZNIK.
                            _kalkulacjeFormularza.ImportujGrupaDaneKontrahenta(para.GrupaDaneKontrahenta.Id, para.Kontrahent, para.Kontakt, DeclarationKind == RodzajDeklaracji.ZALACZNIK);
                        }
                        catch (Exception ex)
                        {
                            status.Success = false;
                            status.Message = status.Message + ExceptionExtension.ErrorInfo(ex) + Environment.NewLine;
                        }
                        // This skips the invalid-contractor error below, whether the import worked
                        // or failed.
                        continue;
                    }
                    status.Success = false;
                    status.Message = status.Message + Bledy.Kontrahent.WybierzTylkoJednego(0) + Environment.NewLine;
                }
            }
            else
            {
                status.Success = false;
                status.Message = status.Message + Errors.ErrorNullObjectObliczenia(_formularzeNadrzedneContainerElement.NameToDisplay) + Environment.NewLine;
            }
            // With two pairs where the second contractor has Id 0, Success is false and Message
            // becomes the import-error header, a newline, then that contractor's error. Trim drops
            // the trailing newline. Since + treats a null Message as empty, the first append works
            // whatever Message held before.
            if (!status.Success)
            {
                status.Message = Bledy.Kontrahent.ImportowanieDanychDoDruku + Environment.NewLine + status.Message.Trim();
            }
            else
            {
                // On success, any text gathered earlier is replaced by the one success message.
                status.Message = Informacje.Kontrahent.ImportSubjectDataIntoFormHasSucceed;
            }
            return status;
        }

        public Status ObliczeniaPrzelicz()
        {
            // Recalculation is a ValidateCalculations call with an empty string, and its Status
            // goes back to the caller unchanged.
            return ValidateCalculations(string.Empty);
        }
    }
}
