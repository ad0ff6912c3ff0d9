/*
 * Builds the list of per-form update details for a local package by matching it against the
 * package description the server returned. GeneratePackageUpdateInfo resets the list and pairs
 * each server entry with the local form of the same parsed GUID. PackageFormUpdateInfo then
 * computes the changes, and only entries with at least one change are kept.
 */
using System.Collections.Generic;
using System.Linq;
using DostawcaDrukowProject.FormsManager.Extensions;
using DrukProject.Entities.Package;
using WzoryDrukowWebService.DrukiWebService;

namespace DostawcaDrukowProject.FormsManager.Update
{
    public class PackageUpdateInfo
    {
        #region Properties

        /// <summary>
        /// Refilled by each GeneratePackageUpdateInfo call, and only this class can replace it.
        /// </summary>
        public List<PackageFormUpdateInfo> UpdateInfoCollection { get; private set; }

        #endregion

        #region Constructors
        public PackageUpdateInfo()
        {
            UpdateInfoCollection = new List<PackageFormUpdateInfo>();
        }
        #endregion

        #region Methods
        public void GeneratePackageUpdateInfo(Package package, DrukiPaczkaInfo packageInfoFromServer)
        {
            // Cleared first so that an early return leaves an empty list rather than results from
            // a previous call.
            UpdateInfoCollection.Clear();
            if (package == null) return;
            if (!package.GetPackageForms().Any()) return;
            if (packageInfoFromServer == null) return;
            if (!packageInfoFromServer.Status) return;
            if (packageInfoFromServer.ListaDrukow == null) return;
            if (!packageInfoFromServer.ListaDrukow.Any()) return;
            using (var enumerator = packageInfoFromServer.GetDrukPaczkaInfos().GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    var packageFormInfo = enumerator.Current;
                    if (packageFormInfo == null) continue;
                    // Entries whose Guid text does not parse are skipped instead of failing the
                    // whole pass.
                    if (!System.Guid.TryParse(packageFormInfo.Guid, out var formGuid)) continue;
                    var packageForm = package.GetPackageForm(formGuid) as PackageForm;
                    if (packageForm == null) continue;
                    // A form is compared only when both its stored druk id and its version id
                    // equal the server entry's.
                    if (packageForm.IdDrukSerwis != packageFormInfo.IdDruk) continue;
                    var idWersjaServer = packageForm.IdWersjaSerwis;
                    if (idWersjaServer != packageFormInfo.IdWersja) continue;
                    var updateInfo = new PackageFormUpdateInfo();
                    updateInfo.GenerateUpdateInfo(packageForm, packageFormInfo);
                    if (updateInfo.CollectionOfChanges == null) continue;
                    if (!updateInfo.CollectionOfChanges.Any()) continue;
                    UpdateInfoCollection.Add(updateInfo);
                }
            }
        }
        #endregion
    }
}
