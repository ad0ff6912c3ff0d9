/*
 * Extends the library step with a StepKind, so StepsManager can switch on what a step does rather
 * than on its number. The parameterless constructor leaves StepKind at its default value.
 */
using CheckingVatStatus.FlatFileVerification.ViewModels.AlgorithmSteps.Enums;
using MiroTra.AlgorithmSteps;

namespace CheckingVatStatus.FlatFileVerification.ViewModels.AlgorithmSteps
{
    public class Step : MiroTra.AlgorithmSteps.Step
    {
        public StepKind StepKind { get; set; }

        public Step(int ordinalNumber, string title, StepKind kind)
        {
            OrdinalNumber = ordinalNumber;
            Title = title;
            StepKind = kind;
        }

        public Step()
        {
        }
    }
}
