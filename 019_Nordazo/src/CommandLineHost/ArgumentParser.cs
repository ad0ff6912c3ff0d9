/*
 * Parses the command-line arguments into RunOptions with the CommandLine library, and returns null
 * when parsing fails.
 */
using CommandLine;
using CommandLineOptions;

namespace CommandLineHost
{
	class ArgumentParser
	{
		public RunOptions ParseCommandLine(string[] args)
		{
			RunOptions options = null;

			Parser
				.Default
				.ParseArguments<RunOptions>(args)
				.WithParsed(parsed => options = parsed);

			return options;
		}
	}
}
