namespace EksportDrukow.Windows
{
  using System;
  using System.ComponentModel;
  using System.Windows;
  using System.Windows.Threading;
  using EksportDrukow.Events;
  using EksportDrukow.Exporters;

  /// <summary>
  /// Runs an export once the window is shown and shows its state. A finished export closes the window with
  /// DialogResult true; a failed one leaves its message shown until the user closes the window. While the export
  /// runs the window does not close: the exporter is paused while the user is told to wait.
  /// </summary>
  public partial class OknoEksportDrukow : Window
  {
    private readonly string sciezkaDocelowa;
    private readonly IFormsExporter eksporter;
    private readonly string komunikatEksportTrwa;

    public OknoEksportDrukow(string sciezkaDocelowa, IFormsExporter eksporter, string tytul, string komunikatEksportTrwa)
    {
      InitializeComponent();
      this.sciezkaDocelowa = sciezkaDocelowa;
      this.eksporter = eksporter;
      this.komunikatEksportTrwa = komunikatEksportTrwa;
      Title = tytul;
      KomunikatTextBlock.Text = tytul;
      eksporter.EksportStatusChangeEvent += Eksporter_EksportStatusChangeEvent;
    }

    private void Window_ContentRendered(object sender, EventArgs e)
    {
      // The export builds the forms' WPF pages, so it runs on this window's thread, after the window is drawn.
      Dispatcher.BeginInvoke(DispatcherPriority.Background, new Action(() => eksporter.Export(sciezkaDocelowa)));
    }

    private void Eksporter_EksportStatusChangeEvent(object sender, EksportStatusChangeEventArgs e)
    {
      KomunikatTextBlock.Text = e.Komunikat;
      if (!e.EksportZakonczony)
      {
        return;
      }

      eksporter.EksportStatusChangeEvent -= Eksporter_EksportStatusChangeEvent;
      PostepProgressBar.IsIndeterminate = false;
      if (e.Sukces)
      {
        DialogResult = true;
      }
    }

    private void Window_Closing(object sender, CancelEventArgs e)
    {
      if (!eksporter.EksportTrwa)
      {
        return;
      }

      eksporter.Wstrzymaj();
      WPFMessages.Information.Show(komunikatEksportTrwa, this);
      eksporter.Wznow();
      e.Cancel = true;
    }
  }
}
