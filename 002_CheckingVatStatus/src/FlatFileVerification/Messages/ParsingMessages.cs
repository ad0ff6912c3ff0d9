/*
 * Names of the JSON keys that the flat file line scanners look for.
 */
namespace CheckingVatStatus.FlatFileVerification.Messages
{
    public static class ParsingMessages
    {
        public static string HeaderName => "naglowek";

        public static string MasksName => "maski";

        /// <summary>
        /// Hash lines are compared only after the line that contains this key.
        /// </summary>
        public static string ActiveSubjectsName => "skrotyPodatnikowCzynnych";
    }
}
