/*
 * Holds the settings and names of one related form and raises PropertyChanged whenever a property
 * really changes value, so that bound views can refresh. Each setter returns early when the new
 * value equals the stored one, so repeated assignments raise no event. Changing either name also
 * raises a notification for the combined name, which has no field of its own and is built on every
 * read. Event names come from ClassExtensionProject.MembersOf<RelatedForm>.GetName with a lambda
 * selecting the property.
 */
using System.ComponentModel;
using System.Xml.Serialization;

namespace DrukProject.Entities.Package
{
    public class RelatedForm : Interfejsy.IGeneralFormsContainerRelatedElement
    {
        public event PropertyChangedEventHandler PropertyChanged;

        private int mHowManyTimes;
        private bool mCanImportFromExistingPackage;
        private int mKodDrukowSerwis;
        private int mNumerWersjiSerwis;
        private string mNazwaSkrocona;
        private string mNazwaPelna;

        public int HowManyTimes
        {
            get { return mHowManyTimes; }
            set
            {
                // The value is clamped before the equality check, so setting -3 while the count is
                // already 0 raises no event.
                if (value < 0) value = 0;
                if (mHowManyTimes == value) return;
                mHowManyTimes = value;
                OnPublicPropertyChanged(ClassExtensionProject.MembersOf<Entities.Package.RelatedForm>.GetName(x => x.HowManyTimes));
            }
        }

        public bool CanImportFromExistingPackage
        {
            get { return mCanImportFromExistingPackage; }
            set
            {
                if (mCanImportFromExistingPackage == value) return;
                mCanImportFromExistingPackage = value;
                OnPublicPropertyChanged(ClassExtensionProject.MembersOf<Entities.Package.RelatedForm>.GetName(x => x.CanImportFromExistingPackage));
            }
        }

        /// <summary>
        /// Backed by mKodDrukowSerwis; the field and property names differ.
        /// </summary>
        public int IdDrukSerwis
        {
            get { return mKodDrukowSerwis; }
            set
            {
                if (mKodDrukowSerwis == value) return;
                mKodDrukowSerwis = value;
                OnPublicPropertyChanged(ClassExtensionProject.MembersOf<Entities.Package.RelatedForm>.GetName(x => x.IdDrukSerwis));
            }
        }

        public int IdWersjaSerwis
        {
            get { return mNumerWersjiSerwis; }
            set
            {
                if (mNumerWersjiSerwis == value) return;
                mNumerWersjiSerwis = value;
                OnPublicPropertyChanged(ClassExtensionProject.MembersOf<Entities.Package.RelatedForm>.GetName(x => x.IdWersjaSerwis));
            }
        }

        public string NazwaSkrocona
        {
            get { return mNazwaSkrocona; }
            set
            {
                // String equality compares by value, and null equals null, so reassigning the same
                // text is a no-op.
                if (mNazwaSkrocona == value) return;
                mNazwaSkrocona = value;
                OnPublicPropertyChanged(ClassExtensionProject.MembersOf<Entities.Package.RelatedForm>.GetName(x => x.NazwaSkrocona));
                // The combined name has no setter or field of its own, so its listeners are
                // notified here.
                OnPublicPropertyChanged(ClassExtensionProject.MembersOf<Entities.Package.RelatedForm>.GetName(x => x.NazwaSkroconaNazwaPelna));
            }
        }

        public string NazwaPelna
        {
            get { return mNazwaPelna; }
            set
            {
                if (mNazwaPelna == value) return;
                mNazwaPelna = value;
                OnPublicPropertyChanged(ClassExtensionProject.MembersOf<Entities.Package.RelatedForm>.GetName(x => x.NazwaPelna));
                OnPublicPropertyChanged(ClassExtensionProject.MembersOf<Entities.Package.RelatedForm>.GetName(x => x.NazwaSkroconaNazwaPelna));
            }
        }

        /// <summary>
        /// Excluded from XML serialization because it is derived from NazwaSkrocona and NazwaPelna.
        /// </summary>
        [XmlIgnore]
        public string NazwaSkroconaNazwaPelna
        {
            get
            {
                // For example, "A" and "B" give "A: B"; only "A" gives "A"; only "B" gives "B";
                // when both are null or empty, the result is an empty string.
                string tmpResult = string.Empty;
                if (!string.IsNullOrEmpty(NazwaSkrocona)) tmpResult = NazwaSkrocona;
                if (!string.IsNullOrEmpty(NazwaPelna))
                {
                    if (!string.IsNullOrEmpty(tmpResult)) tmpResult += ": ";
                    tmpResult += NazwaPelna;
                }
                return tmpResult;
            }
        }

        /// <summary>
        /// Raises PropertyChanged with the given name and does nothing when there are no
        /// subscribers.
        /// </summary>
        private void OnPublicPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
