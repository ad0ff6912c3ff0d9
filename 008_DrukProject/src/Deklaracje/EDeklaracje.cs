/*
 * Keeps a collection of declaration formulas (DeklaracjeInfo) together with signing, declaration,
 * JPK, UPO and attachment settings, and raises PropertyChanged when a setting changes or when the
 * collection or any item in it changes. The Formulas setter moves the collection-change
 * subscription to the new collection. Formulas_CollectionChanged then attaches or detaches item
 * handlers, so an edit inside an item is re-raised on this object. The lookup methods find the
 * main formula and the attachment formula for a given parent form, using ordered fallbacks.
 */
using System;
using System.Linq;
using System.ComponentModel;
using System.Collections.ObjectModel;
using ClassExtensionProject;
using DrukProject.Enums;
using DrukProject.Deklaracje.Enums;
using BazaKontrahentowProject.Enums;
using WzoryDrukowUstawienia;
using System.Xml.Serialization;


namespace DrukProject.Deklaracje
{
    public class EDeklaracje : INotifyPropertyChanged
    {        
        private ObservableCollection<DeklaracjeInfo> mFormulas;
        public ObservableCollection<DeklaracjeInfo> Formulas
        {
            get
            {
                return mFormulas;
            }
            set
            {
                // Detach from the previous collection so its later changes no longer raise events
                // here.
                if (this.mFormulas != null)
                {
                    this.mFormulas.CollectionChanged -= new System.Collections.Specialized.NotifyCollectionChangedEventHandler(this.Formulas_CollectionChanged);
                }

                this.mFormulas = value;

                this.NotifyPropertyChanged("Formulas");

                if (this.mFormulas != null)
                {
                    // Removing before adding leaves a single subscription even when the same
                    // collection is assigned again.
                    this.mFormulas.CollectionChanged -= new System.Collections.Specialized.NotifyCollectionChangedEventHandler(this.Formulas_CollectionChanged);
                    this.mFormulas.CollectionChanged += new System.Collections.Specialized.NotifyCollectionChangedEventHandler(this.Formulas_CollectionChanged);
                }
            }
        }

        public DeklaracjeInfo DeklaracjaGlowna { get; set; }

        public DeklaracjeInfo DeklaracjaZalacznik { get; set; }

        private SignType mAutoryzacja;
        public SignType MetodaAutoryzacji
        {
            get
            {
                return mAutoryzacja;
            }
            set
            {
                // Notifies only on a real change, whereas the DeclarationType, JpkType and UpoType
                // setters notify on every assignment, even with an equal value.
                if (mAutoryzacja != value)
                {
                    this.mAutoryzacja = value;

                    this.NotifyPropertyChanged(MembersOf<EDeklaracje>.GetName(x => x.MetodaAutoryzacji));
                }
            }
        }

        private DeclarationType declarationType;
        public DeclarationType DeclarationType
        {
            get
            {
                return declarationType;
            }
            set
            {                
                this.declarationType = value;

                this.NotifyPropertyChanged(MembersOf<EDeklaracje>.GetName(x => x.DeclarationType));
            }
        }

        private JpkType jpkType;
        public JpkType JpkType
        {
            get
            {
                return jpkType;
            }
            set
            {
                this.jpkType = value;

                this.NotifyPropertyChanged(MembersOf<EDeklaracje>.GetName(x => x.JpkType));
            }
        }

        private UpoType upoType;

        public UpoType UpoType
        {
            get { return upoType; }
            set
            {
                upoType = value;

                NotifyPropertyChanged(MembersOf<EDeklaracje>.GetName(x => x.UpoType));
            }
        }

        private AttachmentGenerationKind mAttachmentGenerationKind;
        /// <summary>
        /// The enum itself is not written to XML; AttachmentGenerationKindInt carries it as a
        /// number under the element name "AttachmentGenerationKind".
        /// </summary>
        [XmlIgnore]
        public AttachmentGenerationKind AttachmentGenerationKind
        {
            get
            {
                return mAttachmentGenerationKind;
            }
            set
            {
                if (this.mAttachmentGenerationKind != value)
                {
                    this.mAttachmentGenerationKind = value;

                    this.NotifyPropertyChanged("AttachmentGenerationKind");
                }
            }
        }

        private int mAttachmentArchiveMaxFileSizeInMB;
        public int AttachmentArchiveMaxFileSizeInMB
        {
            get
            {
                return mAttachmentArchiveMaxFileSizeInMB;
            }
            set
            {
                if (this.mAttachmentArchiveMaxFileSizeInMB != value)
                {
                    this.mAttachmentArchiveMaxFileSizeInMB = value;

                    NotifyPropertyChanged("AttachmentArchiveMaxFileSizeInMB");
                }
            }
        }
        
        /// <summary>
        /// Hidden from editors and property grids because it exists only for XML serialization; the
        /// setter casts the number straight to the enum and goes through AttachmentGenerationKind,
        /// so a notification is raised only when the value differs.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [XmlElement("AttachmentGenerationKind")]
        public int AttachmentGenerationKindInt
        {
            get
            {
                return (int)this.AttachmentGenerationKind;
            }
            set
            {
                this.AttachmentGenerationKind = (AttachmentGenerationKind)value;
            }
        }
                                       
        public event PropertyChangedEventHandler PropertyChanged;

        private void NotifyPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// Assigning through the property, not the field, subscribes to the new collection's change
        /// events.
        /// </summary>
        public EDeklaracje()
        {            
            this.Formulas = new ObservableCollection<DeklaracjeInfo>();

            this.DeclarationType = DeclarationType.E_DEKLARACJA;
        }

        /// <summary>
        /// Each added item has any existing handler removed before one is added, so the item is not
        /// subscribed twice, and each removed item is unsubscribed; the whole collection is then
        /// reported as changed.
        /// </summary>
        private void Formulas_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            if (e.NewItems != null)
            {
                foreach (DeklaracjeInfo formula in e.NewItems)
                {
                    formula.PropertyChanged -= new PropertyChangedEventHandler(this.FormulaPropertyChanged);
                    formula.PropertyChanged += new PropertyChangedEventHandler(this.FormulaPropertyChanged);
                }
            }

            if(e.OldItems != null)
            {
                foreach (DeklaracjeInfo formula in e.OldItems)
                {
                    formula.PropertyChanged -= new PropertyChangedEventHandler(this.FormulaPropertyChanged);
                }
            }

            this.NotifyPropertyChanged("Formulas");
        }

        /// <summary>
        /// Re-raises the item's property name on this object and then "Formulas", so listeners
        /// bound to either name refresh.
        /// </summary>
        private void FormulaPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            this.NotifyPropertyChanged(e.PropertyName);

            this.NotifyPropertyChanged("Formulas");
        }

        /// <summary>
        /// Zwraca najbardziej aktualną formę deklaracji głównej
        /// </summary>
        /// <returns></returns>
        public DeklaracjeInfo GetMainFormFormula()
        {
            // Returns null when Formulas is null or has no GLOWNY item; SingleOrDefault throws
            // InvalidOperationException if more than one item is GLOWNY.
            return this.Formulas?.SingleOrDefault(x => x.RodzajDeklaracji == RodzajDeklaracji.GLOWNY);
        }

        /// <summary>
        /// Sprawdza czy istnieje choć jeden wzór dla formy głównej
        /// </summary>
        /// <returns></returns>
        public bool ExistsFormulaForTheMainForm()
        {
            // Inherits that exception when several main formulas exist.
            var mainForm = this.GetMainFormFormula();

            return mainForm != null;
        }

        /// <summary>
        /// Sprawdza czy istnieje choć jeden wzór dla załącznika
        /// </summary>
        /// <returns></returns>
        public bool ExistsFormulaForTheAttachmentForm(Guid parentFormId, int parentFormOnlineVersionId)
        {
            // A null or empty collection gives false without searching.
            if(this.Formulas != null && this.Formulas.Any())
            {
                return this.GetAttachmentFormFormula(parentFormId, parentFormOnlineVersionId) != null;
            }

            return false;
        }

        /// <summary>
        /// Tries three matches in order: same parent guid and version, then same guid with version
        /// 0, then no guid with version 0. Example, guid G and version 5: with A(G,5), B(G,0) and
        /// C(null,0) it returns A; without A it returns B; with only C it returns C; with only
        /// D(G,3) it returns null.
        /// </summary>
        public DeklaracjeInfo GetAttachmentFormFormula(Guid? parentFormId, int parentFormOnlineVersionId)
        {
            // Where is lazy, so each SingleOrDefault below enumerates the filtered collection
            // again.
            var attachments = this.Formulas?.Where(x => x.RodzajDeklaracji == RodzajDeklaracji.ZALACZNIK);
            if(attachments != null && attachments.Any())
            {
                // Each SingleOrDefault in this method throws if more than one attachment matches
                // its condition.
                var attachmentLinkedWithTheMainForm = attachments.SingleOrDefault(x =>
                {
                    if (x.ParentFormGuid != parentFormId)
                        return false;

                    return x.ParentFormOnlineVersionId == parentFormOnlineVersionId;
                });

                if (attachmentLinkedWithTheMainForm == null)
                    attachmentLinkedWithTheMainForm = attachments.SingleOrDefault(x => {
                        if (x.ParentFormGuid != parentFormId)
                            return false;

                        return x.ParentFormOnlineVersionId == 0;
                    });

                // The last fallback ignores parentFormId and accepts only an attachment with no
                // parent guid and version 0.
                if (attachmentLinkedWithTheMainForm == null)
                    attachmentLinkedWithTheMainForm = attachments.SingleOrDefault(x => x.ParentFormOnlineVersionId == 0 && x.ParentFormGuid == null);

                return attachmentLinkedWithTheMainForm;
            }

            // Reached when Formulas is null or holds no ZALACZNIK item.
            return null;
        }
    }
}
