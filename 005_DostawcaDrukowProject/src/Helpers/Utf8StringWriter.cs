/*
 * A StringWriter that reports UTF-8, so XmlWriter declares encoding utf-8, not utf-16.
 */
using System.IO;
using System.Text;

namespace DostawcaDrukowProject.Helpers
{
    public class Utf8StringWriter : StringWriter
    {
        public override Encoding Encoding => Encoding.UTF8;
    }
}
