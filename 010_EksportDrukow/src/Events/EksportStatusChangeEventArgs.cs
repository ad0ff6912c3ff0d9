namespace EksportDrukow.Events
{
  using System;

  /// <summary>
  /// Raised by an exporter when the state of its export changes: the message to show, whether the export has ended
  /// and, when it has, whether the file was written.
  /// </summary>
  public class EksportStatusChangeEventArgs : EventArgs
  {
    public EksportStatusChangeEventArgs(string komunikat, bool eksportZakonczony, bool sukces)
    {
      this.Komunikat = komunikat;
      this.EksportZakonczony = eksportZakonczony;
      this.Sukces = sukces;
    }

    public string Komunikat { get; private set; }

    public bool EksportZakonczony { get; private set; }

    public bool Sukces { get; private set; }
  }
}
