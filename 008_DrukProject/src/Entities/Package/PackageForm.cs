/*
 * Models one form inside a package as a node of a tree. Each PackageForm holds its child forms in
 * PackageForms, its related forms, external-attachment information and financial-statement
 * additional information, along with server identifiers and names used for display. Property
 * setters raise PropertyChanged. The collection and sub-object setters hook their contents, so
 * property changes and child-collection changes anywhere below a form bubble up through every
 * ancestor, keeping the originating object as sender. Helper methods walk the child tree, count
 * direct children by server form id, gather external attachment files to pack, remove related
 * forms, and write additional-information files into the form's extracted folder inside a given
 * container.
 */
using ClassExtensionProject;
using ObjectCopier;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using DrukProject.Entities.Package.Helpers;
using DrukProject.ExternalAttachments.Entities;
using DrukProject.Interfejsy;
using System.Xml.Serialization;

namespace DrukProject.Entities.Package
{
    /// <summary>
    /// Derives from MarshalByRefObject, so a caller in another application domain works with a
    /// proxy to this instance instead of a serialized copy.
    /// </summary>
    public class PackageForm : MarshalByRefObject, INotifyPropertyChanged, IGeneralFormsContainerElement
    {
        /// <summary>
        /// Backing fields for the properties below. Most setters compare against the field first,
        /// so listeners hear only about real changes.
        /// </summary>
        private bool m_HasFillInExamples;
        private bool m_AutosortowanieZalacznikow;
        private bool m_HasInformationsAboutForm;
        private Guid m_Id;
        private int m_IdDrukSerwis;
        private int m_IdWersjaSerwis;
        private string m_NazwaSkrocona;
        private string m_NazwaPelna;
        private string m_UserFriendlyName;
        private int m_WersjaPliku;
        private string m_SubdirectoryWithFiles;
        private bool m_CalculationsNeedToBeLoaded;
        private ObservableCollection<RelatedForm> m_RelatedForms;
        private ObservableCollection<PackageForm> m_PackageForms;
        private ExternalAttachmentsInformation m_ExternalAttachmentsInformation;
        private ElectronicFinancialStatements.AdditionalInformation.AdditionalInformation m_FinancialStatementAdditionalInformation;
        private bool m_PackAllFiles;
        private bool m_FormIsOutOfDate;
        private bool m_DoesntExist;
        private bool m_DrukBylModyfikowany;
        private bool m_DontShowFillInExamplesNotification;
        private bool m_NoLongerAttachment;
        private bool m_Displayed;
        private bool m_isFirstInBranch;
        private bool m_isLastInBranch;
        private string m_OridinalNumber;

        /// <summary>
        /// Raised when this form's PackageForms collection changes, and also when any descendant's
        /// collection changes, because each parent re-raises its children's event. The sender is
        /// the collection that actually changed, not necessarily this form's.
        /// </summary>
        public event NotifyCollectionChangedEventHandler PackageFormsCollectionHasChanged;

        /// <summary>
        /// Listeners may receive events whose sender is a child form, a related form or a
        /// sub-object rather than this instance. The property name then belongs to that sender's
        /// type.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        public bool HasFillInExamples
        {
            get { return m_HasFillInExamples; }
            set
            {
                // Same pattern as most setters here: write and notify only when the value differs,
                // so setting the current value again is silent.
                if (m_HasFillInExamples != value)
                {
                    m_HasFillInExamples = value;
                    NotifyPropertyChanged(this, ClassExtensionProject.MembersOf<PackageForm>.GetName(f => f.HasFillInExamples));
                }
            }
        }

        [XmlIgnore]
        public bool AutosortowanieZalacznikow
        {
            get { return m_AutosortowanieZalacznikow; }
            set
            {
                if (m_AutosortowanieZalacznikow != value)
                {
                    m_AutosortowanieZalacznikow = value;
                    NotifyPropertyChanged(this, ClassExtensionProject.MembersOf<Package>.GetName(a => a.AutosortowanieZalacznikow));
                }
            }
        }

        public bool HasInformationsAboutForm
        {
            get { return m_HasInformationsAboutForm; }
            set
            {
                if (m_HasInformationsAboutForm != value)
                {
                    m_HasInformationsAboutForm = value;
                    NotifyPropertyChanged(this,
                        ClassExtensionProject.MembersOf<PackageForm>.GetName(f => f.HasInformationsAboutForm));
                }
            }
        }

        public Guid Id
        {
            get { return m_Id; }
            set
            {
                if (m_Id != value)
                {
                    m_Id = value;
                    NotifyPropertyChanged(this, ClassExtensionProject.MembersOf<PackageForm>.GetName(p => p.Id));
                }
            }
        }

        public int IdDrukSerwis
        {
            get { return m_IdDrukSerwis; }
            set
            {
                if (m_IdDrukSerwis != value)
                {
                    m_IdDrukSerwis = value;
                    NotifyPropertyChanged(this, ClassExtensionProject.MembersOf<PackageForm>.GetName(p => p.IdDrukSerwis));
                }
            }
        }

        public int IdWersjaSerwis
        {
            get { return m_IdWersjaSerwis; }
            set
            {
                if (m_IdWersjaSerwis != value)
                {
                    m_IdWersjaSerwis = value;
                    NotifyPropertyChanged(this,
                        ClassExtensionProject.MembersOf<PackageForm>.GetName(p => p.IdWersjaSerwis));
                }
            }
        }

        #region Zarzadzanie nazwami plikow

        public string NazwaSkrocona
        {
            get { return m_NazwaSkrocona; }
            set
            {
                if (m_NazwaSkrocona != value)
                {
                    m_NazwaSkrocona = value;
                    // Three more notifications follow because NazwaSkroconaNazwaPelna,
                    // NameToDisplay and NameToDisplay2 are computed from this value and would
                    // otherwise show stale text in bindings.
                    NotifyPropertyChanged(this, ClassExtensionProject.MembersOf<PackageForm>.GetName(p => p.NazwaSkrocona));
                    NotifyPropertyChanged(this, ClassExtensionProject.MembersOf<PackageForm>.GetName(p => p.NazwaSkroconaNazwaPelna));
                    NotifyPropertyChanged(this, ClassExtensionProject.MembersOf<PackageForm>.GetName(p => p.NameToDisplay));
                    NotifyPropertyChanged(this, ClassExtensionProject.MembersOf<PackageForm>.GetName(p => p.NameToDisplay2));
                }
            }
        }

        /// <summary>
        /// Not written to or read from XML (XmlIgnore); the forms manager sets it from the server's form data.
        /// </summary>
        [XmlIgnore]
        public string NazwaPelna
        {
            get { return m_NazwaPelna; }
            set
            {
                // Unlike most setters there is no equality check, so every assignment raises an
                // event, even an unchanged one. Only the combined-name notification is raised, not
                // NameToDisplay or NameToDisplay2.
                m_NazwaPelna = value;
                NotifyPropertyChanged(this, ClassExtensionProject.MembersOf<PackageForm>.GetName(p => p.NazwaSkroconaNazwaPelna));
            }
        }

        [XmlIgnore]
        public string NazwaSkroconaNazwaPelna
        {
            get
            {
                // Joins the short and full names with one space and skips a part that is null or
                // whitespace. Example: short "A1" and full "Return" give "A1 Return"; short "  "
                // and full "Return" give "Return"; both empty give an empty string, never null.
                // Neither part is trimmed.
                var nazwa = string.Empty;
                if (!string.IsNullOrWhiteSpace(NazwaSkrocona))
                {
                    nazwa = NazwaSkrocona;
                }

                if (!string.IsNullOrWhiteSpace(NazwaPelna))
                {
                    if (!string.IsNullOrWhiteSpace(nazwa))
                    {
                        nazwa = nazwa + " ";
                    }

                    nazwa = nazwa + NazwaPelna;
                }
                return nazwa;
            }
        }

        [XmlIgnore]
        public string NameToDisplay
        {
            get
            {
                // Falls back to the combined short and full name whenever no usable user-given
                // name exists, so this never returns null unless the combined name does, and that
                // one cannot.
                if (string.IsNullOrEmpty(UserFriendlyName))
                {
                    return NazwaSkroconaNazwaPelna;
                }

                if (string.IsNullOrEmpty(UserFriendlyName.Trim()))
                {
                    return NazwaSkroconaNazwaPelna;
                }

                return UserFriendlyName;
            }
        }

        [XmlIgnore]
        public string NameToDisplay2
        {
            get
            {
                // Unlike NameToDisplay, the fallback here is the full name alone, which may be
                // null when the form was never given one.
                if (string.IsNullOrEmpty(UserFriendlyName))
                {
                    return NazwaPelna;
                }

                if (string.IsNullOrEmpty(UserFriendlyName.Trim()))
                {
                    return NazwaPelna;
                }

                return UserFriendlyName;
            }
        }


        public string UserFriendlyName
        {
            get { return m_UserFriendlyName; }
            set
            {
                // Stores the name trimmed, so "  Tax  " is kept as "Tax" and a whitespace-only
                // value becomes an empty string, which the display properties treat as absent.
                if (value != null)
                {
                    value = value.Trim();
                }

                // The comparison runs after trimming, so assigning "Tax " while "Tax" is stored
                // changes nothing and raises no event.
                if (m_UserFriendlyName == value)
                {
                    return;
                }

                m_UserFriendlyName = value;
                NotifyPropertyChanged(this, ClassExtensionProject.MembersOf<PackageForm>.GetName(p => p.UserFriendlyName));

                NotifyPropertyChanged(this,
                    ClassExtensionProject.MembersOf<PackageForm>.GetName(p => p.NameToDisplay));

                NotifyPropertyChanged(this, 
                    ClassExtensionProject.MembersOf<PackageForm>.GetName(p => p.NameToDisplay2));
            }
        }
        #endregion 

        public int WersjaPliku
        {
            get { return m_WersjaPliku; }
            set
            {
                if (m_WersjaPliku != value)
                {
                    m_WersjaPliku = value;
                    NotifyPropertyChanged(this, ClassExtensionProject.MembersOf<PackageForm>.GetName(p => p.WersjaPliku));
                }
            }
        }

        public string SubdirectoryWithFiles
        {
            get { return m_SubdirectoryWithFiles; }
            set
            {
                // string.Compare treats null and an empty string as different. The constructor's
                // assignment of string.Empty over the initial null therefore passes this test and
                // sets CalculationsNeedToBeLoaded on every new instance.
                if (string.Compare(m_SubdirectoryWithFiles, value) != 0)
                {
                    m_SubdirectoryWithFiles = value;
                    // The flag is set before the notification, so a handler reacting to the
                    // directory change already sees that calculations must be reloaded.
                    CalculationsNeedToBeLoaded = true;
                    NotifyPropertyChanged(this,
                        ClassExtensionProject.MembersOf<PackageForm>.GetName(p => p.SubdirectoryWithFiles));
                }
            }
        }

        /// <summary>
        /// Plain flag with no change notification. Within this class it is only ever set to true,
        /// by a change of SubdirectoryWithFiles.
        /// </summary>
        public bool CalculationsNeedToBeLoaded
        {
            get { return m_CalculationsNeedToBeLoaded; }
            set { m_CalculationsNeedToBeLoaded = value; }
        }

        public ObservableCollection<RelatedForm> RelatedForms
        {
            get { return m_RelatedForms; }
            set
            {
                // The handler is detached from the old collection so that edits to a collection no
                // longer held by this form stop raising events here.
                if (m_RelatedForms != null)
                {
                    m_RelatedForms.CollectionChanged -= RelatedFormsOnCollectionChanged;
                }

                m_RelatedForms = value;
                NotifyPropertyChanged(this,
                    ClassExtensionProject.MembersOf<PackageForm>.GetName(p => p.RelatedForms));

                if (m_RelatedForms != null)
                {
                    // Removing before adding keeps exactly one subscription when the same
                    // collection instance is assigned again. Only items added after this point get
                    // item-level handlers, through the CollectionChanged handler; items already
                    // inside an assigned collection are not hooked here.
                    m_RelatedForms.CollectionChanged -= RelatedFormsOnCollectionChanged;
                    m_RelatedForms.CollectionChanged += RelatedFormsOnCollectionChanged;
                }
            }
        }

        public ObservableCollection<PackageForm> PackageForms
        {
            get { return m_PackageForms; }
            set
            {
                // Same detach, assign, notify and reattach sequence as RelatedForms, with a
                // handler that also hooks each child form's own events.
                if (m_PackageForms != null)
                {
                    m_PackageForms.CollectionChanged -= FormyWDokumenkieOnCollectionChanged;
                }

                m_PackageForms = value;
                NotifyPropertyChanged(this,
                    ClassExtensionProject.MembersOf<PackageForm>.GetName(p => p.PackageForms));

                if (m_PackageForms != null)
                {
                    m_PackageForms.CollectionChanged -= FormyWDokumenkieOnCollectionChanged;
                    m_PackageForms.CollectionChanged += FormyWDokumenkieOnCollectionChanged;
                }
            }
        }

        public ExternalAttachmentsInformation ExternalAttachmentsInformation
        {
            get { return m_ExternalAttachmentsInformation; }
            set
            {
                // Detaches from the previous sub-object so its property changes no longer surface
                // through this form.
                if (m_ExternalAttachmentsInformation != null)
                {
                    m_ExternalAttachmentsInformation.PropertyChanged -=
                        ExternalAttachmentsInformationPropertyChanged;
                }

                m_ExternalAttachmentsInformation = value;

                if (m_ExternalAttachmentsInformation != null)
                {
                    m_ExternalAttachmentsInformation.PropertyChanged -=
                        ExternalAttachmentsInformationPropertyChanged;
                    m_ExternalAttachmentsInformation.PropertyChanged +=
                        ExternalAttachmentsInformationPropertyChanged;
                }
                // Raised on every assignment, including reassigning the same instance or null,
                // after the handler is attached.
                NotifyPropertyChanged(this, ClassExtensionProject.MembersOf<PackageForm>.GetName(p => p.ExternalAttachmentsInformation));
            }
        }

        /// <summary>
        /// Obsluga zdarzenia PropertyChanged cechy ExternalAttachmentsInformationProperty
        /// </summary>
        /// <param name="sender">
        /// Host zdarzenia (obj. DrukProject.ExternalAttachments.Entities.ExternalAttachmentsInformation)
        /// </param>
        /// <param name="eventArgs">Argument zdarzenia</param>
        void ExternalAttachmentsInformationPropertyChanged(object sender, PropertyChangedEventArgs eventArgs)
        {
            // Forwards the sub-object's own event with the sub-object as sender, then raises one
            // for this form's ExternalAttachmentsInformation property, so listeners bound to
            // either see the change.
            NotifyPropertyChanged(sender, eventArgs.PropertyName);
            NotifyPropertyChanged(this, ClassExtensionProject.MembersOf<PackageForm>.GetName(p => p.ExternalAttachmentsInformation));
        }

        public ElectronicFinancialStatements.AdditionalInformation.AdditionalInformation
            FinancialStatementAdditionalInformation
        {
            get { return m_FinancialStatementAdditionalInformation; }
            set
            {
                // Detaches from the previous instance; the following -= before += keeps a single
                // subscription when the same instance is set again.
                if (m_FinancialStatementAdditionalInformation != null)
                {
                    m_FinancialStatementAdditionalInformation.PropertyChanged -= FinancialStatementAdditionalInformationPropertyChanged;
                }

                m_FinancialStatementAdditionalInformation = value;

                if (m_FinancialStatementAdditionalInformation != null)
                {
                    m_FinancialStatementAdditionalInformation.PropertyChanged -= FinancialStatementAdditionalInformationPropertyChanged;
                    m_FinancialStatementAdditionalInformation.PropertyChanged += FinancialStatementAdditionalInformationPropertyChanged;
                }
                NotifyPropertyChanged(this, MembersOf<PackageForm>.GetName(a => a.FinancialStatementAdditionalInformation));
            }
        }

        private void FinancialStatementAdditionalInformationPropertyChanged(object sender, PropertyChangedEventArgs args)
        {
            // Same two-step forwarding as the external attachments handler: the inner property
            // change first, then this form's property name with this form as sender.
            NotifyPropertyChanged(sender, args.PropertyName);
            NotifyPropertyChanged(this, MembersOf<PackageForm>.GetName(a => a.FinancialStatementAdditionalInformation));
        }

        [XmlIgnore]
        public bool PackAllFiles
        {
            // Setter writes without raising PropertyChanged and the value is excluded from XML, so
            // it lives only in memory.
            get { return m_PackAllFiles; }
            set
            {
                m_PackAllFiles = value;
            }
        }

        public bool FormIsOutOfDate
        {
            get { return m_FormIsOutOfDate; }
            set
            {
                if (m_FormIsOutOfDate != value)
                {
                    m_FormIsOutOfDate = value;
                    NotifyPropertyChanged(this, this.GetName(_ => FormIsOutOfDate));
                }
            }
        }

        public bool DoesntExist
        {
            get { return m_DoesntExist; }
            set
            {
                if (m_DoesntExist != value)
                {
                    m_DoesntExist = value;
                    NotifyPropertyChanged(this,
                        ClassExtensionProject.MembersOf<PackageForm>.GetName(p => p.DoesntExist));
                }
            }
        }

        /// <summary>
        /// cecha okresla czy formularz drukowany byl po chociazby jednej modyfikacji danych w formularzu
        /// </summary>
        [XmlIgnore]
        public bool DrukBylModyfikowany
        {
            get { return m_DrukBylModyfikowany; }
            set
            {
                if (m_DrukBylModyfikowany != value)
                {
                    m_DrukBylModyfikowany = value;
                    NotifyPropertyChanged(this,
                        ClassExtensionProject.MembersOf<PackageForm>.GetName(f => f.DrukBylModyfikowany));
                }
            }
        }

        public bool DontShowFillInExamplesNotification
        {
            get { return m_DontShowFillInExamplesNotification; }
            set
            {
                if (m_DontShowFillInExamplesNotification == value)
                {
                    return;
                }

                m_DontShowFillInExamplesNotification = value;
                NotifyPropertyChanged(this,
                    ClassExtensionProject.MembersOf<PackageForm>.GetName(f => f.DontShowFillInExamplesNotification));
            }
        }

        public bool NoLongerAttachment
        {
            get { return m_NoLongerAttachment; }
            set
            {
                if (m_NoLongerAttachment != value)
                {
                    m_NoLongerAttachment = value;
                    NotifyPropertyChanged(this, ClassExtensionProject.MembersOf<PackageForm>.GetName(p => p.NoLongerAttachment));
                }
            }
        }

        [XmlIgnore]
        public bool Displayed
        {
            get { return m_Displayed; }
            set
            {
                if (m_Displayed != value)
                {
                    m_Displayed = value;
                    NotifyPropertyChanged(this, ClassExtensionProject.MembersOf<PackageForm>.GetName(p => p.Displayed));
                }
            }
        }

        /// <summary>
        /// Set on the forms of a package file attached to this package.
        /// </summary>
        public bool IsAttached { get; set; }

        [XmlIgnore]
        public bool IsFirstInBranch
        {
            get { return m_isFirstInBranch; }
            set
            {
                if (m_isFirstInBranch != value)
                {
                    m_isFirstInBranch = value;
                    NotifyPropertyChanged(this, ClassExtensionProject.MembersOf<PackageForm>.GetName(p => p.IsFirstInBranch));
                }
            }
        }

        [XmlIgnore]
        public bool IsLastInBranch
        {
            get { return m_isLastInBranch;}
            set
            {
                if (m_isLastInBranch != value)
                {
                    m_isLastInBranch = value;
                    NotifyPropertyChanged(this,
                        ClassExtensionProject.MembersOf<PackageForm>.GetName(p => p.IsLastInBranch));
                }
            }
        }

        [XmlIgnore]
        public string OridinalNumber
        {
            get { return m_OridinalNumber; }
            set
            {
                if (m_OridinalNumber != value)
                {
                    m_OridinalNumber = value;
                    NotifyPropertyChanged(this, ClassExtensionProject.MembersOf<PackageForm>.GetName(a => a.OridinalNumber));
                }
            }
        }

        #region Metody

        public PackageForm()
        {
            // WersjaPliku starts at -1 instead of 0. Since the field starts at 0, the value
            // differs and a notification is raised.
            WersjaPliku = -1;
            // Collections and sub-objects are created through their setters rather than the
            // fields, so their change handlers are attached from the start and the collections are
            // never null after construction.
            RelatedForms = new ObservableCollection<RelatedForm>();
            PackageForms = new ObservableCollection<PackageForm>();
            FinancialStatementAdditionalInformation =
                new ElectronicFinancialStatements.AdditionalInformation.AdditionalInformation();
            ExternalAttachmentsInformation = new ExternalAttachmentsInformation();
            // Assigning string.Empty over the initial null also sets CalculationsNeedToBeLoaded to
            // true, as traced in the SubdirectoryWithFiles setter.
            SubdirectoryWithFiles = string.Empty;
        }

        /// <summary>
        /// Builds a new form from a related element: the parameterless constructor runs first, then
        /// a fresh Guid and the server ids and names are copied from the related element.
        /// </summary>
        public PackageForm(IGeneralFormsContainerRelatedElement relatedForm)
            : this()
        {
            Id = Guid.NewGuid();
            IdDrukSerwis = relatedForm.IdDrukSerwis;
            // The full name is written to the field directly, so no combined-name notification is
            // raised during construction, unlike the short name set through its property next.
            m_NazwaPelna = relatedForm.NazwaPelna;
            NazwaSkrocona = relatedForm.NazwaSkrocona;
            IdWersjaSerwis = relatedForm.IdWersjaSerwis;
        }

        public int CountAttachedForms(int serverFormId)
        {
            // Returns 0 when the child collection is null or empty; otherwise it counts direct
            // children whose server form id matches. Grandchildren are not counted.
            if (PackageForms != null && PackageForms.Any())
            {
                return PackageForms.Count(x => x.IdDrukSerwis == serverFormId);
            }

            return 0;
        }

        /// <summary>
        /// Metoda zwraca listę formularzy z załączoną parą rodzic-dziecko, pliku pakietu rekurencyjnie 
        /// we wszystkich dostepnych formularzach
        /// </summary>
        /// <returns>lista par formularzy zalacznik - formularz rodzica</returns>
        public IEnumerable<ParentChildPackageFormPair> GetAllChildrenWithParent()
        {
            // Lazy iterator (yield return): nothing runs until the caller enumerates, and the tree
            // is read as it is at that moment.
            PackageForm form;
            var queue = new Queue<PackageForm>();

            foreach (var child in PackageForms)
            {
                // Each direct child is yielded with this form as parent. The queue is then drained
                // before moving on to the next child, so output is child 1, its descendants in
                // breadth-first order, then child 2 and so on. Example: children A and B with A
                // having A1 gives (A,this), (A1,A), (B,this).
                queue.Enqueue(child);

                //wynik metody
                yield return (new ParentChildPackageFormPair(child, this));

                while (queue.Any())
                {
                    form = queue.Dequeue();
                    // Null entries in the queue are skipped without yielding, but a null direct
                    // child is still yielded once with this form as parent.
                    if (form != null)
                    {
                        foreach (var grandChild in form.PackageForms)
                        {
                            queue.Enqueue(grandChild);
                            yield return (new ParentChildPackageFormPair(grandChild, form));
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Keeps item subscriptions in step with the collection: added related forms get the
        /// property handler, removed ones lose it. The -= before += avoids a double subscription
        /// when the same item is added twice.
        /// </summary>
        private void RelatedFormsOnCollectionChanged(object sender, NotifyCollectionChangedEventArgs args)
        {
            if (args.NewItems != null)
            {
                foreach (RelatedForm formularzPowiazany in args.NewItems)
                {
                    formularzPowiazany.PropertyChanged -= RelatedFormPropertyChanged;
                    formularzPowiazany.PropertyChanged += RelatedFormPropertyChanged;
                }
            }
            // On a Reset such as Clear, both NewItems and OldItems are null, so neither loop runs
            // and only the RelatedForms notification below is raised.
            if (args.OldItems != null)
            {
                foreach (RelatedForm formularzPowiazany in args.OldItems)
                {
                    formularzPowiazany.PropertyChanged -= RelatedFormPropertyChanged;
                }
            }
            // Raised for every collection change, including moves and replacements, so bindings on
            // RelatedForms refresh.
            NotifyPropertyChanged(this, ClassExtensionProject.MembersOf<PackageForm>.GetName(p => p.RelatedForms));
        }

        private void FormyWDokumenkieOnCollectionChanged(object sender, NotifyCollectionChangedEventArgs args)
        {

            if (args.NewItems != null)
            {
                // Each added child form is hooked twice: its property changes bubble through
                // FormyWDokumenkiePropertyChanged and its own child-collection changes through
                // FormWDokumenkieCollectionChanged. This wiring makes events travel up the whole
                // tree.
                foreach (PackageForm form in args.NewItems)
                {
                    form.PropertyChanged -= FormyWDokumenkiePropertyChanged;
                    form.PropertyChanged += FormyWDokumenkiePropertyChanged;
                    form.PackageFormsCollectionHasChanged -= FormWDokumenkieCollectionChanged;
                    form.PackageFormsCollectionHasChanged += FormWDokumenkieCollectionChanged;
                }
            }
            if (args.OldItems != null)
            {
                foreach (PackageForm form in args.OldItems)
                {
                    form.PropertyChanged -= FormyWDokumenkiePropertyChanged;
                    form.PackageFormsCollectionHasChanged -= FormWDokumenkieCollectionChanged;
                }
            }

            // First the PackageForms property notification, then PackageFormsCollectionHasChanged
            // with the original collection as sender, so ancestors hear about this change through
            // their own subscriptions.
            NotifyPropertyChanged(this, ClassExtensionProject.MembersOf<PackageForm>.GetName(p => p.PackageForms));
            FormWDokumenkieCollectionChanged(sender, args);
        }

        private void FormWDokumenkieCollectionChanged(object sender, NotifyCollectionChangedEventArgs args)
        {
            // The delegate is copied to a local before the null check, so a listener removed
            // between the check and the call cannot leave a null to invoke.
            var handler = PackageFormsCollectionHasChanged;
            if (handler != null)
            {
                handler(sender, args);
            }
        }

        private void RelatedFormPropertyChanged(object sender, PropertyChangedEventArgs args)
        {
            // Forwards without changing the sender, so a listener on this form sees the related
            // form as the source of the change.
            NotifyPropertyChanged(sender, args.PropertyName);
        }

        private void FormyWDokumenkiePropertyChanged(object sender, PropertyChangedEventArgs args)
        {
            // Forwards a child's event unchanged. Since each level does the same, an event raised
            // deep in the tree reaches the root with the deepest originating object as sender.
            NotifyPropertyChanged(sender, args.PropertyName);
        }

        protected void NotifyPropertyChanged(object sender, string nazwaWlasciwosci)
        {
            // Returns early when no one is subscribed, so no event argument object is created.
            if (PropertyChanged == null)
                return;

            PropertyChanged(sender, new PropertyChangedEventArgs(nazwaWlasciwosci));
        }

        public bool LoadSavedData(Druk form)
        {
            return false;
        }


        public List<DrukProject.ExternalAttachments.AttachmentsPacker.FileToPack> GetExternalAttachmentsToPack(
            IGeneralFormsContainer package)
        {
            var filesToPack =
                new List<DrukProject.ExternalAttachments.AttachmentsPacker.FileToPack>();
           var attachmentsInformation = ExternalAttachmentsInformation;
            // The null-conditional compared with true treats a missing information object and one
            // without files the same way: an empty list is returned.
            if (attachmentsInformation?.HasFiles() == true)
            {
                foreach (var entry in attachmentsInformation?.GetExternalAttachmentsEntries(this))
                {
                    // Entries without an attached file are skipped, so the result can have fewer
                    // items than there are entries.
                    if (entry.File != null)
                    {
                        // The destination path depends on the given container as well as this form
                        // and the entry. Each item pairs the file's source name with that path.
                        var pathToFile = attachmentsInformation.GetFilePath(package, this, entry);
                        filesToPack.Add(new DrukProject.ExternalAttachments.AttachmentsPacker.FileToPack(entry.File.SourceFileName, pathToFile));
                    }
                }
            }
            return filesToPack;
        }

        /// <summary>
        /// Explicit interface implementation, so it can only be called through an
        /// IGeneralFormsContainerElement reference, not on a PackageForm variable.
        /// </summary>
        IGeneralFormsContainerRelatedElement IGeneralFormsContainerElement.GetRelatedForm(int databaseFormId)
        {
            var related = RelatedForms;
            // Returns null when RelatedForms is null or nothing matches. SingleOrDefault throws
            // InvalidOperationException when more than one related form has the same server form
            // id.
            return (related?.SingleOrDefault(x => x.IdDrukSerwis == databaseFormId));
        }

        public void RemoveRelatedForm(IGeneralFormsContainerRelatedElement relatedForm)
        {
            // Matches on both the server form id and the version id. ToList copies the matches
            // first, so removing them below does not change the collection while it is being
            // enumerated.
            IEnumerable<RelatedForm> forms =
                this.RelatedForms?.Where(x => x.IdDrukSerwis == relatedForm.IdDrukSerwis && x.IdWersjaSerwis == relatedForm.IdWersjaSerwis).ToList();

            if (forms != null && forms.Any())
            {
                foreach (var form in forms)
                {
                    // Each removal raises CollectionChanged, which unhooks that item and raises a
                    // RelatedForms notification, once per removed form.
                    RelatedForms?.Remove(form);
                }
            }
        }

        /// <summary>
        /// Metoda tworzy wpis AdditionalInformationEntry z podanymi danymi i plikiem
        /// (o ile nazwa pliku nie jest pusta, a zawartosc nie jest nullem ani pusta) i dodaje go do listy wpisow FinancialStatementAdditionalInformation
        /// </summary>
        /// <param name="package">kontener formularzy, na podstawie ktorego ustalana jest sciezka folderu rozpakowanego formularza</param>
        /// <param name="description">Opis informacji dodatkowej</param>
        /// <param name="fileName">Nazwa załączonego pliku</param>
        /// <param name="fileContent">Zawartość pliku do zapisania</param>
        /// <returns>status operacji</returns>
        public StatusOperacji.Status CreateAndAddFinancialStatementAdditionalInformationEntry(IGeneralFormsContainer package, string description, string fileName, byte[] fileContent)
        {
            // The folder path is worked out from the container's extracted folder for this form's
            // Id before the entry is created, even when no file will be written.
            var additionalInformationFolder =
                ElectronicFinancialStatements.AdditionalInformation.AdditionalInformationEntry.GetPathToTheFilesFolder(package.GetPathToExtractedFormFolder(Id));
            //Utworz wpis informacji dodatkowej
            var entry = new ElectronicFinancialStatements.AdditionalInformation.AdditionalInformationEntry()
            {
                Description = description
            };
            // A blank file name or missing or empty content is not an error: the entry is stored
            // with only its description and success is returned.
            if (string.IsNullOrWhiteSpace(fileName) || fileContent == null || fileContent.Length == 0)
            {
                FinancialStatementAdditionalInformation.Entries.Add(entry);
                return new StatusOperacji.Status(true);
            }
            var file = new PackageFile(fileName, additionalInformationFolder, false, true);
            // The file is written into the additional-information folder before the entry is
            // stored. The entry is added only when the write succeeds, so a stored entry always
            // has its file.
            var status = file.CreateFileFromByteArrayContent(fileContent, additionalInformationFolder);
            if (status.Success)
            {
                entry.File = file;
                FinancialStatementAdditionalInformation.Entries.Add(entry);
                return new StatusOperacji.Status(true);
            }

            // On failure the status from the file write is returned unchanged, and neither the
            // entry nor the file object is kept on this form.
            return status;
        }
        
        #endregion
    }
}
