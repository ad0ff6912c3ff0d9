/*
 * Sets up and places the sumator dialog, a draggable Yes/No message window whose content is a
 * SumatorControl. CreateParametersForSumatorWindow fills a MessageParameters object in place.
 * SumatorPrepareWindow sizes the window and asks CalculateSumatorWindowPosition for screen
 * coordinates next to the control that opened it. Placement tries the right side of that control
 * first, then the left, and centres the window on screen when no side has room or the calculation
 * throws.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using BraneTor.Okna;
using BraneTorSumator.Views;
using WPFMessages.Entities;
using WPFMessages.Enums;
using WPFMessages.Windows;

namespace BraneTor.Helpers
{
    public abstract class SumatorHelper
    {
        /// <summary>
        /// Overwrites the given parameters object rather than creating one: the owner is the
        /// application's main window, the header and footer get fresh additional-info controls, and
        /// the message area is capped at 400 high.
        /// </summary>
        public static void CreateParametersForSumatorWindow(MessageParameters messageParameters, string windowTitle, SumatorControl sumator, int windowWidth)
        {
            messageParameters.OwnerWindow = Application.Current.MainWindow;
            messageParameters.WindowType = WindowType.YesNo;
            messageParameters.Title = windowTitle;
            messageParameters.MessageContent = sumator;
            messageParameters.IsDraggable = true;
            messageParameters.WindowHeaderLeftAdditionalContent = new AdderHeaderAdditionalInfo();
            messageParameters.WindowFooterAdditionalContent = new AdderFooterAdditionalInfo();
            messageParameters.WindowWidth = windowWidth;
            messageParameters.MaxMessageHeight = 400;
            messageParameters.NoButtonCustomText = "Anuluj";
            messageParameters.ShowCloseButton = false;
            messageParameters.YesButtonCustomText = "Dodaj do dokumentu";
        }

        /// <summary>
        /// Przygotowuje okno sumatora do uruchomienia, ustawiając jego pozycję w odpowiednim miejscu na ekranie.
        /// </summary>
        /// <param name="sumatorWindow">Okno sumatora, które ma być dostosowane.</param>
        /// <param name="obiektParent">Kontrolka, która wywołała okno sumatora.</param>
        /// <param name="parametryKomunikatu">Parametry komunikatu, które mogą zawierać informacje o preferencji pozycji okna.</param>
        /// <param name="mainWindow">Główne okno programu, zawierające informacje o zoomie aktywnego edytora.</param>
        public static void SumatorPrepareWindow(MessageWindow sumatorWindow, Control obiektParent, MessageParameters parametryKomunikatu,
            OknoGlowneAplikacja mainWindow, double windowWidth, SumatorControl sumatorControl)
        {
            // Stays true, meaning centre on screen, unless both coordinates below come back
            // non-null.
            bool? showCentered = true;
            // Window height adds a fixed 86 to the control's height, so a 300-high control is
            // treated as a 386-high window in the space checks.
            double windowHeight = sumatorControl.Height + 86;

            //obliczam pozycję okna sumatora
            Dictionary<DependencyProperty, double?> positionWindow = CalculateSumatorWindowPosition(obiektParent, windowWidth, windowHeight, mainWindow);

            // Null here means the calculation threw, so the window is centred.
            if (positionWindow != null)
            {
                var leftPosition = positionWindow[Window.LeftProperty];
                var topPosition = positionWindow[Window.TopProperty];

                // Both values are null together when no side had room, so Left and Top are only
                // applied as a pair.
                if (leftPosition != null && topPosition != null)
                {
                    sumatorWindow.Left = leftPosition.Value;
                    sumatorWindow.Top = topPosition.Value;
                    showCentered = false;
                }
            }

            sumatorWindow.Width = windowWidth;
            // Manual is needed for the Left and Top set above to be honoured; the choice is also
            // written back to the parameters.
            parametryKomunikatu.MessageStartupLocation = showCentered == true
                ? WindowStartupLocation.CenterScreen
                : WindowStartupLocation.Manual;
            sumatorWindow.WindowStartupLocation = parametryKomunikatu.MessageStartupLocation;
            sumatorWindow.UpdateLayout();
        }


        /// <summary>
        /// Oblicza pozycję okna sumatora na ekranie, używając informacji o zoomie głównego okna.
        /// </summary>
        /// <param name="obiektParent">Kontrolka, która wywołała okno sumatora.</param>
        /// <param name="mainWindow">Główne okno programu zawierające informacje o zoomie głównego okna.</param>
        /// <returns>Słownik z wartościami pozycji celu.</returns>
        public static Dictionary<DependencyProperty, double?> CalculateSumatorWindowPosition(Control obiektParent, double windowWidth, double windowHeight, OknoGlowneAplikacja mainWindow)
        {
            // Stays null if any step throws, for example PointToScreen on a control not connected
            // to a presentation source, because the empty catch swallows every exception.
            Dictionary<DependencyProperty, double?> zwroc = null;

            try
            {
                // This is the editor's zoom factor; the control's layout size is multiplied by it
                // to get its size on screen.
                var scale = mainWindow.zoomSlider.Value;

                //wymiary i pozycja obiektu będącego zaczepem okna sumatora
                var valcontrolHeight = obiektParent.ActualHeight * scale;
                var valcontrolWidth = obiektParent.ActualWidth * scale;

                Point obiektPosition = obiektParent.PointToScreen(new Point(0, 0));

                // The scroll viewer's top-left corner bounds the free space to the left of and
                // above the control.
                Point viewerPosition = mainWindow.scrollViewer.PointToScreen(new Point(0, 0));

                //wymiary okna głównego
                var mainWindowWidth = mainWindow.ActualWidth;
                var mainWindowHeight = mainWindow.ActualHeight - mainWindow.statusBar1.ActualHeight;

                double? newLeftPosition = null;
                double? newTopPosition = null;

                //miejsce wokół obiektu
                var spaceRight = mainWindowWidth - obiektPosition.X;
                var spaceLeft = obiektPosition.X - viewerPosition.X;
                var spaceUp = obiektPosition.Y - viewerPosition.Y - 10;
                var spaceDown = mainWindowHeight - obiektPosition.Y + valcontrolHeight - 40;

                // The right side is tried before the left; on the right, above is preferred over
                // below, and on the left, below is preferred over above. Example: a window 300
                // wide and 386 high, with the control at X 500 in a 1000-wide main window, gives
                // spaceRight 500. If spaceUp also exceeds 386, the window goes to Left 500 and Top
                // Y minus 388.
                if (spaceRight > windowWidth)//miejsce po prawej
                {
                    if (spaceUp > windowHeight)//miejsce nad
                    {
                        newLeftPosition = obiektPosition.X;
                        newTopPosition = obiektPosition.Y - windowHeight - 2;
                    }
                    else if (spaceDown > windowHeight)//miejsce pod
                    {
                        newLeftPosition = obiektPosition.X;
                        newTopPosition = obiektPosition.Y + valcontrolHeight + 2;
                    }
                }
                else if (spaceLeft > windowWidth)//miejsce po lewej
                {
                    if (spaceDown > windowHeight)//miejsce pod
                    {
                        // Aligns the window's right edge with the control's right edge: a control
                        // at X 800 that is 100 wide, with a window 300 wide, gives Left 600 and a
                        // right edge at 900.
                        newLeftPosition = obiektPosition.X - windowWidth + valcontrolWidth;
                        newTopPosition = obiektPosition.Y + valcontrolHeight + 2;
                    }
                    else if (spaceUp > windowHeight)//miejsce nad
                    {
                        newLeftPosition = obiektPosition.X - windowWidth + valcontrolWidth;
                        newTopPosition = obiektPosition.Y - windowHeight - 2;
                    }
                }

                // Both keys are always present once this point is reached, so the indexer in
                // SumatorPrepareWindow finds them even when their values are null.
                zwroc = new Dictionary<DependencyProperty, double?>
                {
                    { Window.LeftProperty, newLeftPosition },
                    { Window.TopProperty, newTopPosition },
                };
            }
            catch
            {
            }

            return zwroc;
        }
    }
}
