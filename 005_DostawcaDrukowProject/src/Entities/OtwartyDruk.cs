/*
 * Declares the events, fields and read-only checks for an opened form held by this partial class,
 * which the rest of the class shares. The class derives from MarshalByRefObject, so callers in
 * another application domain reach it through a proxy rather than a copy, and it reports property
 * changes through INotifyPropertyChanged. The properties here only read fields and Druk and change
 * no state.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using DostawcaDrukowProject.Calculations;
using DostawcaDrukowProject.Calculations.FormsChanges;
using DostawcaDrukowProject.Calculations.Helpers;
using DostawcaDrukowProject.Calculations.Interfaces;
using DostawcaDrukowProject.Events;
using DostawcaDrukowProject.Interfaces;
using DrukProject;
using DrukProject.Enums;
using DrukProject.Interfejsy;

namespace DostawcaDrukowProject.Entities {
    public partial class OtwartyDruk : MarshalByRefObject, INotifyPropertyChanged, IContextValidationLogger, ICalculationOpenedForm {
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Internal, so only code in this assembly can subscribe, unlike the public events around
        /// it.
        /// </summary>
        internal event EventHandler<DrukPojawilySieZmianyDoZapisaniaEventArgs> DrukPojawilySieZmianyDoZapisaniaEvent;
        public event EventHandler ChceFocusNaScrollViewerEvent;
        public event EventHandler ZmianaStronyEvent;
        public event EventHandler<ChcePokazacKalendarzEventArgs> ChcePokazacKalendarzEvent;
        public event EventHandler ChceSchowacKalendarzeEvent;
        public event EventHandler<ChcePokazacSlownikEventArgs> ChcePokazacSlownikEvent;
        public event EventHandler<ChcePokazacSumatorEventArgs> ChcePokazacSumatorButtonEvent;
        public event EventHandler<ChcePokazacSumatorEventArgs> ChcePokazacSumatorEvent;
        public event EventHandler ChceSchowacSlownikEvent;
        public event EventHandler ChceSchowacSumatorButtonEvent;
        public event EventHandler ChceOdswiezycDrukEvent;

        private bool _zainicjalizowany;

        /// <summary>
        /// Readonly fixes only the reference; entries can still be added and removed through the
        /// class's lifetime.
        /// </summary>
        private readonly Dictionary<String, System.Windows.UIElement> _lokalizowanyUIWPFElementy = new Dictionary<string, System.Windows.UIElement>();

        private System.Windows.Controls.Control _popup;

        private Strona _aktualnaStrona;

        private IFormCalculations _kalkulacjeFormularza;

        private Druk _druk;

        private readonly IGeneralFormsContainerElement _formularzeNadrzedneContainerElement;

        private readonly DesignerCanvasProject.DesignerCanvas _designerCanvas;

        private bool _prezentowalnoscPodzielonaWgSum;

        private readonly FormsChangesRegistry _rejestrZmianWFormularzach;

        private readonly IFormsProvider _dostawcaFormularzy;

        private RodzajDeklaracji _rodzajDeklaracji;

        private readonly bool _drukUkrytyWersja;

        private readonly ApplicationInfo
            _applicationInfo;

        private readonly IFormsDataManipulator _formsDataManipulator;

        private bool _drukJestSzablonemZPoprzednichLatMiesiecy;

        private bool _drukJestOtwartyZPoprzednichLatMiesiecy;

        /// <summary>
        /// Static, so one reference is shared by every instance in the application domain.
        /// </summary>
        private static OtwartyDruk _staticOtwartyDruk;

        /// <summary>
        /// True once _kalkulacjeFormularza has been assigned, false while it is still null.
        /// </summary>
        public bool CalculationsAreLoaded {
            // NoInlining makes the JIT keep this getter as a real call instead of folding it into
            // callers.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _kalkulacjeFormularza != null; }
        }

        /// <summary>
        /// Null-safe: yields false when Druk is null, and when the formula is null, empty or only
        /// whitespace, such as "  ".
        /// </summary>
        public bool ShouldFillEdeklaracjeReferenceNumber {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return Druk != null && !String.IsNullOrWhiteSpace(Druk.FillEdeklaracjeReferenceNumberFormula); }
        }

        /// <summary>
        /// Same test as the reference-number check, but on the UPO formula.
        /// </summary>
        public bool ShouldFillEdeklaracjeUpo {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return Druk != null && !String.IsNullOrWhiteSpace(Druk.FillEdeklaracjeUpoFormula); }
        }
    }
}
