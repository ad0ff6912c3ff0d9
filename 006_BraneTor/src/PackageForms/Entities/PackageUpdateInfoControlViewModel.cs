/*
 * Carries a package's form update entries and an optional header for a control.
 */
using System.Collections.Generic;
using DostawcaDrukowProject.FormsManager.Update;

namespace BraneTor.PackageForms.Entities
{
    public class PackageUpdateInfoControlViewModel
    {
        public List<PackageFormUpdateInfo> UpdateInfo { get; set; }
        public string MessageHeader { get; set; }

        public PackageUpdateInfoControlViewModel(PackageUpdateInfo packageUpdateInfo)
        {
            // The property shares the collection held by packageUpdateInfo; a null argument
            // throws, and MessageHeader stays null with this constructor.
            UpdateInfo = packageUpdateInfo.UpdateInfoCollection;
        }        

        public PackageUpdateInfoControlViewModel(PackageUpdateInfo packageUpdateInfo, string messageHeader)
        {
            UpdateInfo = packageUpdateInfo.UpdateInfoCollection;
            MessageHeader = messageHeader;
        }
    }
}
