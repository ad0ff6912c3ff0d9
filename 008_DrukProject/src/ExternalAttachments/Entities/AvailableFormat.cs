/*
 * Describes one allowed attachment format: an enum value paired with a pattern for building the
 * attachment's file name. It turns that value into file extensions and into "|"-separated filter
 * strings. Format and FileNamePattern raise PropertyChanged only when their value actually
 * changes, through the shared NotifyPropertyChanged helper. For XML the enum is written as a plain
 * integer through FormatInt, while Format itself is skipped. FileNameExtensions feeds both the
 * per-format GenerateFileNameFilter and the static overload, which joins the entries of many
 * formats and can put one entry covering all their extensions in front.
 */
using DrukProject.ExternalAttachments.Enums;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Xml.Serialization;

namespace DrukProject.ExternalAttachments.Entities
{
    /// <summary>
    /// Określa format załącznika
    /// </summary>
    public class AvailableFormat : INotifyPropertyChanged
    {
        /// <summary>
        /// Raised by NotifyPropertyChanged with the name of the property that changed; assigning a
        /// property its current value raises nothing.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Backing field for Format; it holds the enum's zero value until something is assigned.
        /// </summary>
        private AvailableFormats _format;

        /// <summary>
        /// Excluded from XML so the enum is written only once, as the integer FormatInt under the
        /// element name "Format".
        /// </summary>
        [XmlIgnore]
        public AvailableFormats Format
        {
            get
            {
                return _format;
            }

            set
            {
                // Equal values return early, so listeners hear only about real changes.
                if (_format == value)
                {
                    return;
                }

                _format = value;
                NotifyPropertyChanged(nameof(Format));
            }
        }

        /// <summary>
        /// Serialized form of Format: the enum is read and written as its integer value under the
        /// element "Format".
        /// </summary>
        [XmlElement("Format")]
        public int FormatInt
        {
            get
            {
                return (int)Format;
            }

            set
            {
                // The cast accepts any int, including one that matches no AvailableFormats member.
                // Such a value is stored and raises PropertyChanged("Format"), and it fails only
                // later, when FileNameExtensions or GenerateFileNameFilter reach their default
                // case.
                Format = (AvailableFormats)value;
            }
        }

        /// <summary>
        /// Backing field for FileNamePattern; null until set, and serialized through the public
        /// property under its own name.
        /// </summary>
        private string _fileNamePattern;

        /// <summary>
        /// Pattern ze znacznikami odpowiadający za konstrukcję nazwy pliku załącznika.
        /// </summary>
        public string FileNamePattern
        {
            get
            {
                return _fileNamePattern;
            }

            set
            {
                // string.Compare returns 0 when both are null or the texts compare equal, and then
                // no event is raised; a change from null to "" still counts as a change, since
                // null sorts before "".
                if (string.Compare(_fileNamePattern, value) == 0)
                {
                    return;
                }

                _fileNamePattern = value;
                NotifyPropertyChanged(nameof(FileNamePattern));
            }
        }

        /// <summary>
        /// Built anew on each read from the current Format, so it always matches the latest value,
        /// and callers get a new list each time.
        /// </summary>
        [XmlIgnore]
        public IEnumerable<string> FileNameExtensions => GetFileNameExtensions();

        private IEnumerable<string> GetFileNameExtensions()
        {
            // Most formats yield one extension. JPG and TIFF yield two, and ANY yields ".*", which
            // becomes the pattern "*.*" once callers put "*" in front.
            var extensions = new List<string>();

            switch (Format)
            {
                case AvailableFormats.ANY:
                    extensions.Add(".*");
                    break;
                case AvailableFormats.PDF:
                    extensions.Add(".pdf");
                    break;
                case AvailableFormats.CSV:
                    extensions.Add(".csv");
                    break;
                case AvailableFormats.JPG:
                    extensions.Add(".jpg");
                    extensions.Add(".jpeg");
                    break;
                case AvailableFormats.PNG:
                    extensions.Add(".png");
                    break;
                case AvailableFormats.DOC:
                    extensions.Add(".doc");
                    break;
                case AvailableFormats.DOCX:
                    extensions.Add(".docx");
                    break;
                case AvailableFormats.XLS:
                    extensions.Add(".xls");
                    break;
                case AvailableFormats.XLSX:
                    extensions.Add(".xlsx");
                    break;
                case AvailableFormats.ODT:
                    extensions.Add(".odt");
                    break;
                case AvailableFormats.ODS:
                    extensions.Add(".ods");
                    break;
                case AvailableFormats.TXT:
                    extensions.Add(".txt");
                    break;
                case AvailableFormats.RTF:
                    extensions.Add(".rtf");
                    break;
                case AvailableFormats.XML:
                    extensions.Add(".xml");
                    break;
                case AvailableFormats.XADES:
                    extensions.Add(".xades");
                    break;
                case AvailableFormats.XPS:
                    extensions.Add(".xps");
                    break;
                case AvailableFormats.ODP:
                    extensions.Add(".odp");
                    break;
                case AvailableFormats.PPT:
                    extensions.Add(".ppt");
                    break;
                case AvailableFormats.PPTX:
                    extensions.Add(".pptx");
                    break;
                case AvailableFormats.GEOTIFF:
                    extensions.Add(".geotiff");
                    break;
                case AvailableFormats.SVG:
                    extensions.Add(".svg");
                    break;
                case AvailableFormats.WAV:
                    extensions.Add(".wav");
                    break;
                case AvailableFormats.MP3:
                    extensions.Add(".mp3");
                    break;
                case AvailableFormats.AVI:
                    extensions.Add(".avi");
                    break;
                case AvailableFormats.MPG:
                    extensions.Add(".mpg");
                    break;
                case AvailableFormats.MPEG:
                    extensions.Add(".mpeg");
                    break;
                case AvailableFormats.MP4:
                    extensions.Add(".mp4");
                    break;
                case AvailableFormats.M4A:
                    extensions.Add(".m4a");
                    break;
                case AvailableFormats.MPEG4:
                    extensions.Add(".mpeg4");
                    break;
                case AvailableFormats.OGG:
                    extensions.Add(".ogg");
                    break;
                case AvailableFormats.OGV:
                    extensions.Add(".ogv");
                    break;
                case AvailableFormats.ZIP:
                    extensions.Add(".zip");
                    break;
                case AvailableFormats.TAR:
                    extensions.Add(".tar");
                    break;
                case AvailableFormats.GZ:
                    extensions.Add(".gz");
                    break;
                case AvailableFormats.GZIP:
                    extensions.Add(".gzip");
                    break;
                case AvailableFormats.SevenZ:
                    extensions.Add(".7z");
                    break;
                case AvailableFormats.HTML:
                    extensions.Add(".html");
                    break;
                case AvailableFormats.XHTML:
                    extensions.Add(".xhtml");
                    break;
                case AvailableFormats.CSS:
                    extensions.Add(".css");
                    break;
                case AvailableFormats.XSD:
                    extensions.Add(".xsd");
                    break;
                case AvailableFormats.GML:
                    extensions.Add(".gml");
                    break;
                case AvailableFormats.RNG:
                    extensions.Add(".rng");
                    break;
                case AvailableFormats.XSL:
                    extensions.Add(".xsl");
                    break;
                case AvailableFormats.XSLT:
                    extensions.Add(".xslt");
                    break;
                case AvailableFormats.TSL:
                    extensions.Add(".tsl");
                    break;
                case AvailableFormats.DWG:
                    extensions.Add(".dwg");
                    break;
                case AvailableFormats.DWF:
                    extensions.Add(".dwf");
                    break;
                case AvailableFormats.DXF:
                    extensions.Add(".dxf");
                    break;
                case AvailableFormats.DGN:
                    extensions.Add(".dgn");
                    break;
                case AvailableFormats.JP2:
                    extensions.Add(".jp2");
                    break;
                case AvailableFormats.TIFF:
                    extensions.Add(".tif");
                    extensions.Add(".tiff");
                    break;
                default:
                    // Any Format without a case above, such as an integer read through FormatInt
                    // that matches no member, throws here instead of giving an empty list.
                    throw new ArgumentOutOfRangeException($"Typ formatu: {Format} nie jest obsługiwany");
            }

            return extensions;
        }

        /// <summary>
        /// XmlSerializer needs a public parameterless constructor; it creates the object this way
        /// and then fills FormatInt and FileNamePattern from the XML.
        /// </summary>
        public AvailableFormat()
        {
        }

        /// <summary>
        /// Goes through the property setters, but no handler can be attached yet, so no
        /// PropertyChanged is raised.
        /// </summary>
        public AvailableFormat(AvailableFormats format, string fileNamePattern)
        {
            Format = format;
            FileNamePattern = fileNamePattern;
        }

        /// <summary>
        /// Builds the filter entry for this format alone: a description chosen by Format plus the
        /// extension list from FileNameExtensions.
        /// </summary>
        public string GenerateFileNameFilter()
        {
            var result = string.Empty;
            // FileNameExtensions is read first, so an unhandled Format throws here, before the
            // switch below; for TIFF this gives "*.tif;*.tiff".
            var extensions = string.Join(";", FileNameExtensions.Select(x => $"*{x}"));
            var fileNameFilter = string.Empty;

            // This switch must cover the same members as the one in GetFileNameExtensions; a
            // member handled there but missing here would reach the default case below and throw.
            switch (Format)
            {
                case AvailableFormats.ANY:
                    fileNameFilter = "Wszystkie pliki(ANY)";
                    break;
                case AvailableFormats.PDF:
                    fileNameFilter = "Pliki PDF(PDF)";
                    break;
                case AvailableFormats.CSV:
                    fileNameFilter = "Pliki tekstowe(CSV)";
                    break;
                case AvailableFormats.JPG:
                    fileNameFilter = "Pliki graficzne (JPG)";
                    break;
                case AvailableFormats.PNG:
                    fileNameFilter = "Pliki graficzne (PNG)";
                    break;
                case AvailableFormats.DOC:
                    fileNameFilter = "Pliki dokumentu (DOC)";
                    break;
                case AvailableFormats.DOCX:
                    fileNameFilter = "Pliki dokumentu (DOCX)";
                    break;
                case AvailableFormats.XLS:
                    fileNameFilter = "Pliki arkusza (XLS)";
                    break;
                case AvailableFormats.XLSX:
                    fileNameFilter = "Pliki arkusza (XLSX)";
                    break;
                case AvailableFormats.ODT:
                    fileNameFilter = "Pliki dokumentu (ODT)";
                    break;
                case AvailableFormats.ODS:
                    fileNameFilter = "Pliki arkusza (ODS)";
                    break;
                case AvailableFormats.TXT:
                    fileNameFilter = "Pliki tekstowe(TXT)";
                    break;
                case AvailableFormats.RTF:
                    fileNameFilter = "Pliki (RTF)";
                    break;
                case AvailableFormats.XML:
                    fileNameFilter = "Pliki (XML)";
                    break;
                case AvailableFormats.XADES:
                    fileNameFilter = "Pliki podpisane (XML)";
                    break;
                case AvailableFormats.XPS:
                    fileNameFilter = "Pliki (XPS)";
                    break;
                case AvailableFormats.ODP:
                    fileNameFilter = "Pliki prezentacji (ODP)";
                    break;
                case AvailableFormats.PPT:
                    fileNameFilter = "Pliki prezentacji (PPT)";
                    break;
                case AvailableFormats.PPTX:
                    fileNameFilter = "Pliki prezentacji (PPTX)";
                    break;
                case AvailableFormats.SVG:
                    fileNameFilter = "Pliki grafiki wektorowej(SVG)";
                    break;
                case AvailableFormats.WAV:
                    fileNameFilter = "Pliki dźwiękowe(WAV)";
                    break;
                case AvailableFormats.MP3:
                    fileNameFilter = "Pliki dźwiękowe(MP3)";
                    break;
                case AvailableFormats.AVI:
                    fileNameFilter = "Pliki video(AVI)";
                    break;
                case AvailableFormats.MPG:
                    fileNameFilter = "Pliki video(MPG)";
                    break;
                case AvailableFormats.MPEG:
                    fileNameFilter = "Pliki video(MPEG)";
                    break;
                case AvailableFormats.MP4:
                    fileNameFilter = "Pliki video(MP4)";
                    break;
                case AvailableFormats.M4A:
                    fileNameFilter = "Pliki audio(M4A)";
                    break;
                case AvailableFormats.MPEG4:
                    fileNameFilter = "Pliki video(MPEG4)";
                    break;
                case AvailableFormats.OGG:
                    fileNameFilter = "Pliki dźwiękowe(OGG)";
                    break;
                case AvailableFormats.OGV:
                    fileNameFilter = "Pliki video(OGV)";
                    break;
                case AvailableFormats.ZIP:
                    fileNameFilter = "Pliki spakowane(ZIP)";
                    break;
                case AvailableFormats.TAR:
                    fileNameFilter = "Pliki spakowane(TAR)";
                    break;
                case AvailableFormats.GZ:
                    fileNameFilter = "Pliki spakowane(GZ)";
                    break;
                case AvailableFormats.GZIP:
                    fileNameFilter = "Pliki spakowane(GZIP)";
                    break;
                case AvailableFormats.SevenZ:
                    fileNameFilter = "Pliki spakowane(7Z)";
                    break;
                case AvailableFormats.HTML:
                    fileNameFilter = "Pliki tekstowe(HTML)";
                    break;
                case AvailableFormats.XHTML:
                    fileNameFilter = "Pliki tekstowe(XHTML)";
                    break;
                case AvailableFormats.CSS:
                    fileNameFilter = "Pliki tekstowe(CSS)";
                    break;
                case AvailableFormats.XSD:
                    fileNameFilter = "Pliki (XSD)";
                    break;
                case AvailableFormats.GML:
                    fileNameFilter = "Pliki geoinformacyjne(GML)";
                    break;
                case AvailableFormats.RNG:
                    fileNameFilter = "Pliki (RNG)";
                    break;
                case AvailableFormats.XSL:
                    fileNameFilter = "Pliki (XSL)";
                    break;
                case AvailableFormats.XSLT:
                    fileNameFilter = "Pliki (XSLT)";
                    break;
                case AvailableFormats.TSL:
                    fileNameFilter = "Pliki (TSL)";
                    break;
                case AvailableFormats.DWG:
                    fileNameFilter = "Pliki rysunkowe (DWG)";
                    break;
                case AvailableFormats.DWF:
                    fileNameFilter = "Pliki rysunkowe (DWF)";
                    break;
                case AvailableFormats.DXF:
                    fileNameFilter = "Pliki rysunkowe (DXF)";
                    break;
                case AvailableFormats.DGN:
                    fileNameFilter = "Pliki rysunkowe(DGN)";
                    break;
                case AvailableFormats.JP2:
                    fileNameFilter = "Pliki graficzne (JP2)";
                    break;
                case AvailableFormats.TIFF:
                    fileNameFilter = "Pliki (tiff)";
                    break;
                case AvailableFormats.GEOTIFF:
                    fileNameFilter = "Pliki geoinformacyjne(GEOTIFF)";
                    break;
                default:
                    throw new ArgumentOutOfRangeException($"Typ formatu: {Format} nie jest obsługiwany");
            }

            if (!string.IsNullOrWhiteSpace(extensions) && !string.IsNullOrWhiteSpace(fileNameFilter))
            {
                // The description is followed by the extension list in parentheses, then "|" and
                // the same list as the pattern. For example, PDF gives "Pliki PDF(PDF)(*.pdf)|*.pdf"
                // and JPG gives "Pliki graficzne (JPG)(*.jpg;*.jpeg)|*.jpg;*.jpeg".
                result = string.Format("{0}({1})|{1}", fileNameFilter, extensions);
            }

            return result;
        }

        /// <summary>
        /// Joins the entries of several formats with "|". With generateAllAvailablePosition set and
        /// at least two formats, it first adds a "Pliki (...)" entry that matches every extension
        /// of every format.
        /// </summary>
        public static string GenerateFileNameFilter(IEnumerable<AvailableFormat> availableFormats, bool generateAllAvailablePosition)
        {
            // Null or empty input gives an empty string rather than an exception. The sequence is
            // walked several times (Any, Take, SelectMany, Select), so it should yield the same
            // items on each pass.
            if (availableFormats != null && availableFormats.Any())
            {
                string fileNameFilter = string.Empty;

                // Take(2).Count() tells "two or more" from "one" without walking the whole
                // sequence; a single format gets no combined entry, since that entry would only
                // repeat its own.
                if (generateAllAvailablePosition && availableFormats.Take(2).Count() > 1)
                {
                    // Extensions are not deduplicated: two formats that are both JPG give
                    // "*.jpg;*.jpeg;*.jpg;*.jpeg".
                    var allExtensions = string.Join(";", availableFormats.SelectMany(x => x.FileNameExtensions).Select(x => $"*{x}"));
                    // The trailing "|" separates the combined entry from the per-format entries
                    // joined below.
                    fileNameFilter += $"Pliki ({allExtensions})|{allExtensions}|";
                }

                // Example: PDF then JPG with the flag set gives "Pliki
                // (*.pdf;*.jpg;*.jpeg)|*.pdf;*.jpg;*.jpeg|Pliki PDF(PDF)(*.pdf)|*.pdf|Pliki
                // graficzne (JPG)(*.jpg;*.jpeg)|*.jpg;*.jpeg". Any format without a case throws
                // here, and no partial string is returned.
                fileNameFilter += string.Join("|", availableFormats.Select(x => x.GenerateFileNameFilter()));

                return fileNameFilter;
            }
            else
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Shared by the Format and FileNamePattern setters; FormatInt reports through Format, so
        /// listeners see the name "Format" for changes made either way.
        /// </summary>
        private void NotifyPropertyChanged(string propertyName)
        {
            // Copying the delegate to a local means a handler removed on another thread, between
            // the null check and the call, can't leave a null to invoke.
            var handler = PropertyChanged;

            if (handler == null)
            {
                return;
            }

            handler(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
