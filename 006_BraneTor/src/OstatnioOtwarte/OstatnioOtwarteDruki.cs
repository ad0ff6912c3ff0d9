using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Xml;
using System.Xml.Serialization;
using BraneTor.Helpers;
using BraneTorCloudStorage.Entities;
using DrukProject.Entities.Package;
using WzoryDrukowUstawienia;

// ReSharper disable once CheckNamespace
namespace BraneTor.OstatnioOtwarte
{
	// <summary>
	//     Przechowuje ostatnio otwarte Druki
	// </summary>
	public class OstatnioOtwarteDruki
	{
		#region Constructors

		/// <summary>
		///		Konstruktor domyślny
		/// </summary>
		public OstatnioOtwarteDruki()
		{
			// XmlSerializer calls this constructor, so Lista starts non-null even when the XML has
			// no list element.
			Lista = new List<OstatnioOtwartyDruk>();
		}

		#endregion

		#region Properties

		/// <summary>
		///     Lista ostatnio otwartych Drukow
		/// </summary>
        [XmlArray(ElementName = "ListaOstatnioOtwartychDrukow")]
        [XmlArrayItem(ElementName = "Druk", Type = typeof(OstatnioOtwartyDruk))]
		public List<OstatnioOtwartyDruk> Lista { get; set; }

		#endregion

        #region Metody Dodaj

        /// <summary>
        ///		Dodaj
        /// </summary>
        /// <param name="package">Paczka</param>
        /// <param name="packageCloudInfo">Informacja o pliku z chmury (nullable)</param>
	    [MethodImpl(MethodImplOptions.NoInlining)]
		public static void Dodaj(Package package, PackageCloudInfo packageCloudInfo)
        {
            // Cloud entries are matched by the path this wrapper builds, so removal must go
            // through the same wrapper.
            Dodaj(CloudHelper.FileFromCloudPathWrapper(packageCloudInfo), package, packageCloudInfo);
	    }

	    /// <summary>
		///		Dodaj
		/// </summary>
		/// <param name="sciezka">Ścieżka</param>
        /// <param name="package">Paczka</param>
		/// <param name="packageCloudInfo">Informacja o pliku z chmury (nullable)</param>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void Dodaj(string sciezka, Package package, PackageCloudInfo packageCloudInfo = null)
		{
			// Usun loads, filters and saves on its own, so the list is read back after that
			// removal and keeps one entry per path, compared ignoring case. The cap then drops
			// only the oldest entry by DataOtwarcia, so a list already over the limit shrinks by
			// one per call.
			try
			{
				// Usuń jeżeli istnieje
				Usun(sciezka);
				// Pobierz Druki
				var ostatnioOtwarteDruki = ToObject();
				// Utwórz obiekt
				var ostatnioOtwartyDruk = new OstatnioOtwartyDruk
				{
				    PackageCloudInfo = packageCloudInfo,
					DataOtwarcia = DateTime.Now,
					Sciezka = sciezka
				};
			    // Pobierz pierwszy druk z paczki
			    var packageForm = package.PackageForms.FirstOrDefault();
			    // With no forms, Nazwa and NazwaSkrocona keep their defaults.
			    if (packageForm != null)
			    {
			        // Nazwa
			        ostatnioOtwartyDruk.Nazwa = packageForm.NazwaPelna;
			        // Nazwa skrócona jest inna
			        ostatnioOtwartyDruk.NazwaSkrocona =
			            !string.Equals(packageForm.NazwaPelna, packageForm.NazwaSkrocona, StringComparison.InvariantCultureIgnoreCase)
			                ? packageForm.NazwaSkrocona
			                : string.Empty;
			    }
                // Wypełnij drugorzędne informacje
			    for (var index = 0; index < package.PackageForms.Count; index++)
			    {
			        // Null entries still add a blank DrukGlownyWPaczce, so DrukiGlowneWPaczce gets
			        // one item per form, the first included.
			        var packageFormDod = package.PackageForms[index];
			        // Utwórz pomocnicze informacje o Druku głównym w paczce
			        var drukGlownyWPaczce = new DrukGlownyWPaczce
			        {
			            Nazwa = packageFormDod != null ? packageFormDod.NazwaPelna : string.Empty
			        };
			        // Jeżeli packageFormDod nullem
			        if (packageFormDod == null)
			        {
			            drukGlownyWPaczce.NazwaSkrocona = string.Empty;
			        }
			        // Nazwa skrócona jest inna
			        else if (!string.Equals(packageFormDod.NazwaPelna, packageFormDod.NazwaSkrocona, StringComparison.InvariantCultureIgnoreCase))
			        {
			            drukGlownyWPaczce.NazwaSkrocona = packageFormDod.NazwaSkrocona;
			        }
			        else
			        {
			            drukGlownyWPaczce.NazwaSkrocona = string.Empty;
			        }
                    // Pod dany druk
			        ostatnioOtwartyDruk.DrukiGlowneWPaczce.Add(drukGlownyWPaczce);
			    }
				// Dodaj Druk do listy
				ostatnioOtwarteDruki.Lista.Add(ostatnioOtwartyDruk);
				// Sprawdź czy lista zawiera więcej elementów niż dopuszczono.
				if (ostatnioOtwarteDruki.Lista.Count > UstawieniaProgram.OstatnioOtwartyIloscPamietanych)
				{
					// Usuń ostatni na liście
					ostatnioOtwarteDruki.Lista.Remove(
						ostatnioOtwarteDruki.Lista.OrderByDescending(p => p.DataOtwarcia).Last());
				}
				// Serializuj Obiekt
				Save(ostatnioOtwarteDruki);
			}
			catch{ /* Zabezpieczenie przed ewentualnym wyjątkiem */ }
		}

	    #endregion

        #region Metody Usun

        /// <summary>
        ///		Usuń
        /// </summary>
        /// <param name="packageCloudInfo"></param>
	    [MethodImpl(MethodImplOptions.NoInlining)]
		public static void Usun(PackageCloudInfo packageCloudInfo)
	    {
	        Usun(CloudHelper.FileFromCloudPathWrapper(packageCloudInfo));
	    }

		/// <summary>
		///		Usuń
		/// </summary>
		/// <param name="sciezka"></param>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void Usun(string sciezka)
		{
			// A stored entry with a null Sciezka throws here; the catch then skips Save, so the
			// file stays unchanged.
			try
			{
				// Pobierz Druki
				var ostatnioOtwarteDruki = ToObject();
				// Szukaj 
				ostatnioOtwarteDruki.Lista.RemoveAll(x => x.Sciezka.Equals(sciezka, StringComparison.OrdinalIgnoreCase));
				// Serializuj Obiekt
				Save(ostatnioOtwarteDruki);
			}
			catch { /* Zabezpieczenie przed ewentualnym wyjątkiem */ }
		}

        #endregion

        #region Save

	    [MethodImpl(MethodImplOptions.NoInlining)]
		private static void Save(OstatnioOtwarteDruki e)
		{
			// Starts as null so the finally block can still run when building the name fails;
			// File.Delete then throws and the error is ignored.
			string save = null;
			// Save catches nothing itself; its exceptions reach the callers' catch blocks.
			try
			{
				// Pobierz nazwę pliku tymczasowego (dla bezpieczeństwa przed przerwaniem serializacji)
				save = Path.Combine(Ustawienia.SciezkaTymczasowa, Guid.NewGuid().ToString() + ".ootemp");
				// The writer must be closed before File.Copy so the data is flushed and the
				// temporary file is not held open.
				using (TextWriter writer = new StreamWriter(save))
				{
					var serializer = new XmlSerializer(typeof (OstatnioOtwarteDruki));
					serializer.Serialize(writer, e);
				}
				// Skopiuj plik
				File.Copy(save, UstawieniaProgram.SciezkaOstatnioOtwarteDruki, true);
			}
			finally
			{
				try
				{
					// Usuń stary tymczasowy plik
					File.Delete(save);
				}
				catch{ /* Niekrytyczny błąd */ }
			}
		}

		#endregion

		#region ToObject

		/// <summary>
		///		Przekształca plik XML do obiektu
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static OstatnioOtwarteDruki ToObject()
		{
			// Any read or parse error yields an empty list, and the next Save overwrites the file
			// with only the newest change.
			try
			{
				// Zwróć nowy obiekt gdy plik nie istnieje
				if (!File.Exists(UstawieniaProgram.SciezkaOstatnioOtwarteDruki))
					return new OstatnioOtwarteDruki();
				// Zwróć deserializowany obiekt
				var serializer = new XmlSerializer(typeof(OstatnioOtwarteDruki));
				using (var reader = XmlReader.Create(UstawieniaProgram.SciezkaOstatnioOtwarteDruki, new XmlReaderSettings { IgnoreWhitespace = false }))
					return (OstatnioOtwarteDruki)serializer.Deserialize(reader);
			}
			catch
			{
				return new OstatnioOtwarteDruki();
			}
        }

        #endregion
    }
}
