/*
 * Carries an application's identifier, name and version, all set once in the constructor. Deriving
 * from MarshalByRefObject means instances used across an application domain boundary are reached
 * through a proxy instead of being copied.
 */
namespace DostawcaDrukowProject.Calculations.Helpers
{
  using DrukProject.Enums;
  using System;

  public class ApplicationInfo : MarshalByRefObject
  {
    public ApplicationInfo(DrukProject.Enums.AplikacjeWykorzystujaceDruki appId, string appName,
    System.Version appVersion)
    {
      this.AppName = appName;
      this.AppVersion = appVersion;
      this.AppId = appId;
      return;
    }

    public string AppName { get; private set; }
    public System.Version AppVersion { get; private set; }
    public DrukProject.Enums.AplikacjeWykorzystujaceDruki AppId { get; private set; }
  }
}
