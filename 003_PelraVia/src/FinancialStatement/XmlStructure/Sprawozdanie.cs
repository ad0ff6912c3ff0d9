/*
 * Sprawozdanie extends Deklaracja with one extra value, the column count LiczbaKolumn, kept in a
 * private field that the property reads and writes without any range check.
 */
using PelraVia.General.XmlStructure;
using System.Runtime.CompilerServices;
namespace PelraVia.FinancialStatement.XmlStructure
{
	public class Sprawozdanie : Deklaracja
	{
		private int m_liczbaKolumn;

		public int LiczbaKolumn
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return m_liczbaKolumn;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				m_liczbaKolumn = value;
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public Sprawozdanie()
		{
		}
	}
}
