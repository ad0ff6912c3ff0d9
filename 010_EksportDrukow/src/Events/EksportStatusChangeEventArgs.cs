namespace EksportDrukow.Events
{
  using System;

  /// <summary>
  /// Raised by an exporter when the state of its export changes.
  /// </summary>
  public class EksportStatusChangeEventArgs : EventArgs
  {
  }
}
