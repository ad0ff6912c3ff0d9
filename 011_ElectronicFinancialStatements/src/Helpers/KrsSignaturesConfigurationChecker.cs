/*
 * Asks the client from DrukiWebServiceConnectionProxy once, at construction, whether
 * XmlDsigFilter2 signatures are allowed for KRS, and keeps the answer; any exception during the
 * call gives false.
 */
using WzoryDrukowWebService.DrukiWebService;
using WzoryDrukowWebService;

namespace ElectronicFinancialStatements.Helpers
{
	public class KrsSignaturesConfigurationChecker
	{
		public bool AllowSignaturesWithXmlDsigFilter2 { get; private set; }

		public KrsSignaturesConfigurationChecker()
		{
			try
			{
				using (var client = DrukiWebServiceConnectionProxy.Instance.GetClient())
				{
					AllowSignaturesWithXmlDsigFilter2 = client.AllowToUseXmlDsigFilter2ForKrs();
				}
			}
			catch
			{
				AllowSignaturesWithXmlDsigFilter2 = false;
			}
		}
	}
}
