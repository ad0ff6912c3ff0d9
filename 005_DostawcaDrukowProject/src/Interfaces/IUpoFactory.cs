/*
 * Declares creating an IUpoProvider for a given UpoType and ApplicationInfo.
 */
using BazaKontrahentowProject.Enums;
using DostawcaDrukowProject.Calculations.Helpers;

namespace DostawcaDrukowProject.Interfaces
{
    public interface IUpoFactory
    {
        IUpoProvider CreateUpoProvider(UpoType upoType, ApplicationInfo applicationInfo);
    }
}
