/*
 * Holds a pair of package forms, one as parent and one as child, readable and writable through
 * properties.
 */
namespace DrukProject.Entities.Package.Helpers
{
    public struct ParentChildPackageFormPair
    {
        private PackageForm mParent;
        private PackageForm mChild;
        public PackageForm ParentForm { get { return mParent; } set { mParent = value; } }
        public PackageForm ChildForm { get { return mChild; } set { mChild = value; } }

        /// <summary>
        /// Arguments come child first, then parent, which is the reverse of the property order.
        /// </summary>
        public ParentChildPackageFormPair(PackageForm childForm, PackageForm parentForm)
            : this()
        {
            ChildForm = childForm;
            ParentForm = parentForm;
        }
    }
}
