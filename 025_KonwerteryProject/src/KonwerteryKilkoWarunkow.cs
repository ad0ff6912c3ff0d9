using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Data;
using System.Windows.Media;

namespace KonwerteryProject
{
    #region Widoczność, wiele warunków

    public class MultipleBoolWithOrVisibilityConverter : MultipleBoolVisibilityConverter
    {
        /// <summary>
        /// With bool operands, "|" and "&amp;" give the same results as "||" and "&amp;&amp;", but
        /// both sides are always evaluated.
        /// </summary>
        protected override bool CombineValues(bool firstValue, bool secondValue)
        {
            // Dla OR używamy operatora "|" (bitowa alternatywa)
            return firstValue | secondValue;
        }
    }

    public class MultipleBoolWithAndVisibilityConverter : MultipleBoolVisibilityConverter
    {
        protected override bool CombineValues(bool firstValue, bool secondValue)
        {
            // Dla AND używamy operatora "&" (bitowa koniunkcja)
            return firstValue & secondValue;
        }
    }
    #endregion

    public class BorderColorConverter : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            // Domyślny kolor
            var backgroundBrush = new SolidColorBrush(Colors.Blue);

            // Jeśli są jakieś wartości i jest dokładnie jedna wartość
            if (values != null && values.Count() == 1)
            {
                // Sprawdzamy, czy wartość nie jest null
                if (values[0] != null)
                {
                    // values[0] must be a Color, because the unboxing cast throws for any other
                    // type.
                    backgroundBrush = new SolidColorBrush((Color)values[0]);
                }
            }

            return backgroundBrush;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            return null;
        }
    }

    #region Przeskalowywanie obramówki selekcji, by pozostawała w stałym rozmiarze

    public class BorderUndoScaleConverter : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            // Wartości: grubość obramówki, skala, opcjonalnie flaga ukrycia (trzecia) oraz IsSelected (czwarta)
            bool isHidden;
            // The hidden flag is checked before the selection flag, so a hidden frame stays at 0
            // whatever its selection state.
            if (values.Length > 2 && values[2] != null && bool.TryParse(values[2].ToString(), out isHidden) && isHidden)
            {
                return new Thickness(0); // Jeśli ukryta, ustawiamy 0
            }

            if (values.Length > 3 && values[3] != null)
            {
                bool isSelected;
                if (bool.TryParse(values[3].ToString(), out isSelected) && !isSelected)
                {
                    return new Thickness(0); // Jeśli nie zaznaczony, ustawiamy 0
                }
            }

            double width = 0;
            // values[0] and values[1] must be non-null, because ToString is called on them
            // directly; unparsable text gives width 0.
            double.TryParse(values[0].ToString(), out width);

            double scale = 1;
            // A failed TryParse sets scale to 0 and not to its initial 1, so the zero check below
            // also covers an unparsable scale.
            double.TryParse(values[1].ToString(), out scale);

            // Zabezpieczenie przed dzieleniem przez 0
            if (scale == 0)
            {
                scale = 1;
            }

            // Dividing by the zoom scale cancels the zoom, so the frame keeps the same on-screen
            // thickness; width 2 at scale 4 gives 0.5, which renders as 2.
            return new Thickness(width / scale);
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            return null;
        }
    }
    #endregion

    #region Wzór środkowania obiektów

    public class CenteringConverter : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            // Sprawdzamy, czy tablica values jest poprawna i zawiera 3 elementy
            if (values != null && values.Count() == 3)
            {
                // Parsujemy wartości na double z zabezpieczeniem przed pustymi wartościami
                if (values[0] == null || !double.TryParse(values[0].ToString(), out double valueA))
                {
                    valueA = 0; // Domyślna wartość, jeśli coś poszło nie tak
                }

                double valueB;
                if (values[1] == null || !double.TryParse(values[1].ToString(), out valueB))
                {
                    valueB = 0; // Domyślna wartość, jeśli coś poszło nie tak
                }

                // Pobieramy wartość marginesu, jeśli jest dostępna
                if (values[2] == null || !double.TryParse(values[2].ToString(), out double marginValue))
                {
                    marginValue = 0; // Domyślna wartość, jeśli coś poszło nie tak
                }

                // Upewniamy się, że nie dochodzi do ujemnej szerokości
                if (valueB < valueA)
                {
                    {
                        // Obliczamy pozycję obiektu tak, aby był wyśrodkowany
                        double centeredPosition = (valueA - valueB) / 2 + marginValue;

                        // Pozycja nie może być ujemna
                        if (!(centeredPosition >= 0))
                        {
                            centeredPosition = 0;
                        }
                        return centeredPosition;
                    }
                }
            }

            // Zwracamy wartość domyślną (pozycja 0,0)
            return 0d;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            return null;
        }
    }

    #endregion

    #region Sprawdzenie ile zaznaczonych elementów zostało

    public class CollectionQuantityToBoolConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            int minimumElements = 0;   // standardowa wartość

            bool isNotEmpty = false; // domyślna wartość

            // jeśli wartość jest kolekcją to zmień wartość isNotEmpty na (Count != 0)
            if (value is IEnumerable)
            {
                // A string is also IEnumerable, so a non-empty string counts as not empty; a value
                // that is not a collection gives false.
                isNotEmpty = (value as IEnumerable).Cast<object>().Any();
            }

            // Jeżeli parametr jest ustawiony (na liczbę)
            if (parameter != null)
            {
                // Próbuj przekonwertować wartość (z XAML) z stringa na int
                if (int.TryParse(parameter.ToString(), out minimumElements))
                {
                    // Jeżeli żaden element nie jest zaznaczony
                    if (minimumElements == 1)
                    {
                        isNotEmpty = !isNotEmpty;
                    }
                }
                // jeżeli konwersja jest błędna zostaw jak jest
            }

            return isNotEmpty;

        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return DependencyProperty.UnsetValue;
        }
    }
    #endregion

    /// <summary>
    /// Konwerter dla ComboBox wyświetlający domyślny tekst
    /// </summary>
    public class ComboBoxDefaultTextConverter : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            string returnvalue = string.Empty;
            // Jeżeli któryś element z bindowania jest pustym obiektem
            // (w przypadku naszego bindowania, jest to wtedy, gdy wszystkie elementy są odznaczone)
            // to ustaw tekst pusty
            if (values[2] != null)
            {
                // At least three values are required; when values[2] is set, values[0] must be
                // non-null.
                returnvalue = values[0].ToString();
            }
            else if (values[1] != null)
            {
                returnvalue = values[1].ToString();
            }
            else
            {
                returnvalue = string.Empty;
            }
            return returnvalue;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            return null;
        }
    }
    /// <summary>
    /// Konwerter wartości z wielu konwerterów
    /// </summary>
    public class CompositeConverter : List<IValueConverter>, IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Converters run in list order and each one receives the previous output; an empty
            // list returns the value unchanged. Every converter gets the same parameter.
            return this.Aggregate(value,
                (current, converter) => converter.Convert(current, targetType, parameter, culture));
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return null;
        }
    }
}
