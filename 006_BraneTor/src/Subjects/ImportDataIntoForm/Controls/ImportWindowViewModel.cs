namespace BraneTor.Subjects.ImportDataIntoForm.Controls
{
    using DostawcaDrukowProject.Entities;

    using DrukProject.Entities.Package;
    using DrukProject.Import.Subjects;

    using System.Collections.ObjectModel;

    public class ImportWindowViewModel
    {
        #region Properties

        public ObservableCollection<ImportWindowViewModelEntity> ImportWindowViewModelEntities { get; set; }

        #endregion Properties
    }

    public class ImportWindowViewModelEntity
    {
        #region Properties

        public PackageForm PackageForm { get; set; }

        public OtwartyDruk OpenedForm { get; set; }

        public ObservableCollection<ParaGrupaAdresowaKontrahent> AddressGroupWithSubjectCollection { get; set; }
        #endregion Properties

        #region Constructors

        public ImportWindowViewModelEntity()
        {
            // Starts empty rather than null, so groups can be added right after construction; a
            // caller can still replace it through the public setter.
            this.AddressGroupWithSubjectCollection = new ObservableCollection<ParaGrupaAdresowaKontrahent>();
        }

        #endregion Constructors
    }
}
