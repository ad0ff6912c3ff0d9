/*
 * StringWriter whose reported Encoding is UTF-8, so writers consulting it declare utf-8.
 */
using System.IO;
using System.Text;

namespace DrukProject.Kontrolki.Io
{
    internal class Utf8StringWriter : StringWriter
    {
        readonly Encoding encoding;

        public override Encoding Encoding
        {
            get
            {
                return encoding;
            }
        }


        public Utf8StringWriter()
        {
                // Arguments: emit byte order mark, throw on invalid bytes.
                encoding = new UTF8Encoding(true, true);
        }
    }
}
