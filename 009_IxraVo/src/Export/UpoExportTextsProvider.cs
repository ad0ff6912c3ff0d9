/*
 * Feeds the export library's user messages from the application's resource strings through its
 * ITextsProvider interface. Each getter reads its resource at the moment it is called, and only
 * one method formats its text with an argument.
 */
using System;
using EksportDrukow.Interfaces;
using EksportDrukow.Enums;

namespace IxraVo.Export
{
	public class UpoExportTextsProvider : ITextsProvider
	{
	    public string BladOgolny
	    {
	        get { return IxraVo.Properties.Resources.BladOgolny; }
	    }

		public string EksportTrwaPoczekajNaZakonczenie
		{
			get { return IxraVo.Properties.Resources.EksportTrwaPoczekajNaZakonczenie; }
		}
		public string EksportZostalZakonczony
		{
			get { return IxraVo.Properties.Resources.EksportZostalZakonczony; }
		}
		public string NieUdaloSiePrzygotowacDoEksportu
		{
			get { return IxraVo.Properties.Resources.NieUdaloSiePrzygotowacDoEksportu; }
		}
		public string NieUdaloSieUtworzycTymczasowegoPlikuXps
		{
			get { return IxraVo.Properties.Resources.NieUdaloSieUtworzycTymczasowegoPlikuXps; }
		}

		/// <summary>
		/// The given format name fills the placeholder in the resource text through String.Format,
		/// which throws if that text has a placeholder with an index above zero.
		/// </summary>
		public string NiezdefiniowanyRodzajEksportu(string format)
		{
			return String.Format(IxraVo.Properties.Resources.NiezdefiniowanyRodzajEksportu, format);
		}
		public string SciezkaDocelowaNieMozeBycPusta
		{
			get { return IxraVo.Properties.Resources.SciezkaDocelowaNieMozeBycPusta; }
		}
		/// <summary>
		/// Returns the plain resource text with no formatting applied.
		/// </summary>
		public string TrwaEksport(string formatDruku)
		{
			return IxraVo.Properties.Resources.TrwaEksport;
		}
		public string NieUdaloSiePrzygotowacTymczasowychPlikowPdf
		{
			get { return IxraVo.Properties.Resources.NieUdaloSiePrzygotowacTymczasowychPlikowPdf; }
		}
	}
}
