using ElectronicFinancialStatements.Enums;
using ElectronicFinancialStatements.ViewModels.AlgorithmSteps;
using ElectronicFinancialStatements.ViewModels.AlgorithmSteps.Enums;
using Xunit;

namespace BraneTor.Tests.FinancialStatements
{
    public class FilingStepsTests
    {
        [Fact]
        public void KasFiling_GoesForwardOnlyWithSignedFiles_AndSkipsTheSendingOnceSent()
        {
            // The second argument says whether the window was opened from a UPO; with true, KAS
            // starts on the UPO step.
            var steps = new StepsManager(FinancialStatementKind.KAS, false);

            Assert.Equal(StepKind.CREATING_AND_SIGNING_XML, steps.CurrentStep.StepKind);
            Assert.False(steps.CanDisplayPreviousStep());
            Assert.False(steps.CanDisplayNextStep(true, false, false, false, false, false));
            // Leaving the first step depends on the second flag, the one for signed files.
            Assert.True(steps.CanDisplayNextStep(true, true, false, false, false, false));

            steps.MoveToTheNextStep(false);
            // Two moves are made, passing the step between signing and building the package.
            steps.MoveToTheNextStep(false);
            Assert.Equal(StepKind.GENERATING_KAS_PACKAGE, steps.CurrentStep.StepKind);
            Assert.False(steps.CanDisplayNextStep(true, true, true, false, false, false));
            // At the package step the fourth flag must also be set before moving on.
            Assert.True(steps.CanDisplayNextStep(true, true, true, true, false, false));

            // Passing true skips the sending step, in both directions, once the package has been
            // sent.
            steps.MoveToTheNextStep(true);
            Assert.Equal(StepKind.GETTING_DISPLAYING_XML_UPO, steps.CurrentStep.StepKind);
            steps.MoveToThePreviousStep(true);
            Assert.Equal(StepKind.GENERATING_KAS_PACKAGE, steps.CurrentStep.StepKind);
        }

        [Fact]
        public void EachRecipient_HasItsSteps_AndAnOpenedUpoStartsOnTheUpoStep()
        {
            Assert.Equal(StepKind.GETTING_DISPLAYING_XML_UPO, new StepsManager(FinancialStatementKind.KAS, true).CurrentStep.StepKind);
            Assert.Equal(StepKind.CREATING_AND_SIGNING_XML, new StepsManager(FinancialStatementKind.KRS, true).CurrentStep.StepKind);
            var krs = new StepsManager(FinancialStatementKind.KRS, false);
            Assert.True(krs.ThereIsMoreThanOneStep);
            krs.MoveToTheNextStep(false);
            Assert.Equal(StepKind.SENDING_KRS, krs.CurrentStep.StepKind);
            // The KRS sending step is the last one, so no combination of flags allows going
            // further.
            Assert.False(krs.CanDisplayNextStep(true, true, true, true, true, true));
            var us = new StepsManager(FinancialStatementKind.US, false);
            // A US filing has a single step, which builds the PDF.
            Assert.False(us.ThereIsMoreThanOneStep);
            Assert.Equal(StepKind.CREATING_PDF_FOR_US, us.CurrentStep.StepKind);
        }
    }
}
