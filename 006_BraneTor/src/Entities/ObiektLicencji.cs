/*
 * Holds a license kind, a document name and a list of attachments, which the constructor starts
 * empty rather than null.
 */
using Nordazo.AktywacjaAplikacji;
using Nordazo.AktywacjaAplikacji.Enums;
using System.Collections.Generic;

namespace BraneTor.Entities
{
    public class ObiektLicencji
    {
        public RodzajAktywacji RodzajLicencji { get; set; }
        public string NazwaDokumentu { get; set; }
        public List<string> Zalaczniki { get; set; }

        public ObiektLicencji()
        {
            Zalaczniki = new List<string>();
        }
    }
}
