/*
 * Contract for exporting to a destination path, raising status-change events, exposing
 * EksportTrwa, and offering Wstrzymaj and Wznow.
 */
namespace EksportDrukow.Exporters
{
  using System;
  using EksportDrukow.Events;

  public interface IFormsExporter
  {
    event EventHandler<EksportStatusChangeEventArgs> EksportStatusChangeEvent;
    void Export(string destinationPath);

    bool EksportTrwa { get; }
    void Wstrzymaj();
    void Wznow();
  }
}
