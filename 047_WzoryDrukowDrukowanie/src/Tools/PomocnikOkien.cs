using System;
using System.Windows;

namespace WzoryDrukowDrukowanie.Tools
{
    /// <summary>
    /// Fits the printing windows to the screen.
    /// </summary>
    public static class PomocnikOkien
    {
        /// <summary>
        /// Shrinks a window larger than the working area of the screen and moves it back into that area.
        /// </summary>
        public static void DostosujOkno(Window okno)
        {
            Rect obszar = SystemParameters.WorkArea;

            okno.Width = Math.Min(okno.ActualWidth, obszar.Width);
            okno.Height = Math.Min(okno.ActualHeight, obszar.Height);
            okno.Left = Math.Max(obszar.Left, Math.Min(okno.Left, obszar.Right - okno.Width));
            okno.Top = Math.Max(obszar.Top, Math.Min(okno.Top, obszar.Bottom - okno.Height));
        }
    }
}
