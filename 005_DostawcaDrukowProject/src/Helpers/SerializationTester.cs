/*
 * Checks that a text survives an XML round trip. TestSerialization wraps the text in a
 * SerializationTestObject, writes it to a uniquely named file in the configured temporary folder,
 * reads it back, and deletes the file in every case. Each step reports through a Status rather
 * than throwing, and reading runs only if writing succeeded. When reading fails on malformed XML,
 * text from the reported position is added to the message shown over the main window.
 */
using BraneTorSharedEntities.Interfaces;
using ExceptionExtensionProject;
using StatusOperacji;
using System;
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using System.Xml;
using WPFMessages;
using System.Windows;
using DostawcaDrukowProject.Entities;

namespace DostawcaDrukowProject.Helpers
{
	public class SerializationTester : ISerializationTester
	{
		/// <summary>
		/// Shared by all instances: it is the caption passed to Error.Show for write failures and
		/// the start of the message for read failures.
		/// </summary>
		private static string CaptionError;

		public Status TestSerialization(string textToSerialize)
		{
			const string message = "Wystąpił błąd w metodzie TestSerialization() klasy SerializationTester.";
			Status status = new Status(true);
			string filePath = null;

			try
			{
				string folderPath = WzoryDrukowUstawienia.Ustawienia.SciezkaTymczasowa;

				// A fresh GUID name keeps repeated or concurrent tests from reusing each other's
				// files.
				Guid guid = Guid.NewGuid();

				filePath = System.IO.Path.Combine(folderPath, guid.ToString() + ".xml");
				status = SerializeToFile(textToSerialize, filePath);

				if (status.Success == true)
				{
					status = DeserializeToFile(filePath);
				}
			}
			catch (Exception exception)
			{
				status.Success = false;
				status.Message = message;
				status.Details = exception.ErrorInfo();
			}
			finally
			{
				// Runs even after an exception. filePath is still null if the failure came before
				// the path was built, and TryDeleteFile handles that because File.Exists returns
				// false for null.
				TryDeleteFile(filePath);
			}

			return status;
		}

		private Status SerializeToFile(string textToSerialize, string filePath)
		{
			Status status = new Status(true);

			try
			{
				// A null or empty text writes no file. DeserializeToFile then finds no file and
				// keeps its successful status, so such a text passes the test.
				if (String.IsNullOrEmpty(textToSerialize) == false)
				{
					SerializationTestObject testObject = new SerializationTestObject { Text = textToSerialize };

					using (TextWriter writer = new StreamWriter(filePath))
					{
						new XmlSerializer(typeof(SerializationTestObject)).Serialize(writer, testObject);
					}
				}
			}
			catch (Exception exception)
			{
				status.Success = false;
				status.Message = exception.Message;
				status.Details = exception.ErrorInfo();

				if (Application.Current.MainWindow != null)
				{
					Error.Show(CaptionError, status.Details, Application.Current.MainWindow);
				}
			}


			return status;
		}
		private Status DeserializeToFile(string filePath)
		{
			string message = "";

			Status status = new Status(true);

			try
			{
				if (System.IO.File.Exists(filePath))
				{
					XmlReaderSettings readerSettings = new XmlReaderSettings();
					// Whitespace nodes are kept while reading rather than skipped.
					readerSettings.IgnoreWhitespace = false;
					XmlReader reader = XmlReader.Create(filePath, readerSettings);

					using (reader)
					{
						SerializationTestObject result = new XmlSerializer(typeof(SerializationTestObject)).Deserialize(reader) as SerializationTestObject;

						// A null result marks failure with no message and no error window.
						if (result == null)
						{
							status.Success = false;
						}
					}
				}
			}
			catch (Exception exception)
			{
				status.Success = false;
				status.Message = exception.Message;
				status.Details = exception.ErrorInfo();

				message = CaptionError;

				// XmlSerializer reports malformed XML as an exception that wraps an XmlException,
				// so the position is taken from InnerException.
				if (exception.InnerException is XmlException)
				{
					XmlException xmlException = exception.InnerException as XmlException;
					int lineNumber = xmlException.LineNumber;
					int linePosition = xmlException.LinePosition;
					string text = GetLineTextAndText(lineNumber, linePosition, filePath);

					if (String.IsNullOrEmpty(text) == false)
					{
						message += Environment.NewLine + "Błędne dane w linijce o numerze -> " + text + " w miejscu wskazanym przez strzałkę." + Environment.NewLine;
					}
				}

				if (Application.Current.MainWindow != null)
				{
					Error.Show(message, status.Details, Application.Current.MainWindow);
				}
			}

			return status;
		}

		/// <summary>
		/// Returns up to 100 characters of the given 1-based line, starting at index linePosition,
		/// or null when the file or line is empty or any step throws. Example: on a 250-character
		/// line at position 40, count is 210 and is capped to 100, giving Substring(40, 100). On a
		/// 30-character line at position 10, count is 20, giving Substring(10, 20).
		/// </summary>
		private string GetLineTextAndText(int lineNumber, int linePosition, string filePath)
		{
			string context = null;

			try
			{
				int symbolsCountAround = 100;

				string[] lines = null;
				string lineText = null;

				if (String.IsNullOrEmpty(filePath) == false)
				{
					string text = File.ReadAllText(filePath);

					if (String.IsNullOrEmpty(text) == false)
					{
						lines = text.Split(new string[] { Environment.NewLine }, StringSplitOptions.None);
					}

					if (lines != null && lines.Any())
					{
						lineText = lines[lineNumber - 1];
					}
				}

				if (String.IsNullOrEmpty(lineText) == false)
				{
					int count = lineText.Count() - linePosition;
					symbolsCountAround = count;

					if (count > 100)
					{
						symbolsCountAround = 100;
					}

					context = lineText.Substring(linePosition, symbolsCountAround);
				}
			}
			catch
			{

			}

			return context;
		}

		/// <summary>
		/// Best-effort cleanup: a failed delete is ignored, so it cannot replace the result of the
		/// test.
		/// </summary>
		private void TryDeleteFile(string filePath)
		{
			try
			{
				if (System.IO.File.Exists(filePath) == true)
				{
					System.IO.File.Delete(filePath);
				}
			}
			catch { }
		}
	}
}
