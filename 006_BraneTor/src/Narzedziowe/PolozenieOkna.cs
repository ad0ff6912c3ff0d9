/*
 * Shrinks a WPF window that is taller than its screen's working area by pinning it to the top,
 * centring it horizontally and giving it the working-area height.
 */
using System.Windows;
using System.Windows.Interop;
using Screen = System.Windows.Forms.Screen;

namespace BraneTor.Narzedziowe
{
	internal abstract class PolozenieOkna
	{
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static void DopasujDoEkranu(Window okno)
		{
			Screen ekran = Screen.FromHandle(new WindowInteropHelper(okno).Handle);
			double wysokosc = ekran.WorkingArea.Height;
			double szerokosc = ekran.WorkingArea.Width;
			if (okno.ActualHeight > wysokosc)
			{
				okno.Top = 0d;
				okno.Left = (szerokosc - okno.ActualWidth) / 2d;
				okno.Height = wysokosc;
				// Setting SizeToContent to Manual stops the window from growing back to its
				// content height.
				okno.SizeToContent = SizeToContent.Manual;
			}
		}
	}
}
