/*
 * Maps a file extension to a MIME type by matching it against the extensions of a fixed table of
 * sample file names. When no key has that extension, it returns an empty string.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace DrukProject.ExternalAttachments.Tools
{
    /// <summary>
    /// Tools around file types.
    /// </summary>
    public abstract class FileTypeTools
    {
        /// <summary>
        /// fileExtension must include the leading dot and must not be null, because it is lowered
        /// with ToLower and compared with Path.GetExtension output. For example ".Doc" becomes
        /// ".doc", matches the key "doc.doc" and yields "application/msword", while "doc" without
        /// the dot matches nothing.
        /// </summary>
        public static string GetFileMimeType(string fileExtension)
        {
            // The table is rebuilt on every call. Only the extension part of each key matters to
            // the lookup, so the file names before the dot carry no meaning. A key such as ".btmd"
            // or ".tga" counts as its own extension, because Path.GetExtension returns the whole
            // key.
            Dictionary<string, string> fileExtensionMime =
                new Dictionary<string, string>()
                {
                    { "020560.wpk", "application/wordperfect" },
                    { "1st_file.exe", "application/x-msdownload" },
                    { "1stbinary.bin", "application/octet-stream" },
                    { "2017-08-14-091215.jpg", "application/octet-stream" },
                    { "42644.qdl", "application/qdl" },
                    { "_arc.suit", "application/octet-stream" },
                    { "test.dwf", "application/octet-stream" },
                    { "models.rsrc", "application/octet-stream" },
                    { "plane.snm", "application/octet-stream" },
                    { "SmartSketch.smap", "application/octet-stream" },
                    { "abcdef.zip", "application/zip" },
                    { "zip8.zip", "application/zip" },
                    { ".btmd", "application/x-7z-compressed" },
                    { "052220.qdl", "application/octet-stream" },
                    { "chap10.qdl", "application/octet-stream" },
                    { "comfcb32.bl_", "application/octet-stream" },
                    { "Gnu_badge.gif", "image/gif" },
                    { "support.cab", "application/vnd.ms-cab-compressed" },
                    { "CONVBAK1.CNV", "application/vnd.ms-cab-compressed" },
                    { "testISM.cab", "application/vnd.ms-cab-compressed" },
                    { "bmp.bmp", "image/bmp" },
                    { "exe.exe", "application/octet-stream" },
                    { "gif.gif", "image/gif" },
                    { "indd.indd", "application/octet-stream" },
                    { "JPG.JPG", "application/octet-stream" },
                    { "Jpeg_ExtJFIF.jpg", "image/jpeg" },
                    { "JPEG_Exif.jpeg", "image/jpeg" },
                    { "DSC_6257.JPG", "application/octet-stream" },
                    { "DSCN9942.JPG", "application/octet-stream" },
                    { "PNG.png", "image/png" },
                    { "rar.rar", "application/octet-stream" },
                    { "rtf.rtf", "application/rtf" },
                    { "tar file.tar", "application/rtf" },
                    { ".tga", "image/target" },
                    { "Icon.tif", "application/octet-stream" },
                    { "Nemesis.wav", "audio/wav" },
                    { "file.wma", "audio/wav" },
                    { "file.wmv", "video/x-ms-wmv" },
                    { "binary.t4g", "application/octet-stream" },
                    { "html.htm", "application/octet-stream" },
                    { "html_xht.xhtml", "application/octet-stream" },
                    { "html_standard.html", "application/octet-stream" },
                    { "XML_Flowchart.svg", "application/octet-stream" },
                    { "xml_standard.xml", "application/octet-stream" },
                    { "Mandat_pplatn.pdf", "application/octet-stream" },
                    { "file1.eml", "application/octet-stream" },
                    { "file.cdr", "application/octet-stream" },
                    { "odtFile.odt", "application/octet-stream" },
                    { "odfFile.odf", "application/octet-stream" },
                    { "odgFile.odg", "application/octet-stream" },
                    { "map.shp", "application/octet-stream" },
                    { "doc.doc", "application/msword" },
                };

            // Filled by TryGetValue when a key is found, otherwise set to an empty string below,
            // so the method does not return null.
            string mimeType;

            // The extension is compared, ignoring case, with each key's extension, so ".pdf" finds
            // "Mandat_pplatn.pdf"; where several keys share an extension the first one wins.
            if (fileExtensionMime.TryGetValue(fileExtensionMime.Keys.FirstOrDefault(k => Path.GetExtension(k).ToLower() == fileExtension.ToLower()) ?? string.Empty, out mimeType) == false)
            {
                // Reached when no key has the requested extension. Callers get an empty string
                // instead of a MIME type and must check for it.
                mimeType = string.Empty;
            }

            return mimeType;
        }
    }
}
