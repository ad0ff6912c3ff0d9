/*
 * Adds a single minimum Version and its four parts as separate ints.
 */
using System;

namespace DrukProject.Interfejsy {
  public interface IMinAppVersionsBackwardCompatible : IMinAppVersions {
    Version MinimalnaWersjaAplikacji { get; set; }
    int MinAppMajor { get; set; }
    int MinAppMinor { get; set; }
    int MinAppBuild { get; set; }
    int MinAppRevision { get; set; }
  }
}
