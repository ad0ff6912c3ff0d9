/*
 * Handles file drag-and-drop onto a window border. While dragging, the cursor effect shows Copy
 * only for file-list data, and on drop a single dropped path is passed to ImportTrustedProfile. A
 * shared status object collects any validation failure or exception, so one error dialog is shown
 * at the end.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Markup;

namespace IxraVo.Okna
{
    public partial class OknoPodpis : Window, IDisposable, INotifyPropertyChanged, IComponentConnector
    {
        private void BorderSignedFileDrop_Drop(object sender, DragEventArgs e)
        {
            StatusOperacji.Status status = new StatusOperacji.Status(true);
            try
            {
                if (e.Data.GetDataPresent(DataFormats.FileDrop))
                {
                    string[] pliki = (string[])e.Data.GetData(DataFormats.FileDrop);
                    // A null or empty list marks failure first, so the count check below never
                    // touches a null array.
                    if (pliki == null || !pliki.Any())
                    {
                        status.Success = false;
                        status.Message = "";
                        status.Details = "";
                    }
                    // Several files at once are refused, so only a lone dropped path reaches the
                    // import.
                    if (status.Success && pliki.Count() > 1)
                    {
                        status.Success = false;
                        status.Message = "";
                    }
                    if (pliki != null && status.Success)
                    {
                        ImportTrustedProfile(false, pliki[0]);
                    }
                }
            }
            catch (Exception ex)
            {
                // Failures while reading the dropped data or during the import end here, and the
                // exception text becomes the dialog details.
                status.Success = false;
                status.Message = "";
                status.Details = ex.Message;
            }
            if (!status.Success)
            {
                WPFMessages.Error.Show(status.Message, status.Details, this);
            }
        }

        private void BorderSignedFileDrop_DragEnter(object sender, DragEventArgs e)
        {
            UstawEfektPrzeciagania(e);
        }

        private void BorderSignedFileDrop_DragOver(object sender, DragEventArgs e)
        {
            UstawEfektPrzeciagania(e);
        }

        /// <summary>
        /// DragEnter and DragOver both call this, so the effect is set again as the pointer moves.
        /// Data that is not a file list gets None.
        /// </summary>
        private void UstawEfektPrzeciagania(DragEventArgs e)
        {
            if (e.Data.GetDataPresent(DataFormats.FileDrop))
            {
                e.Effects = DragDropEffects.Copy;
            }
            else
            {
                e.Effects = DragDropEffects.None;
            }
            e.Handled = true;
        }
    }
}
