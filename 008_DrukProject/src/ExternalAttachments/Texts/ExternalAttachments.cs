/*
 * Holds the Polish user-facing messages for the external attachments feature as static read-only
 * properties, each returning a fixed string built on every read.
 */
using System;

namespace DrukProject.ExternalAttachments.Texts
{
    /// <summary>
    /// Declared abstract with only static members, so it cannot be instantiated directly and serves
    /// as a container for the texts.
    /// </summary>
    public abstract class ExternalAttachments
    {
        public static string MissingConfiguration
        {
            get
            {
                return "Brak konfiguracji pliku: ExternalAttachmentsSettings.xml.";
            }
        }

        public static string MissingEntryToRemove
        {
            get
            {
                return "Brak pozycji do usunięcia z listy plików.";
            }
        }

        public static string FileHasBeenRemoved
        {
            get
            {
                return "Plik został usunięty.";
            }
        }

        public static string ErrorFileNamesGeneralText
        {
            get
            {
                // Environment.NewLine splits the message into two lines, using the line break of
                // the platform the code runs on.
                return "Błąd podczas deserializacji XML z nazwami plików załączników." + Environment.NewLine +
                        "Spróbuj ponownie wczytać formularz. Jeżeli problem się powtórzy, skontaktuj się z działem wsparcia.";
            }
        }

        public static string ErrorFileMustHaveUniqueFileName
        {
            get
            {
                // Contains a {0} placeholder for the file name, which callers fill through
                // string.Format; the name ends the first line and the explanation follows on the
                // next one.
                return "Plik o nazwie: {0}" + Environment.NewLine +
                        "został już mimo wszystko dodany w czasie współbieżnego użytkowania.";
            }
        }

        public static string QuestionDoYouWantToRemoveFile
        {
            get
            {
                // The {0} placeholder receives the name of the file to be removed when formatted
                // with string.Format.
                return "Czy napewno usunąć plik {0}? Operację tą można cofnąć przyciskiem \"Anuluj\" poniżej i wyjściu z formularza bez zatwierdzania.";
            }
        }
    }
}
