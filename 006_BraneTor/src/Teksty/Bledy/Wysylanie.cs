namespace BraneTor.Teksty.Bledy
{
    /// <summary>
    /// Error texts of sending a form by e-mail.
    /// </summary>
    public static class Wysylanie
    {
        public static string BladNiezdefiniowanyTypWysylaniaWiadomosci { get { return "Niezdefiniowany sposób wysyłania wiadomości: {0}."; } }
        public static string BladPlikNieIstnieje { get { return "Plik do wysłania nie istnieje."; } }
        public static string BladPrzyWysylaniuEmaila { get { return "Wystąpił błąd podczas wysyłania wiadomości e-mail."; } }
    }
}
