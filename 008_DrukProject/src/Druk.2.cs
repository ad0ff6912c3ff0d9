namespace DrukProject {
    using System;
    using System.ComponentModel;
    using System.Linq.Expressions;
    using System.Runtime.CompilerServices;
    using ClassExtensionProject;
    using DrukProject.Import;
    using DrukProject.Import.Interfaces;
    using DrukProject.Interfejsy;
    public partial class Druk : MarshalByRefObject, INotifyPropertyChanged, IMinAppVersionsBackwardCompatible, IMinAppVersions, IImportDruk {
        private string DIu8fQP38;
        private string bNZJi0nif;
        private string fVheE2cpo;
        private string zs4vXETlx;
        private bool DiFNlUEUm;
        private string xV2z1HxL6;
        private string KM6VQ20PIb;
        private string EUAVVvPsGJ;
        private string UmBVCGue9V;
        private string dHyV6dQpfW;
        private string JmpVXs9Vnl;
        private string HZ4Vs4lfdb;
        private bool gfSyrfqm8;
        private bool Pklg8R2Qs;
        private bool KtkGmWKVO;
        /// <summary>
        /// Controls whether the summing tool is shown for this form; the setter skips notification
        /// when the value is unchanged, so bound views refresh only on a real change.
        /// </summary>
        public bool PokazSumatorWDruku {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return this.DiFNlUEUm;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set {
                if (this.DiFNlUEUm == value)
                    return;
                this.DiFNlUEUm = value;
                // The name is taken from a lambda rather than a literal, so renaming the property
                // keeps the notified name in step with it.
                this.OnPropertyChanged(this, MembersOf<Druk>.GetName<bool>((Expression<Func<Druk, bool>>)(x => x.PokazSumatorWDruku)));
            }
        }

        public bool SendingDisabledOnWrongVatStatus {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return this.gfSyrfqm8;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set {
                if (this.gfSyrfqm8 == value)
                    return;
                this.gfSyrfqm8 = value;
                // This notification uses a string literal, unlike its neighbours, so the literal
                // has to be edited by hand if the property is ever renamed, or bindings stop
                // updating.
                this.OnPropertyChanged(this, "SendingDisabledOnWrongVatStatus");
            }
        }

        /// <summary>
        /// Marks the form as limited to the paid edition; same change check and notification
        /// pattern as the other flags.
        /// </summary>
        public bool DrukTylkoWWersjiKomercyjnej {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return this.Pklg8R2Qs;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set {
                if (this.Pklg8R2Qs == value)
                    return;
                this.Pklg8R2Qs = value;
                this.OnPropertyChanged(this, MembersOf<Druk>.GetName<bool>((Expression<Func<Druk, bool>>)(x => x.DrukTylkoWWersjiKomercyjnej)));
            }
        }

        /// <summary>
        /// When set, today's date is added to the output filename.
        /// </summary>
        public bool AddCurrentDateToFilename {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return this.KtkGmWKVO;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set {
                if (this.KtkGmWKVO == value)
                    return;
                this.KtkGmWKVO = value;
                this.OnPropertyChanged(this, MembersOf<Druk>.GetName<bool>((Expression<Func<Druk, bool>>)(x => x.AddCurrentDateToFilename)));
            }
        }

        /// <summary>
        /// Unlike the boolean and string properties, this setter has no equality check, so every
        /// assignment raises PropertyChanged, even when the same object is assigned again.
        /// </summary>
        public DrukWalidacja DrukWalidacja {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return this._Walidacja;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set {
                this._Walidacja = value;
                this.OnPropertyChanged(this, MembersOf<Druk>.GetName<DrukWalidacja>((Expression<Func<Druk, DrukWalidacja>>)(x => x.DrukWalidacja)));
            }
        }

        /// <summary>
        /// Same as DrukWalidacja: every assignment notifies, with no comparison against the current
        /// value.
        /// </summary>
        public DrukStatusVat DrukStatusVat {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return this._StatusVat;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set {
                this._StatusVat = value;
                this.OnPropertyChanged(this, MembersOf<Druk>.GetName<DrukStatusVat>((Expression<Func<Druk, DrukStatusVat>>)(x => x.DrukStatusVat)));
            }
        }

        /// <summary>
        /// string.Compare returns 0 for two nulls and nonzero for null against any string, so
        /// switching between null and an empty string still counts as a change and notifies.
        /// </summary>
        public string FillEdeklaracjeReferenceNumberFormula {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return this.DIu8fQP38;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set {
                // The comparison is culture-sensitive, not ordinal, so two strings that differ
                // only in ways the current culture treats as equal are taken as unchanged and no
                // notification is raised.
                if (string.Compare(this.DIu8fQP38, value) == 0)
                    return;
                this.DIu8fQP38 = value;
                this.OnPropertyChanged(this, MembersOf<Druk>.GetName<string>((Expression<Func<Druk, string>>)(x => x.FillEdeklaracjeReferenceNumberFormula)));
            }
        }

        public string FillEdeklaracjeCreationDateFormula {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return this.bNZJi0nif;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set {
                if (string.Compare(this.bNZJi0nif, value) == 0)
                    return;
                this.bNZJi0nif = value;
                this.OnPropertyChanged(this, MembersOf<Druk>.GetName<string>((Expression<Func<Druk, string>>)(x => x.FillEdeklaracjeCreationDateFormula)));
            }
        }

        /// <summary>
        /// Formula used to build the document summary; change check and notification follow the
        /// same pattern as the e-filing formulas.
        /// </summary>
        public string GetDocumentSummaryFormula {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return this.fVheE2cpo;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set {
                if (string.Compare(this.fVheE2cpo, value) == 0)
                    return;
                this.fVheE2cpo = value;
                this.OnPropertyChanged(this, MembersOf<Druk>.GetName<string>((Expression<Func<Druk, string>>)(x => x.GetDocumentSummaryFormula)));
            }
        }

        /// <summary>
        /// The audit-file formulas come in summary and per-document pairs, one pair for each file
        /// kind; each property keeps its own backing field and notifies only for itself.
        /// </summary>
        public string FillJPKFASummaryFormula {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return this.zs4vXETlx;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set {
                if (string.Compare(this.zs4vXETlx, value) == 0)
                    return;
                this.zs4vXETlx = value;
                this.OnPropertyChanged(this, MembersOf<Druk>.GetName<string>((Expression<Func<Druk, string>>)(x => x.FillJPKFASummaryFormula)));
            }
        }

        public string FillJPK_PKPiRSummaryFormula {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return this.xV2z1HxL6;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set {
                if (string.Compare(this.xV2z1HxL6, value) == 0)
                    return;
                this.xV2z1HxL6 = value;
                this.OnPropertyChanged(this, MembersOf<Druk>.GetName<string>((Expression<Func<Druk, string>>)(x => x.FillJPK_PKPiRSummaryFormula)));
            }
        }

        public string FillJPK_EWPSummaryFormula {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return this.KM6VQ20PIb;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set {
                if (string.Compare(this.KM6VQ20PIb, value) == 0)
                    return;
                this.KM6VQ20PIb = value;
                this.OnPropertyChanged(this, MembersOf<Druk>.GetName<string>((Expression<Func<Druk, string>>)(x => x.FillJPK_EWPSummaryFormula)));
            }
        }

        /// <summary>
        /// Per-document counterpart of FillJPK_PKPiRSummaryFormula; the two are stored and notified
        /// independently, so setting one leaves the other untouched.
        /// </summary>
        public string FillJPK_PKPiRDocumentFormula {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return this.EUAVVvPsGJ;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set {
                if (string.Compare(this.EUAVVvPsGJ, value) == 0)
                    return;
                this.EUAVVvPsGJ = value;
                this.OnPropertyChanged(this, MembersOf<Druk>.GetName<string>((Expression<Func<Druk, string>>)(x => x.FillJPK_PKPiRDocumentFormula)));
            }
        }

        public string FillJPK_EWPDocumentFormula {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return this.UmBVCGue9V;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set {
                if (string.Compare(this.UmBVCGue9V, value) == 0)
                    return;
                this.UmBVCGue9V = value;
                this.OnPropertyChanged(this, MembersOf<Druk>.GetName<string>((Expression<Func<Druk, string>>)(x => x.FillJPK_EWPDocumentFormula)));
            }
        }

        public string FillJPKFADocumentFormula {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return this.dHyV6dQpfW;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set {
                if (string.Compare(this.dHyV6dQpfW, value) == 0)
                    return;
                this.dHyV6dQpfW = value;
                this.OnPropertyChanged(this, MembersOf<Druk>.GetName<string>((Expression<Func<Druk, string>>)(x => x.FillJPKFADocumentFormula)));
            }
        }

        /// <summary>
        /// Formula for reading income document data; same change check and notification as the
        /// other formula properties.
        /// </summary>
        public string GetIncomeDocumentDataFormula {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return this.JmpVXs9Vnl;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set {
                if (string.Compare(this.JmpVXs9Vnl, value) == 0)
                    return;
                this.JmpVXs9Vnl = value;
                this.OnPropertyChanged(this, MembersOf<Druk>.GetName<string>((Expression<Func<Druk, string>>)(x => x.GetIncomeDocumentDataFormula)));
            }
        }

        public string GetPKPiRDocumentDataFormula {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return this.HZ4Vs4lfdb;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set {
                if (string.Compare(this.HZ4Vs4lfdb, value) == 0)
                    return;
                this.HZ4Vs4lfdb = value;
                this.OnPropertyChanged(this, MembersOf<Druk>.GetName<string>((Expression<Func<Druk, string>>)(x => x.GetPKPiRDocumentDataFormula)));
            }
        }
    }
}
