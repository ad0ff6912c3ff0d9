/*
 * Shows the balance import choices as WPF buttons and reports the pick through Odpowiedz. Each
 * button records its answer (the close button records none) and then raises CloseWindowEvent, so
 * the host closes the window and reads Odpowiedz afterwards.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using DrukProject.Import;

namespace BraneTor.Import.Controls
{
  public partial class BilansImportOpcjeControl : UserControl
  {
    public event EventHandler CloseWindowEvent;
    /// <summary>
    /// The close button leaves this unchanged, so the host then reads whatever value it already
    /// held.
    /// </summary>
    public BilansImportOpcja Odpowiedz { get; set; }

    public BilansImportOpcjeControl()
    {
      InitializeComponent();
    }

    private void ButtonProdukcyjne_Click(object sender, RoutedEventArgs e)
    {
      Odpowiedz = BilansImportOpcja.IMPORT_WSZYSTKO;

      WyslijSygnal(e);
    }

    private void ButtonProdukcyjneZajecia_Click(object sender, RoutedEventArgs e)
    {
      Odpowiedz = BilansImportOpcja.IMPORT_DANE_POROWNAWCZE;
      e.Handled = true;

      WyslijSygnal(e);
    }

    private void ButtonZamknij_Click(object sender, RoutedEventArgs e)
    {
      WyslijSygnal(e);
    }

    private void WyslijSygnal(RoutedEventArgs e)
    {
      // Marks the routed click handled so it does not bubble on to parent elements.
      e.Handled = true;

      // Copying to a local before the null check avoids a race if the last subscriber detaches in
      // between.
      EventHandler handler = CloseWindowEvent;
      if (handler != null) handler(this, EventArgs.Empty);
    }
  }
}
