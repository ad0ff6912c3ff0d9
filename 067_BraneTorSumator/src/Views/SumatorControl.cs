using System;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using WPFMessages.Enums;
using WPFMessages.Windows;
using BraneTorSharedEntities.Interfaces;
using BraneTorSumator.Entities;

namespace BraneTorSumator.Views
{
    /// <summary>
    /// The summation tool the main window shows in a message window for an amount field: a list of partial amounts
    /// with their descriptions and their sum, which goes into the field (SumatorResult). The window's Yes button accepts
    /// it (its answer becomes SumatorOk) when every description survives being stored in the form file (the
    /// serialization tester); otherwise the answer is Cancel and the field keeps its value.
    /// </summary>
    public partial class SumatorControl : UserControl
    {
        private const double WysokoscWiersza = 24;
        private readonly ParentControlData _parentControlData;
        private readonly ISerializationTester _serializationTester;
        private readonly ObservableCollection<PartialSumatorResult> _pozycje = new ObservableCollection<PartialSumatorResult>();
        private readonly TextBlock _suma = new TextBlock { Margin = new Thickness(4), HorizontalAlignment = HorizontalAlignment.Right };

        public SumatorControl(ParentControlData parentControlData, ISerializationTester serializationTester)
        {
            _parentControlData = parentControlData;
            _serializationTester = serializationTester;
            SumatorResult = new SumatorResult();

            var lista = new DataGrid { ItemsSource = _pozycje, AutoGenerateColumns = false, CanUserAddRows = true, CanUserDeleteRows = true };
            lista.Columns.Add(new DataGridTextColumn { Header = "Opis", Binding = new System.Windows.Data.Binding("Description"), Width = new DataGridLength(1, DataGridLengthUnitType.Star) });
            lista.Columns.Add(new DataGridTextColumn { Header = "Kwota", Binding = new System.Windows.Data.Binding("Value") { ConverterCulture = CultureInfo.CurrentCulture }, Width = 120 });
            lista.CellEditEnding += (s, e) => Dispatcher.BeginInvoke(new Action(PokazSume));

            var panel = new DockPanel();
            DockPanel.SetDock(_suma, Dock.Bottom);
            panel.Children.Add(_suma);
            panel.Children.Add(lista);
            Content = panel;

            if (parentControlData.OknoSumatora is MessageWindow okno)
                okno.Closing += (s, e) => OknoSumatora_Closing(okno);
        }

        public SumatorResult SumatorResult { get; private set; }

        /// <summary>
        /// Shows the field's stored partial amounts; a field without them starts from the amount it shows.
        /// </summary>
        public void SetSumatorData(SumatorResult sumatorResult, string text)
        {
            FillCollection(sumatorResult, text);
        }

        public void FillCollection(SumatorResult sumatorResult, string text)
        {
            _pozycje.Clear();
            if (sumatorResult != null && sumatorResult.CheckIfThereAreAnyPartialResults())
            {
                foreach (PartialSumatorResult pozycja in sumatorResult.PartialSumatorResults)
                    _pozycje.Add(new PartialSumatorResult { Description = pozycja.Description, Value = pozycja.Value });
            }
            else if (decimal.TryParse(text, NumberStyles.Number, CultureInfo.CurrentCulture, out decimal wartosc))
            {
                _pozycje.Add(new PartialSumatorResult { Value = wartosc });
            }
            PokazSume();
            Height = RectangleHeight();
        }

        /// <summary>
        /// The height the list needs for its entries, a new one and the sum.
        /// </summary>
        public double RectangleHeight()
        {
            return (_pozycje.Count + 3) * WysokoscWiersza;
        }

        private void PokazSume()
        {
            SumatorResult = new SumatorResult();
            foreach (PartialSumatorResult pozycja in _pozycje)
            {
                decimal? wartosc = pozycja.Value;
                if (wartosc.HasValue && _parentControlData.ZaokraglajJakWKontrolce)
                    wartosc = Math.Round(wartosc.Value, _parentControlData.LiczbaMiejscPoPrzecinku, MidpointRounding.AwayFromZero);
                SumatorResult.PartialSumatorResults.Add(new PartialSumatorResult { Description = pozycja.Description, Value = wartosc });
            }
            SumatorResult.RemoveEmptyPartialResults();
            SumatorResult.Recalculate();
            _suma.Text = "Σ " + (SumatorResult.SumaryResult?.ToString(CultureInfo.CurrentCulture) ?? string.Empty);
        }

        private void OknoSumatora_Closing(MessageWindow okno)
        {
            if (okno.Response.ResponseEnum != ResponseEnum.Yes)
                return;
            PokazSume();
            bool zapisywalne = SumatorResult.PartialSumatorResults.All(p => string.IsNullOrEmpty(p.Description) || _serializationTester.TestSerialization(p.Description).Success);
            okno.Response.ResponseEnum = zapisywalne ? ResponseEnum.SumatorOk : ResponseEnum.Cancel;
        }
    }
}
