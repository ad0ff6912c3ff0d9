/*
 * Declares the options that CommandLine fills from the arguments. Operation, ApplicationVersion,
 * ApplicationId and ApplicationName are required; the file paths and the calculation unit are
 * optional.
 */
using CommandLine;

namespace CommandLineOptions
{
	class RunOptions
	{
		[Option ("Operation", Required = true, HelpText = "Okleslenie operacji do uruchomienia")]
		public string Operation
		{
			get;
			set;
		}

		[Option ("SourceFilePath", Required = false, HelpText = "Sciezka do pliku zrodlowego")]
		public string SourceFilePath
		{
			get;
			set;
		}

		[Option ("DestinationFilePath", Required = false, HelpText = "Sciezka do pliku wynikowego")]
		public string DestinationFilePath
		{
			get;
			set;
		}

		[Option ("FilePathToDownload", Required = false, HelpText = "Sciezka do pliku do pobrania z serwera")]
		public string FilePathToDownload
		{
			get;
			set;
		}

		/// <summary>
		/// When this option is absent, the int keeps its default of zero.
		/// </summary>
		[Option ("FinStatCalcUnit", Required = false, HelpText = "Jednostka obliczeniowa sprawozdania finansowego")]
		public int FinStatCalcUnit
		{
			get;
			set;
		}

		[Option ("ApplicationVersion", Required = true, HelpText = "Wersja programu")]
		public string ApplicationVersion
		{
			get;
			set;
		}

		/// <summary>
		/// A value that cannot convert to an int makes the whole parse fail, so ArgumentParser
		/// returns null.
		/// </summary>
		[Option ("ApplicationId", Required = true, HelpText = "Identyfikator aplikacji")]
		public int ApplicationId
		{
			get;
			set;
		}

		[Option ("ApplicationName", Required = true, HelpText = "Nazwa aplikacji")]
		public string ApplicationName
		{
			get;
			set;
		}
	}
}
