/*
 * Keeps a printer's DEVMODE settings as a byte array between calls and lets the printer driver's
 * document properties dialog edit them. OpenPrinterPropertiesDialog first writes the saved bytes
 * into the PrinterSettings through SetDevmode. It then passes the resulting DEVMODE to
 * DocumentProperties, applies the driver's output back to the settings and converts that output
 * into a PrintTicket. Finally it calls GetDevmode, so DevModeArray holds the settings now in
 * effect for the next call. Global memory handles from GetHdevmode are locked, copied and released
 * inside each method, and errors are shown in message boxes rather than thrown to the caller.
 */
using System;
using System.Drawing.Printing;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Interop;
using System.Printing.Interop;
using System.Printing;
using BraneTor.Teksty.Bledy;
using ExceptionExtensionProject;
using WzoryDrukowDrukowanie.Entities.PrintSettings;

namespace BraneTor.Okna.Drukarka
{
    /// <summary>
    /// Logika dla klasy OknoWlasciwosciDrukarki
    /// </summary>
    public class OknoWlasciwosciDrukarki
    {
        /// <summary>
        /// Saved DEVMODE bytes shared by all three methods. While null, SetDevmode leaves the
        /// settings untouched; GetDevmode fills or replaces it.
        /// </summary>
        byte[] devMode = null;

        /// <summary>
        /// Called first with a zero output pointer and mode 0 to learn how many bytes the driver
        /// needs, then again with a buffer of that size. The code treats any negative return as
        /// failure.
        /// </summary>
        [DllImport("winspool.Drv", EntryPoint = "DocumentPropertiesW", SetLastError = true, ExactSpelling = true, CallingConvention = CallingConvention.StdCall)]

        public static extern int DocumentProperties(IntPtr hwnd, IntPtr hPrinter, [MarshalAs(UnmanagedType.LPWStr)] string pDeviceName, IntPtr pDevModeOutput, IntPtr pDevModeInput, int fMode);

        /// <summary>
        /// These imports lock, unlock, size and free the global blocks that GetHdevmode returns.
        /// GlobalLock yields the pointer that DEVMODE bytes are read from or written to.
        /// </summary>
        [DllImport("kernel32.dll", ExactSpelling = true)]
        public static extern IntPtr GlobalFree(IntPtr handle);

        [DllImport("kernel32.dll", ExactSpelling = true)]
        public static extern IntPtr GlobalLock(IntPtr handle);

        [DllImport("kernel32.dll", ExactSpelling = true)]
        public static extern IntPtr GlobalUnlock(IntPtr handle);

        [DllImport("kernel32.dll", ExactSpelling = true)]
        private static extern UIntPtr GlobalSize(IntPtr handle);

        /// <summary>
        /// Otwarcie, wywołanie kopii ustawień drukarki
        /// </summary>
        public PrintJobPrinterSettings OpenPrinterPropertiesDialog(PrinterSettings printerSettings, Window sender, bool showWindow)
        {
            // mem holds the GetHdevmode handle and mem1 the driver's output buffer. Each is reset
            // to zero once released, so the finally block frees only what is still held.
            IntPtr mem = IntPtr.Zero;
            IntPtr mem1 = IntPtr.Zero;
            PrintTicket pt = null;
            string printer = printerSettings.PrinterName;
            try
            {
                // Loads the saved bytes first, so the dialog starts from the previous choices
                // rather than from what printerSettings held before.
                SetDevmode(printerSettings);
                mem = printerSettings.GetHdevmode(printerSettings.DefaultPageSettings);
                IntPtr devModeInput = GlobalLock(mem);
                // The sender window's handle is passed to the driver as the owner window.
                var windowInteropHelper = new WindowInteropHelper(sender);
                IntPtr hWnd = windowInteropHelper.Handle;

                // With no output buffer, the call returns the DEVMODE size. That size also sets
                // the length of the byte copy made further down.
                int needed = DocumentProperties(hWnd, IntPtr.Zero, printer, IntPtr.Zero, devModeInput, 0);
                if (needed < 0)
                {
                    // Early failure returns null to the caller and skips the read-back into
                    // DevModeArray.
                    WPFMessages.Error.Show(Drukowanie.BladWczytywaniaUstawienDrukarki, Application.Current.MainWindow);
                    Marshal.FreeHGlobal(mem1);
                    Marshal.FreeHGlobal(mem);
                    mem1 = IntPtr.Zero;
                    mem = IntPtr.Zero;
                    return null;
                }
                mem1 = Marshal.AllocHGlobal(needed);

                // showWindow selects the mode passed to the driver, which writes its resulting
                // DEVMODE into mem1. The result code is checked for failure here and for cancel
                // below.
                int res = DocumentProperties(hWnd, IntPtr.Zero, printer, mem1, devModeInput, showWindow ? 14 : 2);
                if (res < 0)
                {
                    WPFMessages.Error.Show(Drukowanie.BladWczytywaniaUstawienDrukarki, Application.Current.MainWindow);
                    Marshal.FreeHGlobal(mem1);
                    Marshal.FreeHGlobal(mem);
                    mem1 = IntPtr.Zero;
                    mem = IntPtr.Zero;
                    return null;
                }

                // The input handle is no longer needed once the driver has written its output into
                // mem1.
                GlobalUnlock(mem);
                if (mem != IntPtr.Zero)
                {
                    Marshal.FreeHGlobal(mem);
                    mem = IntPtr.Zero;
                }

                // anulowanie okna ustawień (IDCANCEL)
                if (res == 2)
                {
                    if (mem1 != IntPtr.Zero)
                    {
                        GlobalFree(mem1);
                    }
                    mem1 = IntPtr.Zero;
                    return null;
                }

                if (mem1 == IntPtr.Zero)
                {
                    return null;
                }

                // Both the printer settings and their default page settings take the edited
                // DEVMODE, so page-level values from the dialog apply too.
                printerSettings.SetHdevmode(mem1);
                printerSettings.DefaultPageSettings.SetHdevmode(mem1);
                // Copies exactly the reported size; for example, needed = 220 copies bytes 0–219
                // of mem1.
                byte[] devModeData = new byte[needed];
                Marshal.Copy(mem1, devModeData, 0, needed);
                // The converter is bound to this printer and schema version 1. The ticket it
                // builds is returned alongside the settings.
                PrintTicketConverter ptc = new PrintTicketConverter(printerSettings.PrinterName, 1);
                pt = ptc.ConvertDevModeToPrintTicket(devModeData);
                GlobalFree(mem1);
                mem1 = IntPtr.Zero;
            }
            catch (Exception e)
            {
                // After an exception, execution continues below, so the caller gets a result with
                // a null PrintTicket instead of null.
                WPFMessages.Error.Show(Drukowanie.BladWczytywaniaUstawienDrukarki, e.ErrorInfo(), Application.Current.MainWindow);
            }
            finally
            {
                if (mem != IntPtr.Zero)
                {
                    Marshal.FreeHGlobal(mem);
                }

                if (mem1 != IntPtr.Zero)
                {
                    Marshal.FreeHGlobal(mem1);
                }
            }

            // Reads the settings now in effect back into DevModeArray for the next call. This also
            // runs after an exception, but not after the early returns or a cancel.
            GetDevmode(printerSettings, sender);

            PrintJobPrinterSettings ret_val = new PrintJobPrinterSettings();

            ret_val.PrinterSettings = printerSettings;
            ret_val.PrintTicket = pt;
            return ret_val;
        }

        public byte[] DevModeArray
        {
            get
            {
                return devMode;
            }
            set
            {
                devMode = value;
            }
        }


        /// <summary>
        /// Copies the DEVMODE currently held by printerSettings into DevModeArray, using the size
        /// the driver reports for it.
        /// </summary>
        public void GetDevmode(PrinterSettings printerSettings, Window sender)
        {
            IntPtr p = IntPtr.Zero;
            IntPtr mem = IntPtr.Zero;

            var windowInteropHelper = new WindowInteropHelper(sender);
            p = windowInteropHelper.Handle;

            try
            {
                mem = printerSettings.GetHdevmode(printerSettings.DefaultPageSettings);
                var DevModePtr = GlobalLock(mem);
                // Same size query as in the dialog method. Zero or a negative result is reported
                // as an error below.
                int structureLength = DocumentProperties(p, IntPtr.Zero, printerSettings.PrinterName, IntPtr.Zero, DevModePtr, 0);
                if (structureLength > 0)
                {
                    int i = 0;
                    // The array is created when none exists or when its length differs from the
                    // size reported for the current settings.
                    if (DevModeArray == null || DevModeArray.Length != structureLength)
                    {
                        DevModeArray = new byte[structureLength];
                    }

                    // The do-while loop runs at least once, which is valid only because
                    // structureLength > 0 here. For example, length 220 reads offsets 0–219.
                    do
                    {
                        DevModeArray[i] = System.Runtime.InteropServices.Marshal.ReadByte(DevModePtr, i);
                        i++;
                    }
                    while (i < structureLength);

                    GlobalUnlock(mem);
                    GlobalFree(mem);
                    mem = IntPtr.Zero;
                }
                else
                {
                    WPFMessages.Error.Show(Drukowanie.BladWczytywaniaUstawienDrukarki, Application.Current.MainWindow);
                    GlobalUnlock(mem);
                    GlobalFree(mem);
                    mem = IntPtr.Zero;
                }
            }
            catch (Exception e)
            {
                // Errors are reported only while a handle is still held. An exception before
                // GetHdevmode returns produces no message.
                if (mem != IntPtr.Zero)
                {
                    WPFMessages.Error.Show(Drukowanie.BladZapisuUstawienDrukarki, e.ErrorInfo(), Application.Current.MainWindow);
                    GlobalUnlock(mem);
                    GlobalFree(mem);
                    mem = IntPtr.Zero;
                }
            }

        }



        /// <summary>
        /// Writes DevModeArray into printerSettings through a fresh DEVMODE handle. It does nothing
        /// when no bytes are saved.
        /// </summary>
        public void SetDevmode(PrinterSettings printerSettings)
        {
            IntPtr mem = IntPtr.Zero;
            if (DevModeArray == null)
                return;
            try
            {
                mem = printerSettings.GetHdevmode(printerSettings.DefaultPageSettings);

                IntPtr DevModePtr = GlobalLock(mem);

                int i = 0;
                // Example: 300 saved bytes into a 220-byte block write offsets 0–219. 200 saved
                // bytes leave the last 20 as they came from printerSettings.
                ulong blockSize = GlobalSize(mem).ToUInt64();
                // Overwrites the start of the fresh handle's block with the saved bytes. Only as
                // many bytes as the block holds are written.
                while (i < DevModeArray.Length && (ulong)i < blockSize)
                {
                    Marshal.WriteByte(DevModePtr, i, DevModeArray[i]);
                    i++;
                }

                GlobalUnlock(mem);
                // The handle is applied to both the printer and the page settings, then freed
                // right away within this method.
                printerSettings.SetHdevmode(mem);
                printerSettings.DefaultPageSettings.SetHdevmode(mem);
                GlobalFree(mem);

            }
            catch (Exception e)
            {
                // As in GetDevmode, a failure is reported and the handle released only if
                // GetHdevmode had already returned one.
                if (mem != IntPtr.Zero)
                {
                    WPFMessages.Error.Show(Drukowanie.BladWczytywaniaUstawienDrukarki, e.ErrorInfo(), Application.Current.MainWindow);
                    GlobalUnlock(mem);
                    GlobalFree(mem);
                    mem = IntPtr.Zero;
                }
            }
        }
    }
}
