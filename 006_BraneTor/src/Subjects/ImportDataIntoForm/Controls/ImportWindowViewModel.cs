namespace BraneTor.Subjects.ImportDataIntoForm.Controls
{
    using DostawcaDrukowProject.Entities;

    using DrukProject.Entities.Package;
    using DrukProject.Import.Subjects;

    using System.Collections.ObjectModel;
    using System.Linq;

    public class ImportWindowViewModel
    {
        /// <summary>
        /// One entry for each open form of the package that takes contractor data, with one pair for each of its address
        /// groups that may run on that kind of form (main form or attachment), no contractor chosen yet.
        /// </summary>
        public ImportWindowViewModel(Package package, DostawcaDrukow dostawcaDrukow)
        {
            ImportWindowViewModelEntities = new ObservableCollection<ImportWindowViewModelEntity>();
            foreach (OtwartyDruk otwartyDruk in dostawcaDrukow.GetFormsForSubjectDataImport())
            {
                bool glowny = otwartyDruk.DeclarationKind == DrukProject.Enums.RodzajDeklaracji.GLOWNY;
                var entity = new ImportWindowViewModelEntity { PackageForm = package.GetPackageForm(otwartyDruk.IdentyfikatorDruku), OpenedForm = otwartyDruk };
                foreach (GrupaDaneKontrahenta grupa in otwartyDruk.Druk.GrupyDaneKontrahenta.Where(g => glowny ? !g.DontRunForMainForm : !g.DontRunForAttachment))
                    entity.AddressGroupWithSubjectCollection.Add(new ParaGrupaAdresowaKontrahent { GrupaDaneKontrahenta = grupa });
                ImportWindowViewModelEntities.Add(entity);
            }
        }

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

        /// <summary>
        /// A contractor was chosen for one of the form's address groups, so the form takes part in the import.
        /// </summary>
        public bool DoImportChanged => AddressGroupWithSubjectCollection != null && AddressGroupWithSubjectCollection.Any(p => p.SubjectIsSelected);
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
