using System;
using DostawcaDrukowProject.Events;

namespace DostawcaDrukowProject.Entities
{
    public partial class OtwartyDruk
    {
        // The delegates behind the events that OtwartyDruk.PropertiesAndConstructor declares with accessors and OtwartyDruk.PopupEventsAndImport raises.
        private EventHandler<ChcePokazacSlownikEventArgs> _chcePokazacListeWielokrotnegoWyboruEvent;
        private EventHandler _chceSchowacListeWielokrotnegoWyboruEvent;
        private EventHandler<ChcePokazacKomunikatEventArgs> _chcePokazacKomunikatEvent;
        private EventHandler _chceSchowacKomunikatEvent;

        // The fields behind the properties and flags of the other pieces.
        private bool oOFKdv8vlx;
        private System.Windows.Controls.Control _aktywnaKontrolka;
        private bool _displayAsReadOnly;
        private bool _trwaZamykanieOknaProgramu;
        private bool _listaComboBoxOdswiezona;
        private bool _includeIgnored;
    }
}
