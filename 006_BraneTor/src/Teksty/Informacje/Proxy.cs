/*
 * Builds the proxy credential prompt by formatting the server address into a Messages template.
 */
namespace BraneTor.Teksty.Informacje
{
    public abstract class Proxy
    {
        public static string PodajDaneUwierzytelniajace(string adres)
        {
            return string.Format(Messages.serwerWymagaUwierzytelnienia,adres);
        }
    }
}
