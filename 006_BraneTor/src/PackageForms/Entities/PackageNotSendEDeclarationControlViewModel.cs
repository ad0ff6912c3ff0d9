/*
 * Holds the list of package forms bound to a control; the parameterless constructor starts with an
 * empty list.
 */
using System.Collections.Generic;
using DostawcaDrukowProject.FormsManager.Update;
using DrukProject.Entities.Package;

namespace BraneTor.PackageForms.Entities
{
    public class PackageNotSendEDeclarationControlViewModel
    {
        public List<PackageForm> ListPackageForms { get; set; }

        public PackageNotSendEDeclarationControlViewModel()
        {
            ListPackageForms = new List<PackageForm>();
        }

        public PackageNotSendEDeclarationControlViewModel(List<PackageForm> listPackageForms)
        {
            // The passed list is stored as is, so later changes to it show here, and a null
            // argument leaves the property null.
            ListPackageForms = listPackageForms;
        }
    }
}
