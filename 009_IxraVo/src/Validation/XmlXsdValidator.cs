/*
 * Runs XSD validation of XML content by showing a modal verification window owned by the caller's
 * window, then returns that window's result.
 */
using System;

namespace IxraVo.Validation
{
    public class XmlXsdValidator
        : DrukProject.Deklaracje.IXmlXsdValidator
    {
        /// <summary>
        /// Passed to the window so it can close itself when validation finds no errors.
        /// </summary>
        public bool CloseTheWindowWhenThereAreNoErrors { get; set; }

        public bool Validate(string xmlContent, string xsdFilePath, string defaultNamespace, System.Windows.Window parentWindow)
        {
            Okna.OknoWeryfikacjaXml ow = new Okna.OknoWeryfikacjaXml(xmlContent, xsdFilePath, defaultNamespace, CloseTheWindowWhenThereAreNoErrors);
            try
            {
                ow.Owner = parentWindow;
                ow.ShowDialog();
                return ow.WynikWalidacji;
            }
            finally
            {
                if (ow != null)
                {
                    // Runs in finally, so the window is disposed even when showing it throws.
                    ow.Dispose();
                }
            }
        }
    }
}
