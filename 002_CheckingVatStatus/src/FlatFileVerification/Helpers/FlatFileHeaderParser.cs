/*
 * Reads the header object of a flat file without parsing the whole file. It copies the lines from
 * the one holding the header key up to the first closing brace, wraps them in braces and
 * deserializes the result. Failures appear in the result's Status and are not thrown.
 */
using CheckingVatStatus.Entitites;
using CheckingVatStatus.FlatFileVerification.Messages;
using ExceptionExtensionProject;
using StatusOperacji;
using System;
using System.IO;
using System.Text;

namespace CheckingVatStatus.FlatFileVerification.Helpers
{
    public static class FlatFileHeaderParser
    {
        public static FlatFileHeaderResult ExtractHeader(string filePath)
        {
            FlatFileHeaderResult flatFileHeaderResult = new FlatFileHeaderResult();
            try
            {
                string stringToJson = CreateJsonHeader(filePath);
                if (!string.IsNullOrEmpty(stringToJson))
                {
                    // ParseJson returns null instead of throwing, so malformed JSON leaves Header
                    // null and Status untouched.
                    Header header = DataHelper.ParseJson<Header>(stringToJson);
                    flatFileHeaderResult.Header = header;
                }
                else
                {
                    // A null result from CreateJsonHeader means the file could not be read.
                    flatFileHeaderResult.Status = new Status(false, "Nie udało się odczytać nagłówka pliku płaskiego");
                }
            }
            catch (Exception ex)
            {
                flatFileHeaderResult.Status = new Status(false, "Wystąpił błąd podczas pobierania nagłówka pliku płaskiego",
                    ExceptionExtension.ErrorInfo(ex));
            }
            return flatFileHeaderResult;
        }

        /// <summary>
        /// Returns the header lines wrapped in braces, or null when the file cannot be read.
        /// </summary>
        public static string CreateJsonHeader(string filePath)
        {
            try
            {
                StringBuilder stringBuilder = new StringBuilder();
                using (StreamReader sr = new StreamReader(filePath))
                {
                    string currentLine;
                    bool headerContains = false;
                    while ((currentLine = sr.ReadLine()) != null)
                    {
                        // The key is matched anywhere in a line. From there every line is appended
                        // until a line containing "}" is met, so lines "naglowek":{, "a":"1" and }
                        // become {"naglowek":{"a":"1"}}.
                        if (currentLine.Contains(ParsingMessages.HeaderName))
                        {
                            headerContains = true;
                            stringBuilder.Append("{");
                        }

                        if (headerContains)
                        {
                            if (currentLine.Contains("}"))
                            {
                                int lineWithBraceIndex = currentLine.IndexOf("}");
                                // The width passed to PadLeft is the brace's position, which is
                                // below the line's length, so the line is appended unchanged,
                                // including anything after the brace.
                                stringBuilder.Append(currentLine.PadLeft(lineWithBraceIndex));
                                break;
                            }

                            stringBuilder.Append(currentLine);
                        }
                    }
                }
                // If the key never appears the result is just "}", which is not empty, so
                // ExtractHeader still parses it and gets a null header.
                stringBuilder.Append("}");
                return stringBuilder.ToString();
            }
            catch
            {
                return null;
            }
        }
    }
}
