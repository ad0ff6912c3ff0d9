/*
 * ConversionStatus reports the outcome of a conversion: whether it succeeded, whether to show an
 * error, and any details. ConversionManager is the abstract base that subclasses complete by
 * implementing RunConversion. Its helpers let the user pick a source file, create a per-run
 * temporary folder, and build the command line. They then create a process for the configured
 * executable and turn its exit code into a ConversionStatus. The temporary folder path is the only
 * state that changes between calls, so CreateNewTempFileLocation must run before
 * CleanTempLocations has anything to remove.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Runtime.CompilerServices;
using System.Text;
using System.Windows.Forms;
using PelraVia.FinancialStatement.Tools.FileDownloader;
using PelraVia.General.Tools.FileDownloader;
using Nordazo.ExternalTasksRunner.ExitCodes;
using ResourceAccess;
using WzoryDrukowUstawienia;
namespace PelraVia.General.Tools.ConversionManager
{
	/// <summary>
	/// The setters are internal, so code outside this assembly sees only the values passed to a
	/// constructor.
	/// </summary>
	public class ConversionStatus
	{
		public bool Success { get; [MethodImpl(MethodImplOptions.NoInlining)] internal set; }

		public bool DisplayErrorMessage { get; [MethodImpl(MethodImplOptions.NoInlining)] internal set; }

		public string ErrorDetails { get; [MethodImpl(MethodImplOptions.NoInlining)] internal set; }

		[MethodImpl(MethodImplOptions.NoInlining)]
		public ConversionStatus(bool success, bool displayErrorMessage)
		{
			Success = success;
			DisplayErrorMessage = displayErrorMessage;
		}

		/// <summary>
		/// This constructor chains to the two-argument one and then sets ErrorDetails; the
		/// two-argument form leaves ErrorDetails null.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public ConversionStatus(bool success, bool displayErrorMessage, string errorDetails)
			: this(success, displayErrorMessage)
		{
			ErrorDetails = errorDetails;
		}
	}
	public abstract class ConversionManager
	{
		private readonly int applicationId;

		private readonly string appPathToRunConversion;

		/// <summary>
		/// Holds the folder from the latest CreateNewTempFileLocation call; a new call overwrites
		/// it, so an earlier folder is no longer tracked for cleanup.
		/// </summary>
		private string tempLocation;

		private readonly Version applicationVersion;

		private readonly string applicationName;

		public abstract ConversionStatus RunConversion(string sourceXmlFilePath, string destinationFilePath, WzoryDrukowWebService.DrukiWebService.NordazoDrukiPortType nordazoDrukiWsClient, System.Windows.Window parentWindow);

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected ConversionManager(int applicationId, Version applicationVersion, string applicationName, string appPathToRunConversion)
		{
			this.applicationId = applicationId;
			this.applicationVersion = applicationVersion;
			this.applicationName = applicationName;
			this.appPathToRunConversion = appPathToRunConversion;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public string CreateNewTempFileLocation(string sourceFileName)
		{
			// Each call uses a new GUID folder under the configured temp path and a fixed
			// subfolder, so separate runs never share a folder.
			tempLocation = Path.Combine(Ustawienia.SciezkaTymczasowa, ResourceBootstrap.DecryptString(2768), Guid.NewGuid().ToString());
			if (!Directory.Exists(tempLocation))
			{
				Directory.CreateDirectory(tempLocation);
			}
			// Only the path is built, not the file. For source "report.xml" it is the new folder
			// plus "report" plus RozszerzeniePlikNordazo.
			return Path.Combine(tempLocation, Path.GetFileNameWithoutExtension(sourceFileName) + Ustawienia.RozszerzeniePlikNordazo);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void CleanTempLocations()
		{
			// Returns early when nothing was created, cleanup already ran, or the folder was
			// removed by other means.
			if (string.IsNullOrWhiteSpace(tempLocation))
			{
				return;
			}
			if (!Directory.Exists(tempLocation))
			{
				return;
			}
			try
			{
				// Locked files are released before the recursive delete. Any failure is swallowed
				// and tempLocation is kept, so a later call can try again.
				FileLockerProject.FileLocker.Instancja.UnlockLockedFiles(tempLocation);
				Directory.Delete(tempLocation, recursive: true);
				tempLocation = string.Empty;
			}
			catch
			{
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public FileToConvertInfo SelectFileToConvert()
		{
			using (OpenFileDialog openFileDialog = new OpenFileDialog())
			{
				openFileDialog.Filter = ResourceBootstrap.DecryptString(2792);
				// Cancelling counts as success with an empty FilePath, so callers must check for
				// an empty path to tell a cancel from a chosen file.
				if (openFileDialog.ShowDialog() != DialogResult.OK)
				{
					return new FileToConvertInfo
					{
						Success = true,
						FilePath = string.Empty
					};
				}
				// The chosen file's extension is compared with a fixed resource string, ignoring
				// case. A mismatch gives Success false with a message and no path.
				if (string.Compare(new FileInfo(openFileDialog.FileName).Extension, ResourceBootstrap.DecryptString(2846), ignoreCase: true) == 0)
				{
					return new FileToConvertInfo
					{
						Success = true,
						FilePath = openFileDialog.FileName
					};
				}
				return new FileToConvertInfo
				{
					Success = false,
					Message = PelraVia.General.Texts.ConvertXmlIntoNordazoTexts.IncorrctFileExtensionOfSourceFile
				};
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected Process CreateProcess(string commandLineArguments)
		{
			Process process = new Process();
			process.EnableRaisingEvents = false;
			process.StartInfo.FileName = appPathToRunConversion;
			// The process is returned without being started; the caller starts it and reads its
			// exit code.
			process.StartInfo.UseShellExecute = true;
			process.StartInfo.CreateNoWindow = true;
			process.StartInfo.Arguments = commandLineArguments;
			return process;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected string PrepareCommandLineArgumentsForConversionProcess(string operationName, string sourceXmlFilePath, string destinationFilePath, OnlineFileInfo onlineFileInfo)
		{
			StringBuilder sb = new StringBuilder();
			// Each argument is built by Format, then appended. The application name and file paths
			// are wrapped in the same resource string on both sides.
			sb.AppendFormat(Format(ResourceBootstrap.DecryptString(2858), operationName), new object[0]);
			sb.AppendFormat(Format(ResourceBootstrap.DecryptString(2880), applicationId.ToString()), new object[0]);
			sb.AppendFormat(Format(ResourceBootstrap.DecryptString(2910), string.Concat(ResourceBootstrap.DecryptString(2944), applicationName, ResourceBootstrap.DecryptString(2944))), new object[0]);
			sb.AppendFormat(Format(ResourceBootstrap.DecryptString(2950), string.Format(ResourceBootstrap.DecryptString(2990), applicationVersion)), new object[0]);
			sb.Append(Format(ResourceBootstrap.DecryptString(3004), string.Concat(ResourceBootstrap.DecryptString(2944), sourceXmlFilePath, ResourceBootstrap.DecryptString(2944))));
			sb.Append(Format(ResourceBootstrap.DecryptString(3036), string.Concat(ResourceBootstrap.DecryptString(2944), destinationFilePath, ResourceBootstrap.DecryptString(2944))));
			sb.Append(Format(ResourceBootstrap.DecryptString(3078), string.Concat(ResourceBootstrap.DecryptString(2944), onlineFileInfo.FilePath, ResourceBootstrap.DecryptString(2944))));
			return sb.ToString();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected string PrepareCommandLineArgumentsForConversionProcess(string operationName, string sourceXmlFilePath, string destinationFilePath, FinancialStatementOnlineFileInfo financialStatementOnlineFileInfo)
		{
			// The cast binds this call to the OnlineFileInfo overload rather than to this one. The
			// calculations unit is then appended as its integer value.
			StringBuilder stringBuilder = new StringBuilder(PrepareCommandLineArgumentsForConversionProcess(operationName, sourceXmlFilePath, destinationFilePath, (OnlineFileInfo)financialStatementOnlineFileInfo));
			string value = ResourceBootstrap.DecryptString(3118);
			stringBuilder.AppendFormat(Format(value, ((int)financialStatementOnlineFileInfo.CalculationsUnit).ToString()), new object[0]);
			return stringBuilder.ToString();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private string Format(string format, string value)
		{
			// An argument's text is a fixed prefix, the name, a fixed separator, and then the
			// value.
			return ResourceBootstrap.DecryptString(3152) + format + ResourceBootstrap.DecryptString(3162) + value;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected ConversionStatus GetConversionStatus(int processExitCode, string destinationFilePath)
		{
			ExitCode exitCode = ExitCodesFactory.GetExitCode(processExitCode);
			// Success needs both the SUCCESS exit code and an existing destination file. For
			// example, a SUCCESS code with no file gives false, while the display flag and
			// description still come from the exit code.
			bool success = exitCode.ExitCodeValue == (int)ExitCodeValues.SUCCESS && File.Exists(destinationFilePath);
			return new ConversionStatus(success, exitCode.DisplayErrorMessage, exitCode.Description);
		}
	}
}
