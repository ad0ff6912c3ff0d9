using System;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Xml;
using BazaKontrahentowProject.Entities;

namespace BazaKontrahentowProject.Export
{
    /// <summary>
    /// Eksport bazy podmiotów do arkusza (XML Spreadsheet, otwierany przez Excel jako .xls).
    /// </summary>
    public static class EksportBazyPodmiotow
    {
        /// <summary>
        /// Zapisuje wszystkich kontrahentów do pliku: wiersz nagłówka z nazwami właściwości, potem wiersz na kontrahenta
        /// (właściwości prostych typów). Postęp i nazwę kontrahenta zgłasza przez worker; przerwany zwraca false.
        /// </summary>
        public static bool EksportujDoXls(string sciezka, BackgroundWorker worker)
        {
            // Columns come from every public readable property of a simple type, including derived
            // ones such as AdresPelny. Entity, dictionary and collection properties are skipped.
            // The header and the rows use the same list, so they stay aligned.
            var kolumny = typeof(Kontrahent).GetProperties(BindingFlags.Public | BindingFlags.Instance)
                .Where(p => p.CanRead && p.GetIndexParameters().Length == 0 && CzyProsty(p.PropertyType)).ToList();

            using (var session = NHibernateSessionManager.Instance.GetSession())
            using (var xml = XmlWriter.Create(sciezka, new XmlWriterSettings { Indent = true }))
            {
                var kontrahenci = Kontrahent.Lista(session).ToList();
                const string ss = "urn:schemas-microsoft-com:office:spreadsheet";
                xml.WriteProcessingInstruction("mso-application", "progid=\"Excel.Sheet\"");
                xml.WriteStartElement("Workbook", ss);
                // Declares the ss prefix, so the Name and Type attributes are written in the
                // spreadsheet namespace.
                xml.WriteAttributeString("xmlns", "ss", null, ss);
                xml.WriteStartElement("Worksheet", ss);
                xml.WriteAttributeString("Name", ss, "Kontrahenci");
                xml.WriteStartElement("Table", ss);
                ZapiszWiersz(xml, ss, kolumny.Select(k => k.Name));
                for (int i = 0; i < kontrahenci.Count; i++)
                {
                    if (worker != null && worker.CancellationPending)
                        return false;
                    var kontrahent = kontrahenci[i];
                    // Invariant culture keeps dates and numbers the same on every machine. A null
                    // value becomes an empty cell.
                    ZapiszWiersz(xml, ss, kolumny.Select(k => Convert.ToString(k.GetValue(kontrahent, null), System.Globalization.CultureInfo.InvariantCulture)));
                    if (worker != null && worker.WorkerReportsProgress)
                        worker.ReportProgress((i + 1) * 100 / kontrahenci.Count, kontrahent.Nazwa);
                }
                // Closes Table, Worksheet and Workbook, which are still open.
                xml.WriteEndDocument();
            }
            return true;
        }

        private static bool CzyProsty(Type typ)
        {
            // Unwraps Nullable so int? and DateTime? count as simple.
            typ = Nullable.GetUnderlyingType(typ) ?? typ;
            return typ.IsPrimitive || typ.IsEnum || typ == typeof(string) || typ == typeof(decimal) || typ == typeof(DateTime);
        }

        private static void ZapiszWiersz(XmlWriter xml, string ss, System.Collections.Generic.IEnumerable<string> wartosci)
        {
            xml.WriteStartElement("Row", ss);
            foreach (var wartosc in wartosci)
            {
                xml.WriteStartElement("Cell", ss);
                xml.WriteStartElement("Data", ss);
                // Every cell is typed String, numbers and dates included.
                xml.WriteAttributeString("Type", ss, "String");
                xml.WriteString(wartosc ?? string.Empty);
                xml.WriteEndElement();
                xml.WriteEndElement();
            }
            xml.WriteEndElement();
        }
    }
}
