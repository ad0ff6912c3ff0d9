/*
 * Clears cached data from disk. Print cache files are deleted first, then each cache directory is
 * removed recursively through UsunFolder, and the main cache directory is removed only if it is
 * left empty. Errors are swallowed and the wait cursor is cleared at the end.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;
using WpfHelper;
using System.IO;
using BraneTor.Helpers;
using BraneTorSharedResources;
using Microsoft.Win32;

namespace BraneTor.Okna.Poczta
{
  /// <summary>
  /// Interaction logic for OknoKonfiguracja.xaml
  /// </summary>
  public partial class OknoKonfiguracja : Window, INotifyPropertyChanged
	{
		private void WyczysczCacheOgolne(List<string> sciezkiCacheKatalogi, List<string> sciezkaCacheWydruku, string katalogCacheGlowny)
		{
      try
      {
        System.Windows.Input.Mouse.OverrideCursor = Cursors.Wait;
        // Any failing file stops the rest of the cleanup, because the single catch below covers
        // the whole sequence.
        foreach (var w in sciezkaCacheWydruku)
        {
          File.SetAttributes(w, FileAttributes.Normal);
          File.Delete(w);
        }
        foreach (var k in sciezkiCacheKatalogi)
        {
          File.SetAttributes(k, FileAttributes.Normal);
          UsunFolder(k, true);
          // UsunFolder with ponow true clears the override cursor in its finally, so the wait
          // cursor is set again after each folder.
          System.Windows.Input.Mouse.OverrideCursor = Cursors.Wait;
        }
        var di = new DirectoryInfo(katalogCacheGlowny);
        bool czypusty = false;
        if (di.Exists)
        {
          var d = di.GetFileSystemInfos();
          if (d != null)
          {
            czypusty = d.Length == 0;
          }
        }
       
        if (czypusty)
        {
          UsunFolder(katalogCacheGlowny);
        }
      }catch
      {
       
      }
      finally
      {
        System.Windows.Input.Mouse.OverrideCursor = null;
      }
		}
		

    private void UsunFolder(string sciezka, bool ponow = false)
    {
      try
      {
        if (ponow) System.Windows.Input.Mouse.OverrideCursor = Cursors.Wait;

        File.SetAttributes(sciezka, FileAttributes.Normal);
        // ponow also selects recursive deletion, so only calls passing true remove non-empty
        // folders.
        Directory.Delete(sciezka, ponow);
      }
      catch
      {
        //do nothing
      }
      finally
      {
        if (ponow)
        {
          System.Windows.Input.Mouse.OverrideCursor = null;
        }
      }
    }  }
}
