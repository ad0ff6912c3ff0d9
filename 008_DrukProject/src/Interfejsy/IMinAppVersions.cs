/*
 * Exposes an observable collection of minimal application versions.
 */
using System.Collections.ObjectModel;
using DrukProject.Kontrolki;

namespace DrukProject.Interfejsy {
  public interface IMinAppVersions {
    ObservableCollection<MinimalnaWersjaAplikacji> MinimalneWersjeAplikacji { get; set; }
  }
}
