/*
 * Loads a canvas described in XAML from a file and shows it behind the other children of a print
 * layer, sets the zoom slider to match, and can clear non-image controls from that layer. Files
 * are read through the shared `FileLocker` instance, which either returns a stream it already
 * holds or locks a newly opened one; the content is copied into memory before parsing. The error
 * and message texts below are fetched from language resources or `TekstyWlasne` each time a
 * property is read.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Controls;
using FileLockerProject;
using StatusOperacji;
using System.Windows;
using DesignerCanvasProject;
using static WzoryDrukowMechanizmy.Teksty.Bledy;

namespace WzoryDrukowMechanizmy
{
    using System.Runtime.CompilerServices;
    
	public class StronaProgramMechanizmy
	{
		public StronaProgramMechanizmy()
		{
		}
		
		#region mechanizmy
		
		/// <summary>
		/// The canvas is passed by ref, so on success the caller's variable points to the newly
		/// loaded canvas. On a missing file or null layer the result is a failed status with
		/// `BladBrakPliku` formatted with the path.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static Status ObrazekUstaw(
			string obrazekSciezka, ref Canvas canvasObrazek, DesignerCanvas warstwaDruku,
			double maxSzerokosc, Slider zoomSlider, double zapamietanyZoom)
		{
			Status statusOperacji = new Status(true);

			// Removal runs before validation, so even a failed call leaves the layer without the
			// previous canvas, while the ref variable still holds it.
			if (canvasObrazek != null)
				if (warstwaDruku != null)
					warstwaDruku.Children.Remove(canvasObrazek);

			if (warstwaDruku == null || !File.Exists(obrazekSciezka))
			{
				statusOperacji.Success = false;
				statusOperacji.Message = String.Format(BladBrakPliku, obrazekSciezka);
			}
			else
			{
				FileLocker fileLocker = FileLocker.Instancja;
				FileStream plikFilestream = fileLocker.GetFileStream(obrazekSciezka);
				// A stream already held by the locker is reused; otherwise the file is opened
				// read-only with read sharing and then locked.
				if (plikFilestream == null)
					plikFilestream = File.Open(obrazekSciezka, FileMode.Open, FileAccess.Read, FileShare.Read);
				fileLocker.LockFileStream(plikFilestream);
				using (MemoryStream msPlik = new MemoryStream())
				{
					// The copy status replaces the initial success status, so a copy failure is
					// what the caller receives.
					statusOperacji = fileLocker.CopyStream(plikFilestream, msPlik);
					if (statusOperacji.Success)
					{
						canvasObrazek = (Canvas)System.Windows.Markup.XamlReader.Load(msPlik);

						canvasObrazek.IsEnabled = false;
						canvasObrazek.Background = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Colors.White);
						// Index 0 puts the image first among the layer's children, so later
						// children draw on top of it.
						warstwaDruku.Children.Insert(0, canvasObrazek);
						
						double skala = StronaProgramMechanizmy.SkalaPowiekszeniaPrzelicz(maxSzerokosc, zapamietanyZoom, canvasObrazek.Width);

						// The computed scale is never below 1, so the slider is only touched when
						// enlargement is needed.
						if (skala > 1)
						{
							zoomSlider.Value = skala;
						}
					}
				}
			}
			
			return statusOperacji;
		}

		/// <summary>
		/// A positive remembered zoom wins; otherwise the scale fits the image to 90% of the
		/// maximum width. Example: max 1000, width 300, zoom 0 gives 900/300 = 3; width 1200 gives
		/// 0.75, which is raised to 1.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
	public static double SkalaPowiekszeniaPrzelicz(double maxSzerokosc, double zapamietanyZoom, double szerokoscObrazka)
		{
			double skalaPowiekszenia;

			if (zapamietanyZoom > 0)
			{
				skalaPowiekszenia = zapamietanyZoom;
			}
			else
			{
				if (szerokoscObrazka > 0)
				{
					skalaPowiekszenia = (maxSzerokosc * 0.9) / szerokoscObrazka;
				}
				else
				{
					return 1;
				}
			}

			// The negated comparison also turns a NaN scale into 1.
			if (!(skalaPowiekszenia >= 1))
			{
				return 1;
			}

			return skalaPowiekszenia;
		}

		/// <summary>
		/// Same loading as `ObrazekUstaw` without placing the canvas on a layer; returns null when
		/// the file is missing or the copy fails. The stream is locked only when it is opened here.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
	public static Canvas ObrazekPobierz(string sciezkaObrazek)
		{
			if (!File.Exists(sciezkaObrazek))
				return null;
			
			FileLocker fileLocker = FileLocker.Instancja;
			FileStream plikFilestream = fileLocker.GetFileStream(sciezkaObrazek);
			if (plikFilestream == null)
			{
				plikFilestream = new FileStream(sciezkaObrazek, FileMode.Open, FileAccess.Read);
				fileLocker.LockFileStream(plikFilestream);
			}
				using (MemoryStream msObraz = new MemoryStream())
				{
					Status statusOperacji = fileLocker.CopyStream(plikFilestream, msObraz);
					if (statusOperacji.Success)
					{
						Canvas canvasObrazek = (Canvas)System.Windows.Markup.XamlReader.Load(msObraz);

						canvasObrazek.IsEnabled = false;
						canvasObrazek.Background = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Colors.White);

						return canvasObrazek;
					}
					else
					{
						return null;
					}
				}
		}
		
		/// <summary>
		/// Children to remove are collected first because removing them inside the first loop would
		/// modify the collection being enumerated. Everything except `Image` elements is removed,
		/// including a canvas added by `ObrazekUstaw`.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void KontrolkiWarstwaWyczysc(DesignerCanvas warstwaDruku)
		{
			List<UIElement> niePrzenoszoneElementy = new List<UIElement>();
			foreach (UIElement uie in warstwaDruku.Children)
			{
				if (!(uie is Image))
				{
					niePrzenoszoneElementy.Add(uie);
				}
			}

			foreach (UIElement uie in niePrzenoszoneElementy)
			{
				warstwaDruku.Children.Remove(uie);
			}
		}
		#endregion mechanizmy
	}
}

namespace WzoryDrukowMechanizmy.Teksty {
	
	using System.Runtime.CompilerServices;

	public static partial class Bledy
	{
		public static string BladWykonaniaOperacjiGenerowaniaDeklaracji
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return (string)EvratraMechanizmyUstawieniaProgramu.RMLanguage.GetMessage(1546); }
		}

		/// <summary>
		/// Used as a format string whose placeholder receives the missing file's path.
		/// </summary>
		public static string BladBrakPliku
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return TekstyWlasne.TekstyWlasne.Instancja.BladBrakPliku; }
		}

		public static string BladPodpisanieAssembly
        {
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return TekstyWlasne.TekstyWlasne.Instancja.BladPodpisanieAssembly; }
		}

		public static string BladPobranieStrongName
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return TekstyWlasne.TekstyWlasne.Instancja.BladPobranieStrongName; }
		}

		public static string BladZapisuLicencji
        {
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return (string)EvratraMechanizmyUstawieniaProgramu.RMLanguage.GetMessage(1880); }
		}
	}

	public static partial class Inne
	{
		public static string LicencjaZostalaZapisana
        {
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return (string)EvratraMechanizmyUstawieniaProgramu.RMLanguage.GetMessage(1960); }
		}
	}
	
	public abstract class InternetConnection
	{
		public static string BladOtwarciaAdresuWww
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return (string)EvratraMechanizmyUstawieniaProgramu.RMLanguage.GetMessage(2016); }
		}

		public static string BladPolaczenieInternetowe
		{
			// Three resource messages are joined with line breaks into one text.
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return (string)EvratraMechanizmyUstawieniaProgramu.RMLanguage.GetMessage(2216) + Environment.NewLine + (string)EvratraMechanizmyUstawieniaProgramu.RMLanguage.GetMessage(2360) + Environment.NewLine + (string)EvratraMechanizmyUstawieniaProgramu.RMLanguage.GetMessage(2406); }
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static string BladOtwarciaAdresu(string address)
		{
			// The address is inserted into the resource text through its format placeholder.
			return String.Format((string)EvratraMechanizmyUstawieniaProgramu.RMLanguage.GetMessage(2646), address);
		}
		
        public static string ErrorDownloadingFileGeneral
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return TekstyWlasne.TekstyWlasne.Instancja.ErrorDownloadingFileGeneral; }
		}
	}
}
