/*
 * Asks the user for an import option in a modal message window with no buttons panel. The
 * control's close signal closes the window, and the answer is read once the dialog returns.
 */
using System.Linq;
using System.Windows;
using DrukProject.Import;
using BraneTor.Import.Controls;
using WPFMessages.Entities;
using WPFMessages.Enums;
using WPFMessages.Windows;

namespace BraneTor.Import
{
  public abstract class ImportTools
  {
    public static BilansImportOpcja BilansImportOpcjePytanie()
    {
      var importOpcjeControl = new BilansImportOpcjeControl();

      var messageParameters = new MessageParameters
        {
          WindowType = WindowType.Normal,
          WindowWidth = 530,
          MessageContent = importOpcjeControl,
          ShowButtonsPanel = false
        };

      var messageWindow = new MessageWindow(messageParameters);

      // Subscribing must happen before ShowDialog, which blocks until the window closes.
      importOpcjeControl.CloseWindowEvent += (s, arg) => messageWindow.Close();

      Window owner = null;

      Application application = Application.Current;
      if (application != null)
      {
        owner =
          application.Windows.OfType<Window>().FirstOrDefault(x => x.IsActive);
      }

      // Falls back to the main window when no window is active, and the owner stays null when
      // there is no Application.
      if (owner == null && Application.Current != null)
      {
        owner = Application.Current.MainWindow;
      }

      messageWindow.Owner = owner;

      messageWindow.ShowDialog();

      // Closing without picking an option returns the control's initial value.
      return importOpcjeControl.Odpowiedz;
    }
  }
}
