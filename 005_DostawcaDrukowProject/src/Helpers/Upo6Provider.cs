using BazaKontrahentowProject.Enums;
using DostawcaDrukowProject.Interfaces;
using WzoryDrukowUstawienia;
using WPFMessages;
using System.Windows;

namespace DostawcaDrukowProject.Helpers
{
	public class Upo6Provider : BaseUpoProvider, IUpoProvider
	{
		private static Upo6Provider _instance;
		/// <summary>
		/// The explicit interface property fixes the receipt type this provider answers for.
		/// </summary>
		UpoType IUpoProvider.UpoType => UpoType.UPO_V6;
	}
}
