using CommandLineHost;
using CommandLineOptions;
using Xunit;

namespace BraneTor.Tests.Runner
{
    public class RunnerCommandLineTests
    {
        [Fact]
        public void CommandLineIsParsedIntoOptionsAndBadLinesAreRefused()
        {
            var parser = new ArgumentParser();

            RunOptions options = parser.ParseCommandLine(new[] { "--Operation", "op", "--ApplicationVersion", "2.3.4.5", "--ApplicationId", "1",
                "--ApplicationName", "Brane Tor", "--SourceFilePath", "a.xml", "--DestinationFilePath", "b.nordazo", "--FilePathToDownload", "http://127.0.0.1/f", "--FinStatCalcUnit", "2" });
            // Only these four options are required.
            RunOptions required = parser.ParseCommandLine(new[] { "--Operation", "op", "--ApplicationVersion", "1.0", "--ApplicationId", "5", "--ApplicationName", "x" });

            Assert.Equal("op", options.Operation);
            Assert.Equal("2.3.4.5", options.ApplicationVersion);
            Assert.Equal(1, options.ApplicationId);
            Assert.Equal("Brane Tor", options.ApplicationName);
            Assert.Equal("a.xml", options.SourceFilePath);
            Assert.Equal("b.nordazo", options.DestinationFilePath);
            Assert.Equal("http://127.0.0.1/f", options.FilePathToDownload);
            Assert.Equal(2, options.FinStatCalcUnit);
            Assert.Equal(5, required.ApplicationId);
            Assert.Null(required.SourceFilePath);
            // Omitted options keep their defaults: null for strings, 0 for numbers.
            Assert.Equal(0, required.FinStatCalcUnit);
            // Each of these is reported by App.AppStartup as ERROR_PARSING_PARAMETERS.
            Assert.Null(parser.ParseCommandLine(new[] { "--Operation", "op", "--ApplicationVersion", "1.0", "--ApplicationName", "x" }));
            // A non-numeric ApplicationId is refused.
            Assert.Null(parser.ParseCommandLine(new[] { "--Operation", "op", "--ApplicationVersion", "1.0", "--ApplicationId", "one", "--ApplicationName", "x" }));
            // An unknown option is refused.
            Assert.Null(parser.ParseCommandLine(new[] { "--Operation", "op", "--ApplicationVersion", "1.0", "--ApplicationId", "1", "--ApplicationName", "x", "--Unknown", "y" }));
            // Option names are case-sensitive: "--operation" does not match.
            Assert.Null(parser.ParseCommandLine(new[] { "--operation", "op", "--ApplicationVersion", "1.0", "--ApplicationId", "1", "--ApplicationName", "x" }));
        }
    }
}
