/*
 * Hands a Jpk XML converter to the shared export task base.
 */
using XmlConversionRunner;

namespace JpkConverters
{
    internal class JpkTask : ExportTaskBase
    {
        public JpkTask(PelraVia.Jpk.Tools.XmlConverter.JpkXmlIntoNordazoConverter converter) : base(converter) { }
    }
}
