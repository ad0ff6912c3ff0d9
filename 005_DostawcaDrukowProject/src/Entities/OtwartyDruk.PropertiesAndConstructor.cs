/*
 * Holds the state of one opened form (Druk) shown on a designer canvas, with change notification
 * for its current page, active control, read-only flag and form. The constructor stores its
 * collaborators, sets the form and subscribes to CalculationsValueChanged on every control of
 * every page. Each such change registers this opened form with the changes registry and then calls
 * InformAboutChangesToSave. RozpocznijZamykanieDruku undoes this: it removes the page image from
 * the canvas, unsubscribes, optionally deletes the form files directory, and finally clears the
 * active control, page and form in an order the setters depend on.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Xml.Linq;
using ClassExtensionProject;
using DesignerCanvasProject;
using DostawcaDrukowProject.Calculations.FormsChanges;
using DostawcaDrukowProject.Calculations.Helpers;
using DostawcaDrukowProject.Calculations.Interfaces;
using DostawcaDrukowProject.Enums;
using DostawcaDrukowProject.Events;
using DostawcaDrukowProject.Texts;
using DrukProject;
using DrukProject.Enums;
using DrukProject.Interfejsy;
using ExceptionExtensionProject;
using FileSystemTools;
using StatusOperacji;
using DostawcaDrukowProject.Interfaces;

namespace DostawcaDrukowProject.Entities
{
    public partial class OtwartyDruk : MarshalByRefObject, INotifyPropertyChanged,
        IContextValidationLogger, ICalculationOpenedForm
    {
        /// <summary>
        /// Each event's add and remove only change a private delegate field, so the class raises
        /// these events through those fields.
        /// </summary>
        public event EventHandler<ChcePokazacSlownikEventArgs> ChcePokazacListeWielokrotnegoWyboruEvent
        {
            add { _chcePokazacListeWielokrotnegoWyboruEvent += value; }
            remove { _chcePokazacListeWielokrotnegoWyboruEvent -= value; }
        }

        public event EventHandler ChceSchowacListeWielokrotnegoWyboruEvent
        {
            add { _chceSchowacListeWielokrotnegoWyboruEvent += value; }
            remove { _chceSchowacListeWielokrotnegoWyboruEvent -= value; }
        }

        public event EventHandler<ChcePokazacKomunikatEventArgs> ChcePokazacKomunikatEvent
        {
            add { _chcePokazacKomunikatEvent += value; }
            remove { _chcePokazacKomunikatEvent -= value; }
        }

        public event EventHandler ChceSchowacKomunikatEvent
        {
            add { _chceSchowacKomunikatEvent += value; }
            remove { _chceSchowacKomunikatEvent -= value; }
        }

        public bool TrwaZamykanieOknaProgramu
        {
            get { return _trwaZamykanieOknaProgramu; }
            set { _trwaZamykanieOknaProgramu = value; }
        }

        /// <summary>
        /// Gives an empty string when no form is set, for example after closing. Directory.Exists
        /// returns false for an empty path.
        /// </summary>
        public string FormFilesDirectory => Druk != null ? Druk.FormFilesDirectory : string.Empty;

        public Control AktywnaKontrolka
        {
            get { return _aktywnaKontrolka; }
            private set
            {
                // Before the new control is stored, the Uid of the control being left is saved on
                // Druk. Setting null therefore still records the last edited control. Druk must be
                // non-null whenever a control is active.
                if (_aktywnaKontrolka != null)
                    Druk.OstatniaEdytowanaKontrolkaIndex = _aktywnaKontrolka.Uid;
                _aktywnaKontrolka = value;
                OnPropertyChanged(MembersOf<OtwartyDruk>.GetName(x => x.AktywnaKontrolka));
            }
        }

        public Strona AktualnaStrona
        {
            get { return _aktualnaStrona; }
            set
            {
                _aktualnaStrona = value;
                OnPropertyChanged(MembersOf<OtwartyDruk>.GetName(x => x.AktualnaStrona));
            }
        }

        /// <summary>
        /// With no page selected this falls back to page 1, not 0.
        /// </summary>
        public int AktualnaStronaNumer => (AktualnaStrona == null) ? 1 : AktualnaStrona.Numer;

        public Druk Druk
        {
            get { return _druk; }
            private set
            {
                _druk = value;
                OnPropertyChanged(MembersOf<OtwartyDruk>.GetName(x => x.Druk));
            }
        }

        /// <summary>
        /// Comes from the container element passed to the constructor, not from Druk, so it stays
        /// available after Druk is cleared.
        /// </summary>
        public Guid IdentyfikatorDruku => _formularzeNadrzedneContainerElement.Id;

        public bool DisplayAsReadOnly
        {
            get { return _displayAsReadOnly; }
            internal set
            {
                // Raises no PropertyChanged when the value is unchanged.
                if (_displayAsReadOnly == value) return;

                _displayAsReadOnly = value;
                OnPropertyChanged(MembersOf<OtwartyDruk>.GetName(x => x.DisplayAsReadOnly));
            }
        }

        public RodzajDeklaracji DeclarationKind
        {
            get { return _rodzajDeklaracji; }
            private set { _rodzajDeklaracji = value; }
        }

        public OtwartyDruk(IFormsProvider formsProvider,
            IGeneralFormsContainerElement generalFormContainerElement,
            Druk form, FormsChangesRegistry formsChangesRegistry,
            DesignerCanvas warstwaKontrolkiDruku,
            RodzajDeklaracji declarationKind,
            bool licenseIsCommercial,
            ApplicationInfo applicationInfo)
        {
            _formsDataManipulator = new FormsDataManipulator();

            _dostawcaFormularzy = formsProvider;

            DeclarationKind = declarationKind;
            oOFKdv8vlx = licenseIsCommercial;

            _rejestrZmianWFormularzach = formsChangesRegistry;

            _formularzeNadrzedneContainerElement = generalFormContainerElement;

            _designerCanvas = warstwaKontrolkiDruku;

            _lokalizowanyUIWPFElementy = new Dictionary<string, UIElement>();

            _applicationInfo = applicationInfo;

            // Druk must be assigned before ObslugaKontrolekNaFormie, which returns without
            // subscribing when Druk is null.
            Druk = form;
            ObslugaKontrolekNaFormie(true);
        }

        private void ObslugaKontrolekNaFormie(bool attach)
        {
            if (Druk == null) return;

            // Flattens the controls of all pages into one deferred query, which is evaluated by
            // Any and again by ToList.
            var controls = from strona in Druk.Strony from kontrolka in strona.Kontrolki select kontrolka;

            if (!controls.Any()) return;

            if (attach)
            {
                // Attaching and detaching use the same handler method, so the detach at close
                // removes exactly these subscriptions.
                controls.ToList().ForEach(o => o.CalculationsValueChanged += OnUnloadKontrolki);
            }
            else
            {
                controls.ToList().ForEach(o => o.CalculationsValueChanged -= this.OnUnloadKontrolki);
            }
        }

        private void OnUnloadKontrolki(object sender, EventArgs e)
        {
            // Any control value change registers this form in the registry. A failure is shown as
            // an error over the main window, but InformAboutChangesToSave still runs.
            var status = _rejestrZmianWFormularzach.Add(this);
            if(!status.Success)
            {
                WPFMessages.Error.Show(Errors.Error_FormsChanges_RegisteringFormChange, 
                    status.Message, Application.Current.MainWindow);
            }

            InformAboutChangesToSave();
        }

        internal void RozpocznijZamykanieDruku(bool save)
        {
            KontrolkiWyczysc();

            if (_designerCanvas != null)
            {
                if (AktualnaStrona != null)
                {
                    // Removes the page image only when the canvas has children, then drops the
                    // page's reference to it.
                    if (AktualnaStrona.CanvasObrazek != null && _designerCanvas.Children.Count > 0)
                    {
                        _designerCanvas.Children.Remove(AktualnaStrona.CanvasObrazek);
                        AktualnaStrona.CanvasObrazek = null;
                    }
                }
            }

            // Must run while Druk is still set, because the method reads Druk.Strony to find the
            // controls.
            ObslugaKontrolekNaFormie(false);

            if (save)
            {
                // Any exception from the deletion is ignored, so the remaining reset steps still
                // run.
                try
                {
                    if (Directory.Exists(FormFilesDirectory))
                    {
                        Directory.Delete(FormFilesDirectory, true);
                    }
                }
                    // ReSharper disable once EmptyGeneralCatchClause
                catch
                {
                }
            }

            // Cleared before Druk because the setter writes the last edited control's Uid into
            // Druk. Reversing these two lines would throw when a control is active.
            AktywnaKontrolka = null;

            AktualnaStrona = null;

            _kalkulacjeFormularza = null;

            Druk = null;
        }
    }
}
