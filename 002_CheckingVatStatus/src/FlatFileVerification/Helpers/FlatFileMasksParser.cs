using CheckingVatStatus.FlatFileVerification.Entities;
using CheckingVatStatus.FlatFileVerification.Messages;
using ExceptionExtensionProject;
using StatusOperacji;
using System;
using System.IO;
using System.Text;

namespace CheckingVatStatus.FlatFileVerification.Helpers
{
    public static class FlatFileMasksParser
    {
        /// <summary>
        /// Reads the masks array of a flat file without parsing the whole file. It copies the lines
        /// from the one holding the masks key up to the first closing bracket, wraps them in braces
        /// so the array becomes a property of an object, and deserializes that. Failures appear in
        /// the result's Status and are not thrown.
        /// </summary>
        public static FlatFilesMaskResult ExtractMasks(string filePath)
        {
            FlatFilesMaskResult flatFileMasksResult = new FlatFilesMaskResult();
            try
            {
                string stringToJson = CreateJsonMasks(filePath);
                if (!string.IsNullOrEmpty(stringToJson))
                {
                    // ParseJson returns null instead of throwing, so malformed JSON leaves Masks
                    // null and Status untouched.
                    Masks header = DataHelper.ParseJson<Masks>(stringToJson);
                    flatFileMasksResult.Masks = header;
                }
                else
                {
                    // A null result from CreateJsonMasks means the file could not be read.
                    flatFileMasksResult.Status = new Status(false, "Nie udało się odczytać nagłówka pliku płaskiego");
                }
            }
            catch (Exception ex)
            {
                flatFileMasksResult.Status = new Status(false, "Wystąpił błąd podczas pobierania masek w pliku płaskim",
                    ExceptionExtension.ErrorInfo(ex));
            }
            return flatFileMasksResult;
        }

        /// <summary>
        /// Returns the mask lines wrapped in braces, or null when the file cannot be read.
        /// </summary>
        public static string CreateJsonMasks(string filePath)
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
                        // The key is matched anywhere in a line, so lines "maski":[, "12XX" and ]
                        // become {"maski":["12XX"]}.
                        if (currentLine.Contains(ParsingMessages.MasksName))
                        {
                            headerContains = true;
                            stringBuilder.Append("{");
                        }

                        if (headerContains)
                        {
                            if (currentLine.Contains("]"))
                            {
                                int lineWithBracketIndex = currentLine.IndexOf("]");
                                // The width passed to PadLeft is the bracket's position, which is
                                // below the line's length, so the whole line is appended
                                // unchanged.
                                stringBuilder.Append(currentLine.PadLeft(lineWithBracketIndex));
                                break;
                            }

                            stringBuilder.Append(currentLine);
                        }
                    }
                }
                // If the key never appears the result is just "}", which is not empty, so
                // ExtractMasks still parses it and gets null masks.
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
