/*
 * Pytanie builds a two-line prompt: the text for id 13742, Environment.NewLine, then the text for
 * id 13878, with each text fetched through hAK8gy5oSi. Tekst and Polacz pass values typed as
 * object and cast them back to string. BrakInstancji and Instancja read the static _instance
 * field.
 */
namespace BraneTor.Teksty
{
using System;
using System.Runtime.CompilerServices;

internal abstract class OstatniaPrzegladarka
{
	internal static OstatniaPrzegladarka _instance;

	[MethodImpl(MethodImplOptions.NoInlining)]
	internal static string Pytanie()
	{
		return (string)Polacz(
			Tekst(13742),
			Environment.NewLine,
			Foy16sUTQ0IfJK7JEug.cPs3oiULo1woflmGR7p.hAK8gy5oSi(13878));
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	internal static object Tekst(int id)
	{
		return Foy16sUTQ0IfJK7JEug.cPs3oiULo1woflmGR7p.hAK8gy5oSi(
			id
		);
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	internal static object Polacz(object pierwszy, object drugi, object trzeci)
	{
		// Each argument is cast to string before Concat, so a non-string object throws
		// InvalidCastException, while null arguments add nothing.
		return string.Concat(
			(string)pierwszy,
			(string)drugi,
			(string)trzeci);
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	internal static bool BrakInstancji()
	{
		return _instance == null;
	}
	[MethodImpl(MethodImplOptions.NoInlining)]
	internal static OstatniaPrzegladarka Instancja()
	{
		return _instance;
	}
}
}
