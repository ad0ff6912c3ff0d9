/*
 * Runs a four-step wizard. It builds the ordered step list, tracks the current step, raises change
 * notifications for both, and decides whether moving forward or back is allowed. The move methods
 * throw when no neighbouring step exists, and the matching Can methods report that case first.
 */
using System.Collections.Generic;
using System.Linq;
using CheckingVatStatus.FlatFileVerification.ViewModels.AlgorithmSteps.Enums;
using MiroTra.AlgorithmSteps;

namespace CheckingVatStatus.FlatFileVerification.ViewModels.AlgorithmSteps
{
    public class StepsManager : MiroTra.AlgorithmSteps.StepsManager
    {
        private List<Step> algorithmSteps;

        public List<Step> AlgorithmSteps
        {
            get { return algorithmSteps; }
            set
            {
                algorithmSteps = value;
                NotifyPropertyChanged(this, "AlgorithmSteps");
            }
        }

        private Step currentStep;

        public Step CurrentStep
        {
            get { return currentStep; }
            set
            {
                currentStep = value;
                NotifyPropertyChanged(this, "CurrentStep");
            }
        }

        public bool ThereIsMoreThanOneStep
        {
            // Take(2).Count() == 2 is true only with at least two steps and reads no further than
            // the second.
            get { return AlgorithmSteps != null && AlgorithmSteps.Any() && AlgorithmSteps.Take(2).Count() == 2; }
        }

        public StepsManager()
        {
            AlgorithmSteps = new List<Step>
            {
                new Step(1, "Informacja", StepKind.WELCOME),
                new Step(2, "Pobranie i przygotowanie pliku płaskiego", StepKind.DOWNLOAD_FLAT_FILE),
                new Step(3, "Weryfikacja rachunków bankowych podmiotów z bazy podmiotów", StepKind.VERIFY_ACCOUNTS_STATUS),
                new Step(4, string.Empty, StepKind.REPORT)
            };

            // Starts on the WELCOME step, ordinal 1, so CanDisplayPreviousStep is false at first.
            CurrentStep = AlgorithmSteps.FirstOrDefault(x => x.StepKind == StepKind.WELCOME);
        }

        public bool CanDisplayPreviousStep()
        {
            return CurrentStep != null && CurrentStep.OrdinalNumber > 1;
        }

        public bool CanDisplayNextStep(bool thereWasErrorGettingInitialDataFromDatabase, bool thereAreAnySubjectsToCheck,
            bool flatFileIsReady, bool accountsWasWerified)
        {
            // Relies on ascending ordinals: SkipWhile drops the steps numbered up to the current
            // one. From step 3 only step 4 remains, giving true; from step 4 nothing remains,
            // giving false.
            var canDisplayNextStep = CurrentStep != null && AlgorithmSteps.SkipWhile(x => x.OrdinalNumber <= CurrentStep.OrdinalNumber).Any();
            if (canDisplayNextStep)
            {
                switch (CurrentStep.StepKind)
                {
                    case StepKind.WELCOME:
                        canDisplayNextStep = !thereWasErrorGettingInitialDataFromDatabase && thereAreAnySubjectsToCheck;
                        break;
                    case StepKind.DOWNLOAD_FLAT_FILE:
                        canDisplayNextStep = flatFileIsReady;
                        break;
                    case StepKind.VERIFY_ACCOUNTS_STATUS:
                        canDisplayNextStep = accountsWasWerified;
                        break;
                    // REPORT, or any kind not listed, never allows moving on.
                    default:
                        canDisplayNextStep = false;
                        break;
                }
            }

            return canDisplayNextStep;
        }

        public void MoveToTheNextStep()
        {
            // Throws if CurrentStep is null or is the last step.
            CurrentStep = FindNextStep(CurrentStep.OrdinalNumber);
        }

        public void MoveToThePreviousStep()
        {
            CurrentStep = FindPrevStep(CurrentStep.OrdinalNumber);
        }

        private Step FindNextStep(int stepNumber)
        {
            // With ordinal 2, skips steps 1 and 2 and returns step 3; First() throws when nothing
            // follows.
            return AlgorithmSteps.SkipWhile(x => x.OrdinalNumber <= stepNumber).First();
        }

        private Step FindPrevStep(int stepNumber)
        {
            // With ordinal 3, takes steps 1 and 2 and returns step 2. From ordinal 1 the sequence
            // is empty and Last() throws.
            return AlgorithmSteps.TakeWhile(x => x.OrdinalNumber < stepNumber).Last();
        }
    }
}
