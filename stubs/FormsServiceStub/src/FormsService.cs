// Stand-in for the NordazoDruki forms SOAP service: an HttpListener on 127.0.0.1 that reads the SOAP request, answers the operations the parts call from its Catalogue, and serves the catalogue's files under /files/.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Xml;
using System.Xml.Linq;

namespace FormsServiceStub
{
    public class FormsService : IDisposable
    {
        private static readonly XNamespace Soap = "http://schemas.xmlsoap.org/soap/envelope/";
        private static readonly XNamespace SoapEnc = "http://schemas.xmlsoap.org/soap/encoding/";
        private static readonly XNamespace Xsi = "http://www.w3.org/2001/XMLSchema-instance";
        private const string TypesNamespace = "urn:s";

        private readonly HttpListener listener = new HttpListener();
        private readonly Thread thread;

        public Catalogue Catalogue { get; private set; }

        /// <summary>The service address, e.g. http://127.0.0.1:port/soap/NordazoDruki.</summary>
        public string Address { get { return BaseAddress + "soap/NordazoDruki"; } }

        public string BaseAddress { get; private set; }

        /// <param name="port">0 takes a free port.</param>
        public FormsService(int port = 0, Catalogue catalogue = null)
        {
            Catalogue = catalogue ?? new Catalogue();
            if (port == 0)
            {
                var probe = new TcpListener(IPAddress.Loopback, 0);
                probe.Start();
                port = ((IPEndPoint)probe.LocalEndpoint).Port;
                probe.Stop();
            }
            BaseAddress = "http://127.0.0.1:" + port + "/";
            listener.Prefixes.Add(BaseAddress);
            listener.Start();
            thread = new Thread(Serve) { IsBackground = true };
            thread.Start();
        }

        public void Dispose()
        {
            listener.Close();
        }

        private void Serve()
        {
            while (listener.IsListening)
            {
                HttpListenerContext context;
                try { context = listener.GetContext(); }
                catch { return; }
                ThreadPool.QueueUserWorkItem(_ => Handle(context));
            }
        }

        private void Handle(HttpListenerContext context)
        {
            try
            {
                string path = context.Request.Url.AbsolutePath;
                if (context.Request.HttpMethod != "POST")
                {
                    // A GET on the service's own address (the program's connection check) is answered with its name.
                    byte[] file = path == "/soap/NordazoDruki" ? Encoding.UTF8.GetBytes("NordazoDruki")
                        : path.StartsWith("/files/") ? Catalogue.FileContent(Uri.UnescapeDataString(path.Substring("/files/".Length))) : null;
                    if (file == null)
                        context.Response.StatusCode = 404;
                    else
                    {
                        context.Response.ContentType = "application/octet-stream";
                        context.Response.OutputStream.Write(file, 0, file.Length);
                    }
                    return;
                }
                XDocument request;
                using (var reader = new StreamReader(context.Request.InputStream, Encoding.UTF8))
                    request = XDocument.Parse(reader.ReadToEnd());
                XDocument reply;
                try
                {
                    reply = Answer(request);
                }
                catch (Exception e)
                {
                    context.Response.StatusCode = 500;
                    reply = new XDocument(new XElement(Soap + "Envelope", new XAttribute(XNamespace.Xmlns + "s", Soap),
                        new XElement(Soap + "Body", new XElement(Soap + "Fault", new XElement("faultcode", "s:Client"), new XElement("faultstring", e.Message)))));
                }
                byte[] bytes = Encoding.UTF8.GetBytes(reply.Declaration + reply.ToString(SaveOptions.DisableFormatting));
                context.Response.ContentType = "text/xml; charset=utf-8";
                context.Response.OutputStream.Write(bytes, 0, bytes.Length);
            }
            finally
            {
                context.Response.Close();
            }
        }

        #region Reading the request

        private XElement body;

        /// <summary>A member of the request; RPC/encoded requests may hand it by reference (href) to a multiRef element.</summary>
        private XElement Child(XElement parent, string name)
        {
            var element = parent == null ? null : parent.Elements().FirstOrDefault(e => e.Name.LocalName == name);
            return Deref(element);
        }

        private XElement Deref(XElement element)
        {
            var href = element == null ? null : (string)element.Attribute("href");
            if (href == null)
                return element;
            return body.Descendants().First(e => (string)e.Attribute("id") == href.TrimStart('#'));
        }

        private static bool IsNil(XElement element)
        {
            return element == null || (string)element.Attribute(Xsi + "nil") == "true";
        }

        private string Str(XElement parent, string name)
        {
            var element = Child(parent, name);
            return IsNil(element) ? null : element.Value;
        }

        private int? Int(XElement parent, string name)
        {
            var text = Str(parent, name);
            return string.IsNullOrEmpty(text) ? (int?)null : XmlConvert.ToInt32(text);
        }

        private bool Bool(XElement parent, string name)
        {
            var text = Str(parent, name);
            return text != null && XmlConvert.ToBoolean(text);
        }

        private IEnumerable<XElement> Items(XElement array)
        {
            return IsNil(array) ? Enumerable.Empty<XElement>() : array.Elements().Select(Deref).Where(e => !IsNil(e));
        }

        #endregion

        #region Writing the reply

        private XNamespace ns;
        private bool encoded;

        /// <summary>A member; in an encoded reply it carries its xsi:type.</summary>
        private XElement Val(string name, object value)
        {
            if (value == null)
                return null;
            string text, type;
            if (value is bool) { text = XmlConvert.ToString((bool)value); type = "boolean"; }
            else if (value is int) { text = XmlConvert.ToString((int)value); type = "int"; }
            else if (value is DateTime) { text = XmlConvert.ToString((DateTime)value, XmlDateTimeSerializationMode.RoundtripKind); type = "dateTime"; }
            else { text = value.ToString(); type = "string"; }
            var element = new XElement(ns + name, text);
            if (encoded)
                element.Add(new XAttribute(Xsi + "type", "xsd:" + type));
            return element;
        }

        private XElement Obj(string name, string type, params XElement[] members)
        {
            var element = new XElement(ns + name, members.Where(m => m != null));
            if (encoded)
                element.Add(new XAttribute(Xsi + "type", "tns:" + type));
            return element;
        }

        /// <summary>An array whose items are named after their type (literal) or carry the SOAP-ENC array type (encoded).</summary>
        private XElement Arr(string name, string itemType, IEnumerable<XElement> items)
        {
            var list = items.ToList();
            var element = new XElement(ns + name, list);
            if (encoded)
                element.Add(new XAttribute(Xsi + "type", "SOAP-ENC:Array"),
                    new XAttribute(SoapEnc + "arrayType", (itemType == "string" ? "xsd:" : "tns:") + itemType + "[" + list.Count + "]"));
            return element;
        }

        private XElement Item(string type, params XElement[] members)
        {
            return Obj(type, type, members);
        }

        #endregion

        private XDocument Answer(XDocument request)
        {
            body = request.Root.Elements().First(e => e.Name.LocalName == "Body");
            var operation = body.Elements().First();
            // A .NET client sends RPC/encoded (unqualified members, encodingStyle); Mono's sends
            // the members qualified like the wrapper. The reply follows the request.
            encoded = request.Descendants().Attributes().Any(a => a.Name.LocalName == "encodingStyle");
            ns = encoded ? XNamespace.None : operation.Name.Namespace;
            var result = Operation(operation.Name.LocalName, operation);
            var wrapper = new XElement(operation.Name.Namespace + (operation.Name.LocalName + "Response"), result);
            if (encoded)
                wrapper.Add(new XAttribute(Soap + "encodingStyle", SoapEnc.NamespaceName));
            return new XDocument(new XDeclaration("1.0", "utf-8", null),
                new XElement(Soap + "Envelope", new XAttribute(XNamespace.Xmlns + "s", Soap), new XAttribute(XNamespace.Xmlns + "xsi", Xsi),
                    new XAttribute(XNamespace.Xmlns + "xsd", "http://www.w3.org/2001/XMLSchema"), new XAttribute(XNamespace.Xmlns + "SOAP-ENC", SoapEnc),
                    new XAttribute(XNamespace.Xmlns + "tns", TypesNamespace), new XElement(Soap + "Body", wrapper)));
        }

        private XElement Operation(string name, XElement op)
        {
            switch (name)
            {
                case "DrukiNajnowszaWersjaPliku":
                    var forms = Items(Child(op, "idDrukiIdWersje")).ToList();
                    return Obj("nowszeWersje", "DrukiPaczkaInfo", Val("Status", true),
                        Arr("ListaDrukow", "DrukPaczkaInfo", forms.Select(f => PaczkaInfo("DrukPaczkaInfo", f, false, null))));
                case "DrukNajnowszaWersjaPliku":
                    return PaczkaInfo("nowszaWersja", Child(op, "idDrukIdWersja"), Bool(op, "JestemZalacznikiem"), null);
                case "PobierzDrukInfo":
                    return DrukInfo(Child(op, "PobierzDrukInput"));
                case "GetRelatedFormInformation":
                    return RelatedFormInformation(Int(op, "IdDrukParent") ?? 0, Int(op, "IdDruk") ?? 0, Int(op, "IdWersja") ?? 0);
                case "GetJpkFileInformation":
                    return HeaderFiles("JpkFileInformationOutParams", "JpkFileInformation", Catalogue.JpkFiles, Child(op, "JpkFileInformationInParams"), "KodFormularza", "WariantFormularza");
                case "GetFinancialStatementFileInformation":
                    return HeaderFiles("financialStatementFileInformationOutParams", "FinancialStatementFileInformation", Catalogue.FinancialStatementFiles, Child(op, "financialStatementFileInformationInParams"), "KodSprawozdania", "WariantSprawozdania");
                case "PobierzInformacjeODruku":
                    {
                        var id = Child(op, "IdDrukIdWersja");
                        var version = Catalogue.Find(Int(id, "IdDruk") ?? 0, Int(id, "IdWersja") ?? 0);
                        return Obj("InformacjeODruku", "InformacjeODruku", Val("Status", version != null),
                            Val("Komunikat", version == null ? NotFound(id) : null), Val("InformacjeODrukuHTML", version == null ? null : version.InformacjeHtml ?? ""));
                    }
                case "PobierzPrzykladyWypelnien":
                    {
                        var id = Child(op, "IdDrukIdWersja");
                        var form = Catalogue.Find(Int(id, "IdDruk") ?? 0);
                        var version = Catalogue.Find(Int(id, "IdDruk") ?? 0, Int(id, "IdWersja") ?? 0);
                        var examples = version != null && version.PrzykladyWypelnien ? new[] { form.NazwaSkrocona } : new string[0];
                        return Obj("PrzykladyWypelnien", "PrzykladyWypelnien", Val("Status", version != null), Val("Komunikat", version == null ? NotFound(id) : null),
                            Arr("Przyklady", "PrzykladWypelnienia", examples.Select(n => Item("PrzykladWypelnienia", Val("Nazwa", "Przykład wypełnienia " + n),
                                Val("Adres", FileLink(Catalogue.PrzykladPlik(version)))))));
                    }
                case "PobierzDaneDruku":
                    {
                        var id = Child(op, "IdDrukIdWersja");
                        var form = Catalogue.Find(Int(id, "IdDruk") ?? 0);
                        var version = Catalogue.Find(Int(id, "IdDruk") ?? 0, Int(id, "IdWersja") ?? 0);
                        return Obj("DaneDruku", "DaneDruku", Val("Status", true), Val("Komunikat", version == null ? NotFound(id) : null),
                            Val("Aktualny", version != null && version == form.Newest), Val("NieIstnieje", version == null));
                    }
                case "PobierzInformacjeONajnowszejWersjiDokumentu":
                    {
                        int kind = Int(op, "rodzajDruku") ?? 0;
                        var newest = Catalogue.Forms.Where(f => f.RodzajDruku == kind && kind != 0).OrderByDescending(f => VersionKey(f.WersjaDokumentu)).FirstOrDefault();
                        return Obj("InformacjeODokumencie", "InformacjaODokumencie", Val("Status", newest != null),
                            Val("Komunikat", newest == null ? "Brak dokumentu rodzaju " + kind + "." : null),
                            Val("WersjaDokumentu", newest == null ? null : newest.WersjaDokumentu), Val("MinimalnaWersjaFaktury", newest == null ? null : newest.MinimalnaWersjaFaktury));
                    }
                case "DaneAutoryzujaceInfo":
                    return Obj("DaneAutoryzujaceInfo", "DaneAutoryzujaceInfo", Val("Status", true), Val("DataAktualizacji", Catalogue.DaneAutoryzujaceData),
                        Arr("AdresyPlikow", "string", Catalogue.DaneAutoryzujacePliki.Select(f => Val("string", FileLink(f)))));
                case "GetChangelog":
                    {
                        string html;
                        bool found = Catalogue.Changelogs.TryGetValue(Str(op, "AppVersion") ?? "", out html);
                        return Obj("Changelog", "ChangelogHtml", Val("Status", found), Val("html", html), Val("windowWidth", 600), Val("windowHeight", 400),
                            Val("windowScrollable", true), Val("windowShow", found));
                    }
                case "PobierzFilmyInstruktazowe":
                    return Obj("ListaFilmow", "ListaFilmowResponse", Val("Status", true), Val("CzyPokazac", Catalogue.Films.Any()),
                        Arr("ListaFilmow", "ListaFilmowInfo", Catalogue.Films.Select(f => Item("ListaFilmowInfo", Val("Nazwa", f.Key), Val("Link", BaseAddress + f.Value)))));
                case "ListaDzialowGlownych":
                    return Obj("listaDzialow", "KomunikatListaDzialowGlownych", Val("Status", true),
                        Arr("ListaDzialowGlownych", "DrukDzial", Catalogue.Dzialy.Select(d => Item("DrukDzial", Val("IdDzial", d.Key), Val("Nazwa", d.Value)))));
                case "DrukiOstatnieZmiany":
                    {
                        var changes = Catalogue.Forms.SelectMany(f => f.Versions.Select(v => new { f, v })).OrderByDescending(x => x.v.Zmiana).Take(Int(op, "limit") ?? 0);
                        return Obj("ostatnieZmiany", "KomunikatOstatnieZmianyDruki", Val("Status", true), Arr("ListaDrukow", "DrukInfo", changes.Select(x =>
                            Item("DrukInfo", Val("IdDruk", x.f.IdDruk), Val("IdWersja", x.v.IdWersja), Val("NazwaSkrocona", x.f.NazwaSkrocona), Val("NazwaPelna", x.f.NazwaPelna)))));
                    }
                case "AllowToUseXmlDsigFilter2ForKrs":
                    return Val("AllowToUseXmlDsigFilter2ForKrs", Catalogue.AllowXmlDsigFilter2ForKrs);
                default:
                    throw new NotSupportedException("The forms service stand-in does not serve the operation " + name + ".");
            }
        }

        private string NotFound(XElement id)
        {
            return string.Format("Druk {0} w wersji {1} nie istnieje.", Int(id, "IdDruk"), Int(id, "IdWersja"));
        }

        private string FileLink(string fileName)
        {
            return BaseAddress + "files/" + Uri.EscapeDataString(fileName);
        }

        /// <summary>
        /// The newest file of a form's time version, with its attachments in turn. An attachment
        /// must be among the related forms of its parent (of any form, when no parent is sent).
        /// </summary>
        private XElement PaczkaInfo(string name, XElement id, bool attachment, int? parentId)
        {
            int idDruk = Int(id, "IdDruk") ?? 0, idWersja = Int(id, "IdWersja") ?? 0;
            var form = Catalogue.Find(idDruk);
            var version = Catalogue.Find(idDruk, idWersja);
            string message = null;
            if (idDruk <= 0)
                message = "Brak identyfikatora druku.";
            else if (version == null)
                message = NotFound(id);
            bool notAttachment = version != null && attachment &&
                (parentId.HasValue ? !Catalogue.IsRelated(parentId.Value, idDruk) : !Catalogue.Forms.Any(f => Catalogue.IsRelated(f.IdDruk, idDruk)));
            return Obj(name, "DrukPaczkaInfo", Val("Guid", Str(id, "Guid")), Val("IdDruk", idDruk), Val("IdWersja", idWersja),
                Val("Status", idDruk > 0), Val("Komunikat", message), Val("NieIstnieje", idDruk > 0 && version == null),
                Val("NieJestZalacznikiem", notAttachment), Val("Aktualny", version != null && version == form.Newest),
                Arr("Zalaczniki", "DrukPaczkaInfo", Items(Child(id, "Zalaczniki")).Select(child => PaczkaInfo("DrukPaczkaInfo", child, true, idDruk))),
                version == null ? null : Paczka(form, version));
        }

        private XElement Paczka(Form form, FormVersion version)
        {
            return Obj("DrukPaczka", "DrukPaczka", Val("IdDruk", form.IdDruk), Val("IdWersja", version.IdWersja), Val("IdWersjaPlik", version.IdWersjaPlik),
                Val("LinkDoPliku", FileLink(version.FileName)), Val("LinkTestowyDoPliku", FileLink(version.FileName)),
                Val("NazwaSkrocona", form.NazwaSkrocona), Val("NazwaPelna", form.NazwaPelna),
                Val("PosiadaPrzykladyWypelnien", version.PrzykladyWypelnien), Val("PosiadaInformacjeODruku", version.InformacjeHtml != null),
                Arr("DrukiPowiazane", "DrukPowiazany", version.Powiazane.Select(r => Powiazany("DrukPowiazany", r))));
        }

        private XElement Powiazany(string name, RelatedForm related)
        {
            var form = Catalogue.Find(related.IdDruk);
            return Obj(name, "DrukPowiazany", Val("IdDruk", related.IdDruk), Val("IdWersja", related.IdWersja),
                Val("NazwaSkrocona", form.NazwaSkrocona), Val("NazwaPelna", form.NazwaPelna),
                Val("IleRazy", related.IleRazy), Val("PozwolNaImportZDysku", related.PozwolNaImportZDysku));
        }

        /// <summary>A document (template, JPK form, UPO) by its kind, optionally narrowed to a form id and a document version.</summary>
        private XElement DrukInfo(XElement input)
        {
            int kind = Int(input, "rodzajDruku") ?? 0;
            int? idDruk = Int(input, "idDruk");
            string documentVersion = Str(input, "wersjaDokumentu");
            var form = Catalogue.Forms
                .Where(f => (idDruk.HasValue ? f.IdDruk == idDruk.Value : kind != 0) && (kind == 0 || f.RodzajDruku == kind)
                    && (string.IsNullOrEmpty(documentVersion) || f.WersjaDokumentu == documentVersion))
                .OrderByDescending(f => VersionKey(f.WersjaDokumentu)).FirstOrDefault();
            var version = form == null ? null : form.Newest;
            return Obj("drukiInfo", "DrukPaczkaInfo", Val("IdDruk", form == null ? idDruk ?? 0 : form.IdDruk), Val("IdWersja", version == null ? 0 : version.IdWersja),
                Val("Status", true), Val("Komunikat", form == null ? string.Format("Brak dokumentu rodzaju {0} ({1}, wersja {2}).", kind, idDruk, documentVersion) : null),
                Val("NieIstnieje", form == null), Val("Aktualny", form != null), version == null ? null : Paczka(form, version));
        }

        private XElement RelatedFormInformation(int idDrukParent, int idDruk, int idWersja)
        {
            var parent = Catalogue.Find(idDrukParent);
            var related = parent == null ? null : parent.Versions.SelectMany(v => v.Powiazane).FirstOrDefault(r => r.IdDruk == idDruk && r.IdWersja == idWersja);
            string message = parent == null ? string.Format("Druk nadrzędny {0} nie istnieje.", idDrukParent)
                : related == null ? string.Format("Druk {0} w wersji {1} nie jest powiązany z drukiem {2}.", idDruk, idWersja, parent.NazwaSkrocona) : null;
            return Obj("getRelatedFormInformationOutParams", "GetRelatedFormInformationOutParams", Val("Success", related != null), Val("Message", message),
                related == null ? null : Powiazany("RelatedForm", related));
        }

        /// <summary>The template files found for a JPK or financial-statement header (code, system code, variant, schema version, and columns).</summary>
        private XElement HeaderFiles(string name, string fileType, List<HeaderFile> files, XElement header, string codeName, string variantName)
        {
            string code = Str(header, codeName), systemCode = Str(header, "KodSystemowy"), variant = Str(header, variantName), schema = Str(header, "WersjaSchemy");
            int? columns = Int(header, "LiczbaKolumn");
            var found = files.Where(f => f.Kod == code && f.KodSystemowy == systemCode && f.Wariant == variant && f.WersjaSchemy == schema
                && (fileType != "FinancialStatementFileInformation" || f.LiczbaKolumn == (columns ?? 0))).ToList();
            return Obj(name, name.Substring(0, 1).ToUpper() + name.Substring(1), Val("Success", found.Any()),
                Val("Message", found.Any() ? null : string.Format("Brak wzoru dla {0} ({1}), wariant {2}, wersja schemy {3}.", code, systemCode, variant, schema)),
                Arr("Files", fileType, found.Select(f => Item(fileType, Val("FormName", f.FormName), Val("FileName", f.FileName), Val("FilePath", FileLink(f.FileName)),
                    fileType == "JpkFileInformation" ? null : Val("CalculationsUnit", f.CalculationsUnit)))));
        }

        /// <summary>Orders document versions such as "3", "4" or "1-0" by their numbers.</summary>
        private static string VersionKey(string version)
        {
            return string.Join(".", (version ?? "").Split('-', '.', ' ').Select(part => part.PadLeft(6, '0')));
        }
    }
}
