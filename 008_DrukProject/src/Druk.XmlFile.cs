using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Text;
using ClassExtensionProject;
using DrukProject.Enums;
using DrukProject.Import.Interfaces;
using DrukProject.Interfejsy;
using FileLockerProject;
using StatusOperacji;
using WzoryDrukowUstawienia;
using ZnakiDiaktryczneProject;
using ExceptionExtensionProject;
using ObjectCopier;

namespace DrukProject
{
    /// <summary>
    /// Klasa reprezentująca plik XML z definicją wzoru druku
    /// </summary>
    public partial class Druk : MarshalByRefObject, INotifyPropertyChanged, IMinAppVersionsBackwardCompatible, IMinAppVersions, IImportDruk
    {
        /// <summary>
        /// Metoda sprawdzająca czy druk posiada obiekty Xaml konieczne do wyrenderowania wzoru druku
        /// </summary>
        /// <param name="memoryStream"></param>
        /// <returns></returns>
        public static bool CheckIfDrukHaveObiektXaml(MemoryStream memoryStream)
        {
            while (true)
            {
                var memory = new MemoryStream();
                try
                {
                    memoryStream.CopyTo(memory);
                    memory.Seek(0, SeekOrigin.Begin);
                    using (var reader = new StreamReader(memory))
                    {
                        var s = reader.ReadToEnd();
                        if (s.Contains(RodzajObiektowXaml.ObiektXaml.ToString()))
                        {
                            return true;
                        }
                    }
                    break;
                }
                finally
                {
                    memory.Dispose();
                    memoryStream.Seek(0, SeekOrigin.Begin);
                }
            }
            return false;
        }

        /// <summary>
        /// Metoda zamienia wszystkie obiekty Xaml ustalonego typu na obiekty parametryzowane
        /// </summary>
        /// <param name="stream"></param>
        /// <param name="displayInfoAboutConverting"></param>
        public static void ObiektXamlReplaceWithParametry(MemoryStream stream, bool displayInfoAboutConverting)
        {
            OknoKonwertowanieDruku oknoKonwertowanieDruku = null;
            
            var doc = new System.Xml.XmlDocument();
            doc.XmlResolver = null;
            doc.Load(stream);
            stream.Seek(0, SeekOrigin.Begin);

            var rodzajObiektu = RodzajObiektowXaml.ObiektXaml;
            var e = doc.GetElementsByTagName(rodzajObiektu.ToString());
            var count = e.Count;

            if (count > 100 && displayInfoAboutConverting)
            {
                oknoKonwertowanieDruku = new OknoKonwertowanieDruku { Owner = System.Windows.Application.Current.MainWindow };
                oknoKonwertowanieDruku.Show();
            }

            ZamienNaParametry(doc, RodzajParametrowKontrolki.ParametryKontrolki, e, count);

            rodzajObiektu = RodzajObiektowXaml.ObiektXamlWzorcowy;
            e = doc.GetElementsByTagName(rodzajObiektu.ToString());
            count = e.Count;
            ZamienNaParametry(doc, RodzajParametrowKontrolki.ParametryKontrolkiWzorcowe, e, count);

            if (oknoKonwertowanieDruku != null)
            {
                oknoKonwertowanieDruku.Close();
            }
            doc.Save(stream);
            stream.SetLength(stream.Position);
            stream.Seek(0, SeekOrigin.Begin);
        }

        private static void ZamienNaParametry(System.Xml.XmlDocument doc, RodzajParametrowKontrolki typParametrow, System.Xml.XmlNodeList listaKontrolek, int i)
        {
            while (i-- > 0)
            {
                var xmlNode = listaKontrolek[i];
                var parent = xmlNode.ParentNode;
                parent.RemoveChild(xmlNode);

                var xamlReader = System.Windows.Markup.XamlReader.Parse(xmlNode.InnerText) as System.Windows.UIElement;
                var kontrolkaXaml = new Entities.Parametry.ParametryKontrolki(xamlReader);
                var owner = doc.CreateNode(System.Xml.XmlNodeType.Element, typParametrow.ToString(), null);
                owner.InnerXml = kontrolkaXaml.GetPropertiesAsXmlString();
                parent.AppendChild(owner);
            }
        }

        /// <summary>
        /// Metoda sprawdzająca czy w dostarczonym folderze znajduje się plik definicji Druku z włączoną opcją dla wersji Commercial
        /// </summary>
        /// <param name="sciezka"></param>
        /// <returns></returns>
        public static bool GetDrukCommercialValue(string sciezka)
        {
            var doc = new System.Xml.XmlDocument();
            doc.XmlResolver = null;
            doc.Load(Path.Combine(sciezka, Ustawienia.PlikKonfiguracyjny));
            var notesList = doc.GetElementsByTagName(MembersOf<Druk>.GetName(x => x.DrukTylkoWWersjiKomercyjnej));
            if (notesList != null && notesList.Count != 0)
            {
                return Convert.ToBoolean(notesList.Item(0).InnerText);
            }
            return false;
        }

        /// <summary>
        /// Metoda zapisuje definicję druku do pliku XML
        /// </summary>
        /// <param name="druk"></param>
        /// <param name="sciezka">Ścieżka do pliku, w którym ma zostać zapisana definicja druku</param>
        /// <returns></returns>
        public static Status ToXML(Druk druk, string sciezka)
        {
            var result = new Status(true);
            var tempFile = Path.Combine(Ustawienia.SciezkaTymczasowa, Guid.NewGuid() + ".tmp");

            var readerStream = FileLocker.Instancja.GetFileStream(sciezka);

            try
            {
                var writerSetting = new System.Xml.XmlWriterSettings
                {
                    NewLineHandling = System.Xml.NewLineHandling.Replace,
                    Encoding =  Encoding.UTF8
                };

                using (var sw = new StreamWriter(tempFile))
                {
                    using (var writer = System.Xml.XmlWriter.Create(sw, writerSetting))
                    {
                        var definicjaDruku = druk.Clone();
                        new System.Xml.Serialization.XmlSerializer(typeof (Druk)).Serialize(writer, definicjaDruku);

                        if (!FileLocker.Instancja.UnlockFileStream(readerStream))
                        {
                            throw new ArgumentException("Nie udało się odblokować pliku: " + sciezka);
                        }
                        File.Copy(tempFile, sciezka, true);
                        FileLocker.Instancja.LockFileStream(sciezka, FileMode.Open, FileAccess.Read);
                    }
                }
            }
            catch (Exception e)
            {
                result.Success = false;
                result.Message = e.Message;
                result.Details = e.ErrorInfo();
            }
            finally
            {
                try
                {
                    File.Delete(tempFile);
                }
                catch{}
            }
            return result;
        }

        /// <summary>
        /// Utworzenie kopii modelu
        /// </summary>
        /// <param name="e"></param>
        /// <returns></returns>
        private static Druk CopyDefinicjaDruku(Druk e)
        {
            var fi = typeof(Druk).GetFields();
            var pi = typeof(Druk).GetProperties();
            var x = new Druk();

            foreach (var f in fi)
            {
                if (f.GetValue(e) != null)
                {
                    f.SetValue(x, f.GetValue(e));
                }
            }

            foreach (var p in pi)
            {
                if (p.GetValue(e, null) != null && p.GetSetMethod() != null)
                {
                    p.SetValue(x, p.GetValue(e, null), null);
                }
            }
            return x;
        }

        /// <summary>
        /// Metoda walidująca wypełnioną kontrolkę typu TextBox o podanym Id
        /// </summary>
        public void KontrolkaWaliduj(string id)
        {
            var kontrolka = this.KontrolkaById(id);
            if (kontrolka.Rodzaj == RodzajKontrolki.TextBox)
            {
                if (!string.IsNullOrEmpty(kontrolka.Text) && kontrolka.Id.Equals(id, StringComparison.InvariantCultureIgnoreCase))
                {
                    kontrolka.Waliduj();
                }
            }
        }

       
        /// <summary>
        /// Metoda zwracająca kontrolkę w proxy pobierajaca ją na podstawie dostarczonego zewnętrznie Id
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public Proxy.KontrolkaProxy Pole(string id)
        {
            Proxy.KontrolkaProxy proxy = null;
            var z = KontrolkaById(id);
            if (z != null)
            {
                proxy = z.KontrolkaProxyProperty;
            }
            return proxy;
        }

        /// <summary>
        /// Metoda pozwalająca ustawić Specified dla DruKontrolki na true jeżeli jakaś z kontrolek w podanych kontrolkach posiada w rzeczywistości wypełniony parametr Text
        /// </summary>
        /// <param name="kontrolkiId"></param>
        /// <returns></returns>
        public bool UstalSpecifiedOr(params string[] kontrolkiId)
        {
            return UstalSpecified(RodzajUstalaniaSpecified.OR, kontrolkiId);
        }

        /// <summary>
        /// Metoda pozwalająca ustawić Specified dla DruKontrolki na true tylko jeżeli wszystkie kontrolki w podanych kontrolkach posiadają w rzeczywistości wypełniony parametr Text
        /// </summary>
        /// <param name="kontrolkiId"></param>
        /// <returns></returns>
        public bool UstalSpecifiedAnd(params string[] kontrolkiId)
        {
            return UstalSpecified(RodzajUstalaniaSpecified.AND, kontrolkiId);
        }

        /// <summary>
        /// Metoda pozwalająca ustawić Specified dla DruKontrolki na true tylko jeżeli wszystkie lub jedna z kontrolek w podanych kontrolkach posiadają w rzeczywistości wypełniony parametr Text
        /// </summary>
        /// <param name="kontrolkiId"></param>
        /// <returns></returns>
        public bool UstalSpecified(RodzajUstalaniaSpecified rodzajUstalaniaSpecified, params string[] kontrolkiId)
        {
            var result = false;
            string[] kontrolkiIds = kontrolkiId;
            var i = 0;
            while (i < kontrolkiIds.Length)
            {
                string s = kontrolkiIds[i];
                if (KontrolkaById(s).IsSpecified)
                {
                    if (rodzajUstalaniaSpecified == RodzajUstalaniaSpecified.OR)
                    {
                        return true;
                    }
                }
                else
                {
                    if (rodzajUstalaniaSpecified == RodzajUstalaniaSpecified.AND)
                    {
                        return false;
                    }
                }
                i++;
            }
            if (rodzajUstalaniaSpecified == RodzajUstalaniaSpecified.AND)
            {
                return true;
            }
            return result;
        }
        
        /// <summary>
        /// Metoda zwraca liczbę Kontrolek w Druku danego rodzaju
        /// </summary>
        /// <param name="rodzaj"></param>
        /// <returns></returns>
        public int KontrolkaCountByRodzaj(RodzajKontrolki rodzaj)
        {
            var iloscKontrolekRodzaju = 0;

            if (Strony.Any())
            {
                iloscKontrolekRodzaju = (from s in Strony
                                         from k in s.Kontrolki
                                         where k.Rodzaj == rodzaj
                                         select k).Count();
            }
            return iloscKontrolekRodzaju;
        }

        /// <summary>
        /// Metoda zwraca wszystkie kontrolki w druku
        /// </summary>
        /// <returns></returns>
        public IEnumerable<Kontrolka> KontrolkiWszystkie()
        {
            return Strony.SelectMany(s => s.Kontrolki, (s, k) => k);
        }

        /// <summary>
        /// Metoda zwracająca kontrolki, dla których dozwolona jest zmiana formatu liczbowego
        /// </summary>
        /// <returns></returns>
        public IEnumerable<Kontrolka> GetControlsWithAllowedNumericFormatChange()
        {
            return Strony.SelectMany(s => s.Kontrolki).Where(kontrolka => kontrolka.CanChangeNumericFormat);
        }
    }
}
