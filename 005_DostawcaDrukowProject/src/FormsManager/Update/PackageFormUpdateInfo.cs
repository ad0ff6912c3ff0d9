/*
 * Records how a locally stored package form differs from the record a web service returned for it,
 * as a set of boolean flags, and turns those flags into display texts. GenerateUpdateInfo keeps
 * both objects and runs a fixed sequence of checks, several of which end early, and raises the
 * matching flags. Each flag setter raises PropertyChanged for itself and for CollectionOfChanges.
 * As a result, a bound view re-reads the text list whenever any flag flips. CollectionOfChanges
 * holds no state of its own and rebuilds the list from the flags on every read.
 */
using ClassExtensionProject;
using DostawcaDrukowProject.FormsManager.Texts;
using DrukProject.Entities.Package;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using WzoryDrukowWebService.DrukiWebService;

namespace DostawcaDrukowProject.FormsManager.Update
{
    /// <summary>
    /// Implements INotifyPropertyChanged so that UI bindings on the flags and on the derived text
    /// list refresh when GenerateUpdateInfo changes them.
    /// </summary>
    public class PackageFormUpdateInfo: INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Set by GenerateUpdateInfo to the local form being compared; it is dereferenced there
        /// whenever the service record has a true Status, so it must not be null in that case.
        /// </summary>
        public PackageForm PackageForm { get; set; }
        /// <summary>
        /// Server-side record for the same form, also set by GenerateUpdateInfo; a null value or a
        /// false Status makes the comparison stop with no flag changed.
        /// </summary>
        public DrukPaczkaInfo DrukPaczkaInfo { get; set; }
        /// <summary>
        /// Every flag property below follows one pattern: a setter that does nothing when the value
        /// is unchanged, so repeated assignments raise no events, and otherwise stores the value
        /// and notifies both its own name and CollectionOfChanges.
        /// </summary>
        public bool NewFormOrTimeVersion
        {
            get => newFormOrTimeVersion;
            set
            {
                if(newFormOrTimeVersion != value)
                {
                    newFormOrTimeVersion = value;
                    // MembersOf<...>.GetName takes the name from a lambda, so renaming the
                    // property keeps the notification string in step.
                    OnPropertyChanged(this, MembersOf<PackageFormUpdateInfo>.GetName(x => x.NewFormOrTimeVersion));
                    // CollectionOfChanges is computed from the flags, so it has no setter of its
                    // own and must be announced here for bindings to re-read it.
                    OnPropertyChanged(this, MembersOf<PackageFormUpdateInfo>.GetName(x => x.CollectionOfChanges));
                }
            }
        }
        bool newFormOrTimeVersion;

        public bool FormBecameUpToDate
        {
            get => formBecameUpToDate;
            set
            {
                if(formBecameUpToDate != value)
                {
                    formBecameUpToDate = value;
                    OnPropertyChanged(this, MembersOf<PackageFormUpdateInfo>.GetName(x => x.FormBecameUpToDate));
                    OnPropertyChanged(this, MembersOf<PackageFormUpdateInfo>.GetName(x => x.CollectionOfChanges));
                }
            }
        }
        bool formBecameUpToDate;

        public bool FormBecameOutOfDate
        {
            get => formBecameOutOfDate;
            set
            {
                if(formBecameOutOfDate != value)
                {
                    formBecameOutOfDate = value;
                    OnPropertyChanged(this, MembersOf<PackageFormUpdateInfo>.GetName(x => x.FormBecameOutOfDate));
                    OnPropertyChanged(this, MembersOf<PackageFormUpdateInfo>.GetName(x => x.CollectionOfChanges));
                }
            }
        }
        bool formBecameOutOfDate;

        public bool FormDoesntExist
        {
            get => formDoesntExist;
            set
            {
                if(formDoesntExist != value)
                {
                    formDoesntExist = value;
                    OnPropertyChanged(this, MembersOf<PackageFormUpdateInfo>.GetName(x => x.FormDoesntExist));
                    OnPropertyChanged(this, MembersOf<PackageFormUpdateInfo>.GetName(x => x.CollectionOfChanges));
                }
            }
        }
        bool formDoesntExist;

        public bool NonExistentFormHasAppeard
        {
            get => nonExistentFormHasAppeard;
            set
            {
                if(nonExistentFormHasAppeard != value)
                {
                    nonExistentFormHasAppeard = value;
                    OnPropertyChanged(this, MembersOf<PackageFormUpdateInfo>.GetName(x => x.NonExistentFormHasAppeard));
                    OnPropertyChanged(this, MembersOf<PackageFormUpdateInfo>.GetName(x => x.CollectionOfChanges));
                }
            }
        }
        bool nonExistentFormHasAppeard;

        public bool NoLongerAttachment
        {
            get => noLongerAttachment;
            set
            {
                if(noLongerAttachment != value)
                {
                    noLongerAttachment = value;
                    OnPropertyChanged(this, MembersOf<PackageFormUpdateInfo>.GetName(x => x.NoLongerAttachment));
                    OnPropertyChanged(this, MembersOf<PackageFormUpdateInfo>.GetName(x => x.CollectionOfChanges));
                }
            }
        }
        bool noLongerAttachment;

        public bool NoLongerAttachmentHasBeenFixed
        {
            get => noLongerAttachmentHasBeenFixed;
            set
            {
                if(noLongerAttachmentHasBeenFixed != value)
                {
                    noLongerAttachmentHasBeenFixed = value;
                    OnPropertyChanged(this, MembersOf<PackageFormUpdateInfo>.GetName(x => x.NoLongerAttachmentHasBeenFixed));
                    OnPropertyChanged(this, MembersOf<PackageFormUpdateInfo>.GetName(x => x.CollectionOfChanges));
                }
            }
        }
        bool noLongerAttachmentHasBeenFixed;
        public bool NameHasChanged
        {
            get => nameHasChanged;
            set
            {
                if(nameHasChanged != value)
                {
                    nameHasChanged = value;
                    OnPropertyChanged(this, MembersOf<PackageFormUpdateInfo>.GetName(x => x.NameHasChanged));
                    OnPropertyChanged(this, MembersOf<PackageFormUpdateInfo>.GetName(x => x.CollectionOfChanges));
                }
            }
        }
        bool nameHasChanged;
        public bool RelatedFormsHaveChanged
        {
            get => relatedFormsHaveChanged;
            set
            {
                if(relatedFormsHaveChanged != value)
                {
                    relatedFormsHaveChanged = value;
                    OnPropertyChanged(this, MembersOf<PackageFormUpdateInfo>.GetName(x => x.RelatedFormsHaveChanged));
                    OnPropertyChanged(this, MembersOf<PackageFormUpdateInfo>.GetName(x => x.CollectionOfChanges));
                }
            }
        }
        bool relatedFormsHaveChanged;
        public bool FormFileHasChanged
        {
            get => formFileHasChanged;
            set
            {
                if(formFileHasChanged != value)
                {
                    formFileHasChanged = value;
                    OnPropertyChanged(this, MembersOf<PackageFormUpdateInfo>.GetName(x => x.FormFileHasChanged));
                    OnPropertyChanged(this, MembersOf<PackageFormUpdateInfo>.GetName(x => x.CollectionOfChanges));
                }
            }
        }
        bool formFileHasChanged;     
        public bool FillInExamplesHaveAppeard
        {
            get => fillInExamplesHaveAppeard;
            set
            {
                if (fillInExamplesHaveAppeard != value)
                {
                    fillInExamplesHaveAppeard = value;
                    OnPropertyChanged(this, MembersOf<PackageFormUpdateInfo>.GetName(x => x.FillInExamplesHaveAppeard));
                    OnPropertyChanged(this, MembersOf<PackageFormUpdateInfo>.GetName(x => x.CollectionOfChanges));
                }
            }
        }
        bool fillInExamplesHaveAppeard;

        public bool FillInExamplesHaveDisappeard
        {
            get => fillInExamplesHaveDisappeard;
            set
            {
                if (fillInExamplesHaveDisappeard != value)
                {
                    fillInExamplesHaveDisappeard = value;
                    OnPropertyChanged(this, MembersOf<PackageFormUpdateInfo>.GetName(x => x.FillInExamplesHaveDisappeard));
                    OnPropertyChanged(this, MembersOf<PackageFormUpdateInfo>.GetName(x => x.CollectionOfChanges));
                }
            }
        }

        bool fillInExamplesHaveDisappeard;

        public bool InformationsAboutFormHaveAppeard
        {
            get => informationsAboutFormHaveAppeard;
            set
            {
                if(informationsAboutFormHaveAppeard != value)
                {
                    informationsAboutFormHaveAppeard = value;
                    OnPropertyChanged(this, MembersOf<PackageFormUpdateInfo>.GetName(x => x.InformationsAboutFormHaveAppeard));
                    OnPropertyChanged(this, MembersOf<PackageFormUpdateInfo>.GetName(x => x.CollectionOfChanges));
                }
            }
        }
        bool informationsAboutFormHaveAppeard;

        public bool InformationsAboutFormHaveDisappeard
        {
            get => informationsAboutFormHaveDisappeard;
            set
            {
                if (informationsAboutFormHaveDisappeard != value)
                {
                    informationsAboutFormHaveDisappeard = value;
                    OnPropertyChanged(this, MembersOf<PackageFormUpdateInfo>.GetName(x => x.InformationsAboutFormHaveDisappeard));
                    OnPropertyChanged(this, MembersOf<PackageFormUpdateInfo>.GetName(x => x.CollectionOfChanges));
                }
            }
        }
        bool informationsAboutFormHaveDisappeard;

        /// <summary>
        /// The texts always come out in this fixed order, whatever order the flags were set in;
        /// with no flag set the result is an empty list, not null.
        /// </summary>
        public IEnumerable<string> CollectionOfChanges
        {
            get
            {
                // A new list is built on every read, so callers can keep or change the returned
                // collection without affecting later reads.
                List<string> changes = new List<string>();
                if (FormDoesntExist)
                    changes.Add(FormsManagerTexts.UpdateInfoFormDoesntExist);
                if (FormBecameOutOfDate)
                    changes.Add(FormsManagerTexts.FormBecameOutOfDate);
                if (FormBecameUpToDate)
                    changes.Add(FormsManagerTexts.FormBecameUpToDate);
                if (FormFileHasChanged)
                    changes.Add(FormsManagerTexts.UpdateInfoFormFileHasChanged);
                if(NameHasChanged)                
                    changes.Add(FormsManagerTexts.UpdateInfoNameHasChanged);                
                if(NewFormOrTimeVersion)
                    changes.Add(FormsManagerTexts.UpdateInfoNewFormOrTimeVersion);
                if(RelatedFormsHaveChanged)
                    changes.Add(FormsManagerTexts.UpdateInfoRelatedFormsHaveChanged);
                if(FillInExamplesHaveAppeard)
                    changes.Add(FormsManagerTexts.UpdateInfoFillInExamplesHaveAppeard);
                if (FillInExamplesHaveDisappeard)
                    changes.Add(FormsManagerTexts.UpdateInfoFillInExamplesHaveDisappeard);
                if (InformationsAboutFormHaveAppeard)
                    changes.Add(FormsManagerTexts.InformationsAboutFormHaveAppeard);
                if (InformationsAboutFormHaveDisappeard)
                    changes.Add(FormsManagerTexts.InformationsAboutFormHaveDisappeard);
                if (NonExistentFormHasAppeard)
                    changes.Add(FormsManagerTexts.UpdateInfoNonExistentFormHasAppeard);
                if (NoLongerAttachment)
                    changes.Add(FormsManagerTexts.UpdateInfoNoLongerAttachment);
                if (NoLongerAttachmentHasBeenFixed)
                    changes.Add(FormsManagerTexts.UpdateInfoNoLongerAttachmentFixed);

                return changes;
            }
        }


        /// <summary>
        /// Flags are only ever raised by this method, except the up-to-date pair and the example
        /// and information pairs, which are assigned outright. Flags set by an earlier call
        /// therefore stay set when the method is called again on the same instance.
        /// </summary>
        public void GenerateUpdateInfo(PackageForm packageForm, DrukPaczkaInfo drukPaczkaInfo)
        {
            // Both objects are stored before any check, so they are available even when one of the
            // early returns below leaves every flag untouched.
            PackageForm = packageForm;
            DrukPaczkaInfo = drukPaczkaInfo;

            if (DrukPaczkaInfo == null)
                return;

            if (!DrukPaczkaInfo.Status)
                return;

            // A form the service reports as nonexistent is flagged only if it was not already
            // marked missing locally, and no other check runs for it.
            if (DrukPaczkaInfo.NieIstnieje)
            {
                if (!PackageForm.DoesntExist)
                    FormDoesntExist = true;
                return;
            }

            // When the service says the form is not an attachment, the flag is raised only on the
            // first such report; a form already marked locally returns with nothing set.
            if (DrukPaczkaInfo.NieJestZalacznikiem)
            {
                if (PackageForm.NoLongerAttachment)
                    return;
                else
                {
                    NoLongerAttachment = true;
                    return;
                }
            }

            // Example: a locally out-of-date form (FormIsOutOfDate true) that the service reports
            // as current (Aktualny true) gives FormBecameUpToDate true and FormBecameOutOfDate
            // false; when local and server agree, both come out false.
            FormBecameUpToDate = PackageForm.FormIsOutOfDate && DrukPaczkaInfo.Aktualny;
            FormBecameOutOfDate = !PackageForm.FormIsOutOfDate && !DrukPaczkaInfo.Aktualny;

            // Reaching this point means the service no longer reports the form as missing or as a
            // non-attachment. Any local mark of either state is therefore reported as resolved.
            if (PackageForm.NoLongerAttachment)
                NoLongerAttachmentHasBeenFixed = true;

            if (PackageForm.DoesntExist)
                NonExistentFormHasAppeard = true;

            // Without a detailed server record the method stops after the status flags above, so
            // no name, id, related-form or file comparison takes place.
            var d = DrukPaczkaInfo.DrukPaczka;
            if (d == null)
                return;

            // A different form id or version on the server is reported alone: the method returns,
            // and the finer comparisons below are skipped because they would compare two different
            // versions.
            if (PackageForm.IdDrukSerwis != d.IdDruk || PackageForm.IdWersjaSerwis != d.IdWersja)
            {
                NewFormOrTimeVersion = true;
                return;
            }

            // The two flags are set as a pair from the server value. Example: server true and
            // local false gives Appeard true and Disappeard false; equal values leave both
            // unchanged.
            if (d.PosiadaPrzykladyWypelnien != PackageForm.HasFillInExamples)
            {
                FillInExamplesHaveAppeard = d.PosiadaPrzykladyWypelnien;
                FillInExamplesHaveDisappeard = !d.PosiadaPrzykladyWypelnien;
            }
            if (d.PosiadaInformacjeODruku != PackageForm.HasInformationsAboutForm)
            {
                InformationsAboutFormHaveAppeard = d.PosiadaInformacjeODruku;
                informationsAboutFormHaveDisappeard = !d.PosiadaInformacjeODruku;
            }

            // string.Compare here is case- and culture-sensitive; two null names count as equal,
            // and a null against any text counts as a change.
            if (string.Compare(PackageForm.NazwaSkrocona, d.NazwaSkrocona) != 0
                || string.Compare(PackageForm.NazwaPelna, d.NazwaPelna) != 0)
                NameHasChanged = true;

            // A missing collection on either side counts as zero entries, so a null local list and
            // an empty server list are treated as equal.
            int countRelated = PackageForm.RelatedForms == null ? 0 : PackageForm.RelatedForms.Count;
            int countRelatedFromServer = d.DrukiPowiazane == null ? 0 : d.DrukiPowiazane.Count();
            // Example: 2 local related forms against 3 from the server flags a change at once.
            // With equal, nonzero counts the server collection cannot be null, so the element loop
            // below can read it safely.
            if (countRelated != countRelatedFromServer)
                RelatedFormsHaveChanged = true;
            else if (PackageForm.RelatedForms != null)
            {
                using (var e = PackageForm.RelatedForms.GetEnumerator())
                    while (e.MoveNext())
                    {
                        var relForm = e.Current;
                        // Each local related form is looked up on the server by form id and
                        // version id; if no entry matches, the lists differ and the loop stops at
                        // the first mismatch.
                        var matching = d.DrukiPowiazane.Where(x => x.IdDruk == relForm.IdDrukSerwis && x.IdWersja == relForm.IdWersjaSerwis);
                        if (!matching.Any())
                        {
                            RelatedFormsHaveChanged = true;
                            break;
                        }
                        // With duplicate server entries for the same ids, only the first is
                        // compared.
                        var relFormFromServer = matching.First();
                        // Beyond the ids used for matching, both names and the occurrence count
                        // (HowManyTimes against IleRazy) must agree; any difference marks the
                        // related forms as changed.
                        if (relForm.IdDrukSerwis != relFormFromServer.IdDruk
                            || relForm.IdWersjaSerwis != relFormFromServer.IdWersja
                            || string.Compare(relForm.NazwaSkrocona, relFormFromServer.NazwaSkrocona) != 0
                            || string.Compare(relForm.NazwaPelna, relFormFromServer.NazwaPelna) != 0
                            || relForm.HowManyTimes != relFormFromServer.IleRazy)
                        {
                            RelatedFormsHaveChanged = true;
                            break;
                        }
                    }
            }

            // The file-version check runs after the related-form checks whatever they found, so a
            // single call can report a file change together with other differences.
            if (PackageForm.WersjaPliku != d.IdWersjaPlik)
                FormFileHasChanged = true;
        }

        /// <summary>
        /// The sender is passed through rather than assumed, and the handler is read into a local
        /// first, so a subscriber removed between the null check and the call cannot cause a null
        /// invocation.
        /// </summary>
        private void OnPropertyChanged(object sender, string propertyName)
        {
            var handler = PropertyChanged;
            if (handler != null)
                handler(sender, new PropertyChangedEventArgs(propertyName));
        }
    }
}
