/*
 * Builds an in-memory table of the status codes the API can report, each with a Polish description
 * and success flags, and answers lookups by number. GetCode finds an entry, and IsDocument
 * classifies one by its numeric range. Only code 200 is marked as the final success. Codes
 * 120–130, 201 and every 3xx code except 300 are marked successful but not final, while 300 and
 * all 4xx refusals are unsuccessful.
 */
using System.Collections.Generic;
using System.Linq;

namespace ElectronicFinancialStatements.KasApi.ApiStatusCodes
{
    public class StatusCodeRepo
    {
        /// <summary>
        /// Every code appears once, so the order of entries does not affect lookups, even though
        /// 410 sits between 310 and 311.
        /// </summary>
        private readonly List<StatusCode> _statusCodes;

        public StatusCodeRepo()
        {
            // The list must exist before PopulateStatusCodeRepo runs, because that method calls
            // AddRange on it; the constructor is the only caller.
            _statusCodes = new List<StatusCode>();
            PopulateStatusCodeRepo();
        }

        void PopulateStatusCodeRepo()
        {
            // Each 4xx refusal sits beside the 3xx hold for the same check, for example 320 with
            // success true and 420 with success false. Pairs such as 301/302 or 331/332/333 share
            // one description but stay separate entries.
            _statusCodes.AddRange(new List<StatusCode>
            {
                new StatusCode(120,"Przyjęty do przetwarzania", true),
                new StatusCode(121,"Czekający w kolejce na przetwarzanie", true),
                new StatusCode(122,"W trakcie przetwarzania", true),
                new StatusCode(130, "Przetwarzanie poprawne", true),
                new StatusCode(200, "Przetwarzanie poprawne – UPD wygenerowane poprawnie", true, true),
                new StatusCode(201, "Przetwarzanie poprawne – UPD wygenerowane z nieprawidłowościami", true),
                new StatusCode(300, "Odmowa przyjęcia dokumentu: Nieprawidłowa budowa pliku JPK nie będącego deklaracją NIP działający w czyimś imieniu dokumentu: XML niezgodny z formalnym schematem lub nie może zostać zidentyfikowany jako dokument JPK", false),
                new StatusCode(301, "Błędny NIP działający w czyimś imieniu - podmiot: Nieprawidłowy numer NIP", true),
                new StatusCode(302, "Błędny NIP działający w czyimś imieniu - podmiot: Nieprawidłowy numer NIP", true),
                new StatusCode(310, "Przetwarzanie wstrzymane – nie wykryto zestawu deklaracji (CIT-D), zweryfikuj czy na pewno realizujesz wymagane prawem działania dla wybranego JPK", true),
                new StatusCode(410, "Odmowa przyjęcia dokumentu – nie wykryto wymaganej deklaracji(CIT-D), zweryfikuj czy na pewno realizujesz wymagane prawem działania dla wybranego JPK", false),
                new StatusCode(311, "Nieprawidłowy zestaw deklaracji - informacje w sprawozdaniu finansowym niezgodne z informacjami podanymi w deklaracji CIT", true),
                new StatusCode(312, "Nieprawidłowy zestaw deklaracji - informacje w sprawozdaniu finansowym niezgodne z informacjami podanymi w deklaracji CIT", true),
                new StatusCode(320, "Przetwarzanie wstrzymane – co najmniej jeden z numerów PESEL w dokumencie JPK jest nieprawidłowy", true),
                new StatusCode(420, "Odmowa przyjęcia – co najmniej jeden z numerów PESEL w dokumencie JPK jest nieprawidłowy", false),
                new StatusCode(321, "Niezgodny NIP - dokument: Zalogowany w imieniu innego podmiotu", true),
                new StatusCode(322, "Niezgodny NIP - dokument: Zalogowany w imieniu innego podmiotu", true),
                new StatusCode(330, "Przetwarzanie wstrzymane – co najmniej jeden podatnik wskazany w JPK działa w ramach wielkiej grupy podatkowej i nie dołączono samooceny zgodności z zasadami TP", true),
                new StatusCode(430, "Odmowa przyjęcia dokumentu - co najmniej jeden podatnik wskazany w JPK działa w ramach wielkiej grupy podatkowej i nie dołączono samooceny zgodności z zasadami TP", false),
                new StatusCode(331, "Zdefiniowana w JPK para „tatus osoby składającej podpis i forma organizacyjna nie jest zgodna ze wskazaniami administratora odpowiedniej e-usługi", true),
                new StatusCode(332, "Zdefiniowana w JPK para „tatus osoby składającej podpis i forma organizacyjna nie jest zgodna ze wskazaniami administratora odpowiedniej e-usługi", true),
                new StatusCode(333, "Zdefiniowana w JPK para „tatus osoby składającej podpis i forma organizacyjna nie jest zgodna ze wskazaniami administratora odpowiedniej e-usługi", true),
                new StatusCode(340, "Przetwarzanie wstrzymane – co najmniej jeden z NIP w dokumencie JPK zawiera nieprawidłowość na poziomie krajów członkowskich UE", true),
                new StatusCode(440, "Odmowa przyjęcia dokumentu - co najmniej jeden z NIP w dokumencie JPK zawiera nieprawidłowość na poziomie krajów członkowskich UE", false),
                new StatusCode(341, "Niezgodny NIP - dokument: Brak powiązania z zalogowanym podmiotem na poziomie albo byłych krajów członkowskich UE", true),
                new StatusCode(342, "Niezgodny NIP - dokument: Brak powiązania z zalogowanym podmiotem na poziomie albo byłych krajów członkowskich UE", true),
                new StatusCode(350, "Nie można zweryfikować dostarczonego pliku z uwagi na wyłączoną weryfikację semantyczną dla tego podmiotu w centralnym rejestrze podatników", true),
                new StatusCode(450, "Odmowa przyjęcia dokumentu - nie można zweryfikować dostarczonego pliku", false)
            });
        }

        /// <summary>
        /// Scans the 28 entries in order and returns the first one whose Code matches. An unlisted
        /// number such as 999 gives null, so callers must check the result before reading
        /// Description or Success.
        /// </summary>
        public StatusCode GetCode(int code)
        {
            return _statusCodes.FirstOrDefault(x => x.Code == code);
        }

        /// <summary>
        /// Whether the status comes with a document: the UPO, issued once processing ended with an
        /// official receipt (the 2xx codes).
        /// </summary>
        public static bool IsDocument(StatusCode statusCode)
        {
            // For example, 200 and 201 give true, while 130 and 300 give false. The null check
            // lets an unknown code from GetCode be passed straight in, giving false instead of
            // throwing.
            return statusCode != null && statusCode.Code >= 200 && statusCode.Code < 300;
        }
    }
}
