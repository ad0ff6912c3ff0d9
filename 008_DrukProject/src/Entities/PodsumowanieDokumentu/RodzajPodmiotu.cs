/*
 * Subject kinds, implicitly numbered 0, 1 and 2 in declaration order.
 */
using System.Windows;

using DrukProject;
using DrukProject.Kontrolki;
using DrukProject.Entities;

namespace DrukProject.Entities.PodsumowanieDokumentu
{
  public enum RodzajPodmiotu
  {
    PODATNIK,
    PŁATNIK,
    MALZONEK
  }
}
