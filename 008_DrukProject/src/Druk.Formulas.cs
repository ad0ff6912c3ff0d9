/*
 * Stores a set of settings on the Druk partial class: four boolean flags, a validation object, a
 * VAT-status object, and eleven formula strings, each exposed through a property. The formulas are
 * only kept and handed back here; nothing in these accessors reads, parses or runs them. Every
 * setter writes its backing field and then calls OnPropertyChanged with this instance as sender
 * and the property's name, so bound views or listeners see the change. Most setters skip both the
 * write and the notification when the new value equals the old one. DrukWalidacja and
 * DrukStatusVat are the exception.
 */
namespace DrukProject {
    using System;
    using System.ComponentModel;
    using System.Runtime.CompilerServices;
    using ClassExtensionProject;
    using DrukProject.Import;
    using DrukProject.Import.Interfaces;
    using DrukProject.Interfejsy;
    public partial class Druk : MarshalByRefObject, INotifyPropertyChanged, IMinAppVersionsBackwardCompatible, IMinAppVersions, IImportDruk {
        /// <summary>
        /// Raw formula text for each formula property. It is null until first assigned, and the
        /// setters never trim or check it.
        /// </summary>
        private string _FillEdeklaracjeReferenceNumberFormula;
        private string _FillEdeklaracjeCreationDateFormula;
        private string _GetDocumentSummaryFormula;
        private string _FillJPKFASummaryFormula;
        /// <summary>
        /// Boolean flag fields start as false, so every flag property reads false until a caller
        /// sets it.
        /// </summary>
        private bool _PokazSumatorWDruku;
        private string _FillJPK_PKPiRSummaryFormula;
        private string _FillJPK_EWPSummaryFormula;
        private string _FillJPK_PKPiRDocumentFormula;
        private string _FillJPK_EWPDocumentFormula;
        private string _FillJPKFADocumentFormula;
        private string _GetIncomeDocumentDataFormula;
        private string _GetPKPiRDocumentDataFormula;
        private bool _SendingDisabledOnWrongVatStatus;
        /// <summary>
        /// Backing field for DrukTylkoWWersjiKomercyjnej. Its name doesn't follow the underscore
        /// pattern of the other fields, so search for it by this exact name.
        /// </summary>
        private bool Pklg8R2Qs;
        private bool _AddCurrentDateToFilename;
        public bool PokazSumatorWDruku {
            // NoInlining keeps the JIT from inlining the accessor, so each get and set stays a
            // separate call and a separate stack frame. Every accessor in this file has this
            // attribute.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return this._PokazSumatorWDruku;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set {
                // The equality guard stops redundant notifications. Setting true on a flag that is
                // already true returns at once, so assigning true twice in a row raises only one
                // change event.
                if (this._PokazSumatorWDruku == value)
                    return;
                this._PokazSumatorWDruku = value;
                // The name comes from the x => x.PokazSumatorWDruku expression rather than a typed
                // literal, so a rename of the property changes the expression along with it.
                this.OnPropertyChanged(this, MembersOf<Druk>.GetName(x => x.PokazSumatorWDruku));
            }
        }

        public bool SendingDisabledOnWrongVatStatus {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return this._SendingDisabledOnWrongVatStatus;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set {
                if (this._SendingDisabledOnWrongVatStatus == value)
                    return;
                this._SendingDisabledOnWrongVatStatus = value;
                // This setter alone passes its name as a literal string. If the property is
                // renamed, this text must be changed by hand, or listeners will receive a name
                // that matches no property.
                this.OnPropertyChanged(this, "SendingDisabledOnWrongVatStatus");
            }
        }

        public bool DrukTylkoWWersjiKomercyjnej {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return this.Pklg8R2Qs;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set {
                // Same guard as the other flags. A repeated value neither writes the field nor
                // notifies.
                if (this.Pklg8R2Qs == value)
                    return;
                this.Pklg8R2Qs = value;
                this.OnPropertyChanged(this, MembersOf<Druk>.GetName(x => x.DrukTylkoWWersjiKomercyjnej));
            }
        }

        public bool AddCurrentDateToFilename {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return this._AddCurrentDateToFilename;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set {
                if (this._AddCurrentDateToFilename == value)
                    return;
                this._AddCurrentDateToFilename = value;
                this.OnPropertyChanged(this, MembersOf<Druk>.GetName(x => x.AddCurrentDateToFilename));
            }
        }

        public DrukWalidacja DrukWalidacja {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return this._Walidacja;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set {
                // There is no equality check here. Assigning the same DrukWalidacja instance
                // again, or null over null, still raises a notification each time.
                this._Walidacja = value;
                this.OnPropertyChanged(this, MembersOf<Druk>.GetName(x => x.DrukWalidacja));
            }
        }

        public DrukStatusVat DrukStatusVat {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return this._StatusVat;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set {
                // Like DrukWalidacja, this setter always notifies, even when the new value is the
                // object already stored.
                this._StatusVat = value;
                this.OnPropertyChanged(this, MembersOf<Druk>.GetName(x => x.DrukStatusVat));
            }
        }

        public string FillEdeklaracjeReferenceNumberFormula {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return this._FillEdeklaracjeReferenceNumberFormula;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set {
                // string.Compare returns 0 for two nulls, so null to null is a no-op. Null and ""
                // compare unequal, so setting "" over null stores it and raises an event. The
                // comparison uses the current culture, not ordinal, so two strings that the
                // culture treats as equal count as no change, and the stored text is kept.
                if (string.Compare(this._FillEdeklaracjeReferenceNumberFormula, value) == 0)
                    return;
                this._FillEdeklaracjeReferenceNumberFormula = value;
                this.OnPropertyChanged(this, MembersOf<Druk>.GetName(x => x.FillEdeklaracjeReferenceNumberFormula));
            }
        }

        public string FillEdeklaracjeCreationDateFormula {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return this._FillEdeklaracjeCreationDateFormula;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set {
                // Same culture-sensitive guard. A formula is replaced only when the new text
                // compares unequal to the current one.
                if (string.Compare(this._FillEdeklaracjeCreationDateFormula, value) == 0)
                    return;
                this._FillEdeklaracjeCreationDateFormula = value;
                this.OnPropertyChanged(this, MembersOf<Druk>.GetName(x => x.FillEdeklaracjeCreationDateFormula));
            }
        }

        public string GetDocumentSummaryFormula {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return this._GetDocumentSummaryFormula;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set {
                // The field is written before OnPropertyChanged runs, so a handler that reads
                // GetDocumentSummaryFormula during the event already sees the new text.
                if (string.Compare(this._GetDocumentSummaryFormula, value) == 0)
                    return;
                this._GetDocumentSummaryFormula = value;
                this.OnPropertyChanged(this, MembersOf<Druk>.GetName(x => x.GetDocumentSummaryFormula));
            }
        }

        public string FillJPKFASummaryFormula {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return this._FillJPKFASummaryFormula;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set {
                // Every string property in this file repeats the same compare, assign and notify
                // order. A change to the pattern has to be made in each of them.
                if (string.Compare(this._FillJPKFASummaryFormula, value) == 0)
                    return;
                this._FillJPKFASummaryFormula = value;
                this.OnPropertyChanged(this, MembersOf<Druk>.GetName(x => x.FillJPKFASummaryFormula));
            }
        }

        public string FillJPK_PKPiRSummaryFormula {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return this._FillJPK_PKPiRSummaryFormula;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set {
                if (string.Compare(this._FillJPK_PKPiRSummaryFormula, value) == 0)
                    return;
                this._FillJPK_PKPiRSummaryFormula = value;
                this.OnPropertyChanged(this, MembersOf<Druk>.GetName(x => x.FillJPK_PKPiRSummaryFormula));
            }
        }

        public string FillJPK_EWPSummaryFormula {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return this._FillJPK_EWPSummaryFormula;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set {
                // Assigning null over a non-null formula compares unequal, so it clears the stored
                // text and notifies.
                if (string.Compare(this._FillJPK_EWPSummaryFormula, value) == 0)
                    return;
                this._FillJPK_EWPSummaryFormula = value;
                this.OnPropertyChanged(this, MembersOf<Druk>.GetName(x => x.FillJPK_EWPSummaryFormula));
            }
        }

        public string FillJPK_PKPiRDocumentFormula {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return this._FillJPK_PKPiRDocumentFormula;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set {
                if (string.Compare(this._FillJPK_PKPiRDocumentFormula, value) == 0)
                    return;
                this._FillJPK_PKPiRDocumentFormula = value;
                this.OnPropertyChanged(this, MembersOf<Druk>.GetName(x => x.FillJPK_PKPiRDocumentFormula));
            }
        }

        public string FillJPK_EWPDocumentFormula {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return this._FillJPK_EWPDocumentFormula;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set {
                // The name passed to OnPropertyChanged must match the property's own name, because
                // listeners use it to find which property changed. The expression form guarantees
                // that match.
                if (string.Compare(this._FillJPK_EWPDocumentFormula, value) == 0)
                    return;
                this._FillJPK_EWPDocumentFormula = value;
                this.OnPropertyChanged(this, MembersOf<Druk>.GetName(x => x.FillJPK_EWPDocumentFormula));
            }
        }

        public string FillJPKFADocumentFormula {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return this._FillJPKFADocumentFormula;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set {
                if (string.Compare(this._FillJPKFADocumentFormula, value) == 0)
                    return;
                this._FillJPKFADocumentFormula = value;
                this.OnPropertyChanged(this, MembersOf<Druk>.GetName(x => x.FillJPKFADocumentFormula));
            }
        }

        public string GetIncomeDocumentDataFormula {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return this._GetIncomeDocumentDataFormula;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set {
                // Same guard. Assigning an identical formula string does nothing, so re-saving
                // unchanged settings raises no events.
                if (string.Compare(this._GetIncomeDocumentDataFormula, value) == 0)
                    return;
                this._GetIncomeDocumentDataFormula = value;
                this.OnPropertyChanged(this, MembersOf<Druk>.GetName(x => x.GetIncomeDocumentDataFormula));
            }
        }

        public string GetPKPiRDocumentDataFormula {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return this._GetPKPiRDocumentDataFormula;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set {
                if (string.Compare(this._GetPKPiRDocumentDataFormula, value) == 0)
                    return;
                this._GetPKPiRDocumentDataFormula = value;
                // The last formula property follows the same pattern: the field is set only after
                // the guard passes, and the notification follows the write.
                this.OnPropertyChanged(this, MembersOf<Druk>.GetName(x => x.GetPKPiRDocumentDataFormula));
            }
        }
    }
}
