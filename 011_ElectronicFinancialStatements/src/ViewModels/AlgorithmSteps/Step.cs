/*
 * Extends the inherited algorithm step with a step kind and a help identifier, which the
 * four-argument constructor fills together with the inherited ordinal number and title.
 */
using ElectronicFinancialStatements.ViewModels.AlgorithmSteps.Enums;

namespace ElectronicFinancialStatements.ViewModels.AlgorithmSteps
{
    public class Step : MiroTra.AlgorithmSteps.Step
    {
        #region PRIVATE_VARIABLES
        private StepKind _stepKind;
        /// <summary>
        /// Readonly, so only a constructor can set it. The parameterless constructor leaves it
        /// null, while StepKind can still be changed after construction.
        /// </summary>
        private readonly string _helpGuid;
        #endregion

        #region PUBLIC_PROPERTIES
        public StepKind StepKind
        {
            get
            {
                return _stepKind;
            }
            set
            {
                _stepKind = value;
            }
        }

        public string HelpGuid
        {
            get
            {
                return _helpGuid;
            }
        }
        #endregion

        #region PUBLIC_METHODS
        public Step()
        {

        }

        /// <summary>
        /// Chains to the parameterless constructor first, then assigns the inherited OrdinalNumber
        /// and Title before the step's own kind and help identifier.
        /// </summary>
        public Step(int ordinalNumber,string title, StepKind kind, string helpGuid)
            :this()
        {
            OrdinalNumber = ordinalNumber;
            Title = title;
            StepKind = kind;
            _helpGuid = helpGuid;
        }
        #endregion
    }
}
