using System.Linq;
using DostawcaDrukowProject.FormsManager.Loggers;
using StatusOperacji.Interfaces;
using Xunit;

namespace BraneTor.Tests.FormsProvider
{
    public class FormsManagerLoggerTests
    {
        [Fact]
        public void TheLoggerKeepsTheFailedEntriesAsErrorsUntilItIsCleared()
        {
            var collected = new StatusLoggerWithCollectionOfEntries();
            IStatusLoggerWithSummary logger = collected;

            // Only failed entries count as errors, so the successful one stays out of GetErrors.
            logger.Log(true, "form attached");
            logger.Log(false, "form not found", "id 101");
            Assert.True(logger.ThereWasError);
            // A failed summary message joins the errors after the logged ones, keeping their
            // order.
            logger.LogSummaryMessage(false, "update failed");

            Assert.Equal(new[] { "form not found", "update failed" }, collected.GetErrors().Select(e => e.Message));
            Assert.Equal("id 101", collected.GetErrors().First().Details);

            // ClearLogger resets both the error flag and the collected entries.
            collected.ClearLogger();
            Assert.False(logger.ThereWasError);
            Assert.Empty(collected.GetErrors());
        }
    }
}
