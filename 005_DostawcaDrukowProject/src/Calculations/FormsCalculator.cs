/*
 * Recalculates opened forms as their queued changes arrive, then recalculates the forms that the
 * recalculated form depends on. The constructor subscribes to the registry's change event, and
 * each call to Calculate takes one change entry out of the registry. A form that calculates
 * without error causes the source forms of its GET_VALUE dependencies to be recalculated too. A
 * busy flag and a suspend switch keep calls from nesting or running while paused, and any failure
 * is shown in an error dialog over the main window.
 */
using DostawcaDrukowProject.Calculations.FormsChanges;
using DostawcaDrukowProject.Calculations.Interfaces;
using DostawcaDrukowProject.FormsDependency.Interfaces;
using DostawcaDrukowProject.Texts;
using StatusOperacji;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using WPFMessages;

namespace DostawcaDrukowProject.Calculations
{
    public class FormsCalculator
    {
        /// <summary>
        /// While true, Calculate returns at once and pending changes stay in the registry until a
        /// later call.
        /// </summary>
        public bool SuspendCalculations { get; set; }

        private readonly FormsChangesRegistry changesRegistry;
        private readonly ICalculationsFormsProvider formsProvider;

        /// <summary>
        /// Set while a form is calculated, so an event raised during that work returns instead of
        /// nesting a second calculation.
        /// </summary>
        private bool calculating;

		public FormsCalculator(ICalculationsFormsProvider formsProvider, FormsChangesRegistry changesRegistry)
		{
            this.changesRegistry = changesRegistry;
            this.changesRegistry.NewChangesHaveAppeared -= this.CallFormCalculate;
            this.changesRegistry.NewChangesHaveAppeared += this.CallFormCalculate;

            this.formsProvider = formsProvider;
        }

		private void CallFormCalculate(object sender, EventArgs e)
		{
            this.Calculate();
		}

		public void Calculate()
        {
            if (this.calculating || this.SuspendCalculations)
            {
				return;
			}

            try
            {
                // Removes one pending change entry; null means nothing is queued.
                var formChanges = this.changesRegistry.GetAndRemove();

                if (formChanges != null)
                {
                    // Cleared in the finally block, so an exception cannot leave later calls
                    // blocked.
                    this.calculating = true;
                    var calculatedForm = formChanges.OpenedForm;

                    var formStatus = calculatedForm.ObliczeniaPrzelicz();
                    if (!formStatus.Success)
                    {
						Error.Show(formStatus.Message, formStatus.Details, Application.Current.MainWindow);
					}
                    else
                    {
                        // Discards other queued entries for the same opened form, since this
                        // calculation already covers them.
                        this.changesRegistry.GetAndRemoveByOpenedFormId(calculatedForm.IdentyfikatorDruku);

                        // Finds dependencies whose destination is this form's Druk, and each one
                        // names a source form whose opened instances are recalculated below.
                        var formsDependencies = this.formsProvider.GetFormsDependencyByDestination(
                            calculatedForm.Druk.Id, FormsDependency.Enums.DependencyKind.GET_VALUE)
                            .ToList();

                        if (formsDependencies.Any())
                        {
                            foreach (var formDependencyEntry in formsDependencies)
                            {
                                IEnumerable<ICalculationOpenedForm> baseForms = this.formsProvider.GetBaseForms(
                                                                                    formDependencyEntry.SourceFormId,
                                                                                    out StatusOperacji.Status baseFormsStatus);

                                if (!baseFormsStatus.Success)
                                {
                                    Error.Show(baseFormsStatus.Message, Application.Current.MainWindow);
                                    // A failed lookup is reported and the remaining dependencies
                                    // are still processed.
                                    continue;
                                }

                                if (baseForms != null && baseForms.Any())
                                {
                                    // Gathers failures across all base forms, so two failing forms
                                    // produce one dialog whose details list both messages on
                                    // separate lines.
                                    var status = new StatusOperacji.Status(true);
                                    foreach (var baseForm in baseForms)
                                    {
                                        var pomStatus = baseForm.ObliczeniaPrzelicz();
                                        if (!pomStatus.Success)
                                        {
                                            status.Success = false;
                                            status.Details = string.Join(Environment.NewLine, status.Details, pomStatus.Message, pomStatus.Details);
                                        }
                                    }

                                    if (!status.Success)
                                    {
                                        status.Message = Errors.Error_CalculatingForms_Exception;
                                        Error.Show(status.Message, status.Details, Application.Current.MainWindow);
                                    }
                                }
                            }
                        }
                    }
				}
            }
            catch (Exception ex)
            {
                Error.Show(Errors.Error_CalculatingForms_Exception, ex.Message, Application.Current.MainWindow);
			}
            finally
            {
                this.calculating = false;
			}

            // Runs after the flag is cleared, so changes raised during this run and skipped by the
            // busy check are handled here, one entry per recursive call.
            if (this.changesRegistry.AreThereFormChanges())
            {
                this.Calculate();
            }
		}
    }
}
