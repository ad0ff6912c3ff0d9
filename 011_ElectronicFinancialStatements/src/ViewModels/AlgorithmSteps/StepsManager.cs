/*
 * Drives a filing wizard: it builds an ordered list of steps for the chosen statement kind and
 * keeps track of which step is current. It decides whether forward and back moves are allowed from
 * flags the caller passes in. Navigation looks up neighbours by ordinal number, so the list has to
 * stay sorted by ordinal. When a reference number exists, moving in either direction skips the
 * step that sends the KAS package. Setting either property raises a change notification.
 */
using MiroTra;
using MiroTra.AlgorithmSteps;
using ElectronicFinancialStatements.Enums;
using ElectronicFinancialStatements.ViewModels.AlgorithmSteps.Enums;
using System.Collections.Generic;
using System.Linq;

namespace ElectronicFinancialStatements.ViewModels.AlgorithmSteps
{
    public class StepsManager : global::MiroTra.AlgorithmSteps.StepsManager
    {
        private List<Step> algorithmSteps;
        private Step currentStep;

        #region PROPERTIES
        public List<Step> AlgorithmSteps
        {
            get { return algorithmSteps; }
            set
            {
                algorithmSteps = value;
                NotifyPropertyChanged(this, nameof(AlgorithmSteps));
            }
        }
        public Step CurrentStep
        {
            get { return currentStep; }
            set
            {
                currentStep = value;
                NotifyPropertyChanged(this, nameof(CurrentStep));
            }
        }
        /// <summary>
        /// True only when at least two steps exist. Take(2) means at most two steps are counted. A
        /// null list compares null with 2 and yields false.
        /// </summary>
        public bool ThereIsMoreThanOneStep
        {
            get
            {
                return AlgorithmSteps?.Take(2)?.Count() == 2;
            }
        }
        #endregion

        public StepsManager() : base()
        {
            // Starts with an empty list, so a statement kind the switch below does not handle
            // leaves no steps and a null current step.
            AlgorithmSteps = new List<Step>();
        }

        /// <summary>
        /// The steps of the recipient's filing: KRS takes the signed statement through its own
        /// portal, KAS goes through the package, the sending and the UPO, a tax office or a budget
        /// establishment's supervising body gets a PDF. With openUpoStep the wizard opens on the UPO
        /// step (KAS), otherwise on the first step.
        /// </summary>
        public StepsManager(FinancialStatementKind statementKind, bool openUpoStep) : this()
        {
            switch (statementKind)
            {
                case FinancialStatementKind.KRS:
                    AlgorithmSteps = new List<Step>
                    {
                        new Step(1, "Utworzenie i podpisanie pliku XML sprawozdania", StepKind.CREATING_AND_SIGNING_XML, null),
                        new Step(2, "Wysłanie sprawozdania do KRS", StepKind.SENDING_KRS, null)
                    };
                    break;
                case FinancialStatementKind.KAS:
                    AlgorithmSteps = new List<Step>
                    {
                        new Step(1, "Utworzenie i podpisanie pliku XML sprawozdania", StepKind.CREATING_AND_SIGNING_XML, null),
                        new Step(2, "Dodatkowe pliki i informacje", StepKind.ADDING_FILES, null),
                        new Step(3, "Utworzenie i podpisanie paczki dla KAS", StepKind.GENERATING_KAS_PACKAGE, null),
                        new Step(4, "Wysłanie paczki do KAS", StepKind.SENDING_KAS_PACKAGE, null),
                        new Step(5, "Pobranie UPO", StepKind.GETTING_DISPLAYING_XML_UPO, null)
                    };
                    break;
                case FinancialStatementKind.US:
                    AlgorithmSteps = new List<Step> { new Step(1, "Utworzenie pliku PDF dla urzędu skarbowego", StepKind.CREATING_PDF_FOR_US, null) };
                    break;
                case FinancialStatementKind.SAMORZ_ZAKL_BUDZETOWY:
                    AlgorithmSteps = new List<Step> { new Step(1, "Utworzenie pliku PDF dla jednostki nadrzędnej", StepKind.CREATING_PDF_FOR_US_SAMORZ_ZAKL_BUDZETOWY, null) };
                    break;
            }

            // If no UPO step exists (every kind except KAS), the null result falls back to the
            // first step. An empty list leaves CurrentStep null.
            CurrentStep = (openUpoStep ? AlgorithmSteps.FirstOrDefault(step => step.StepKind == StepKind.GETTING_DISPLAYING_XML_UPO) : null)
                ?? AlgorithmSteps.FirstOrDefault();
        }

        #region PUBLIC METHODS
        public bool CanDisplayPreviousStep()
        {
            // A null current step compares as null and yields false, as does step 1.
            return CurrentStep?.OrdinalNumber > 1;
        }

        public bool CanDisplayNextStep(bool xmlStatementExists, bool xmlStatementIsSigned, bool initRequesetXmlExists,
            bool initRequestXmlIsSigned, bool referenceNumberExists, bool upoXmlExists)
        {
            bool output = false;
            if (CurrentStep != null)
            {
                // Relies on ascending ordinals: SkipWhile drops the current step and everything
                // before it. Whatever remains is a later step, so the last step never allows a
                // forward move.
                bool existsStepWithHigherOrdinalNumberThanCurrent = AlgorithmSteps.SkipWhile(step => step.OrdinalNumber <= CurrentStep.OrdinalNumber)?.Any() ?? false;
                if (existsStepWithHigherOrdinalNumberThanCurrent)
                {
                    output = true;
                    StepKind stepKind = CurrentStep.StepKind;
                    switch (stepKind)
                    {
                        case StepKind.CREATING_AND_SIGNING_XML:
                            output = xmlStatementExists && xmlStatementIsSigned;
                            break;
                        case StepKind.ADDING_FILES:
                            output = xmlStatementIsSigned;
                            break;
                        case StepKind.GENERATING_KAS_PACKAGE:
                            // The package step opens the next step only when the init request is
                            // present and signed and no UPO has been fetched yet.
                            output = initRequesetXmlExists && initRequestXmlIsSigned ? !upoXmlExists : false;
                            break;
                        case StepKind.SENDING_KAS_PACKAGE:
                            output = referenceNumberExists && !upoXmlExists;
                            break;
                        case StepKind.SENDING_KRS:
                        case StepKind.CREATING_PDF_FOR_US:
                        case StepKind.CREATING_PDF_FOR_US_SAMORZ_ZAKL_BUDZETOWY:
                        // Steps that end their path, and any unlisted kind, block the forward move
                        // even when later steps exist.
                        default:
                            output = false;
                            break;
                    }
                }
            }
            return output;
        }

        /// <summary>
        /// The caller must have a non-null current step with a later step after it, otherwise First
        /// throws. For example, on KAS step 3 with a reference number, step 4 (sending) is skipped
        /// and step 5 becomes current.
        /// </summary>
        public void MoveToTheNextStep(bool referenceNumberExists)
        {
            Step nextStep = TryGetStepWithHigherOrdinalNumber(CurrentStep.OrdinalNumber);
            bool moveToNextStep = nextStep.StepKind == StepKind.SENDING_KAS_PACKAGE && referenceNumberExists;
            if (moveToNextStep)
            {
                CurrentStep = TryGetStepWithHigherOrdinalNumber(nextStep.OrdinalNumber);
            }
            else
            {
                CurrentStep = nextStep;
            }
        }

        /// <summary>
        /// The mirror of the forward move: from KAS step 5 with a reference number, step 4 is
        /// skipped and step 3 becomes current. Calling this on the first step makes Last throw.
        /// </summary>
        public void MoveToThePreviousStep(bool referenceNumberExists)
        {
            Step stepWithLowerOrdinalNumber = TryGetStepWithLowerOrdinalNumber(CurrentStep.OrdinalNumber);
            bool moveToPrevStep = stepWithLowerOrdinalNumber.StepKind == StepKind.SENDING_KAS_PACKAGE && referenceNumberExists;
            if (moveToPrevStep)
            {
                CurrentStep = TryGetStepWithLowerOrdinalNumber(stepWithLowerOrdinalNumber.OrdinalNumber);
            }
            else
            {
                CurrentStep = stepWithLowerOrdinalNumber;
            }
        }
        #endregion

        #region PRIVATE METHODS
        /// <summary>
        /// Returns the first step whose ordinal is greater than the argument, which is the
        /// immediate successor in a sorted list.
        /// </summary>
        private Step TryGetStepWithHigherOrdinalNumber(int higherOrdinalNumber)
        {
            return AlgorithmSteps.SkipWhile(step => step.OrdinalNumber <= higherOrdinalNumber).First();
        }

        /// <summary>
        /// TakeWhile keeps the steps with ordinals below the argument, and Last picks the nearest
        /// one. If a step with a higher ordinal sits earlier in the list, TakeWhile stops there.
        /// </summary>
        private Step TryGetStepWithLowerOrdinalNumber(int lowerOrdinalNumber)
        {
            return AlgorithmSteps.TakeWhile(step => step.OrdinalNumber < lowerOrdinalNumber).Last();
        }
        #endregion
    }
}
