using System.Collections.Generic;

namespace BraneTorSharedResources
{
    /// <summary>
    /// The shared texts read by key (their resource file is not in the sources); each text after its key. An unknown key gives null.
    /// </summary>
    public static class ResourcesManager
    {
        private static readonly Dictionary<string, string> Texts = new Dictionary<string, string>
        {
            { "FormIsNotUpToDateOrNonExistentViewModel.MessageFormDoesntExist", "Ten druk nie jest już dostępny w katalogu druków." },
            { "FormIsNotUpToDateOrNonExistentViewModel.MessageFormIsOutOfDate", "Dostępna jest nowsza wersja tego druku." },
        };

        public static string GetString(string key)
        {
            Texts.TryGetValue(key, out string text);
            return text;
        }
    }
}
