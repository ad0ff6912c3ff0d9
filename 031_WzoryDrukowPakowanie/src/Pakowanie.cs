/*
 * Packs files into password-protected ZIP archives and unpacks them; on disk each archive is
 * stored with the password characters placed before the ZIP data. Each read first copies the
 * archive into a GUID-named .tmp file in KatalogTymczasowy, strips that prefix and only then opens
 * it with SharpZipLib. A write builds the new archive in a temp file, prepends the prefix and
 * copies the result over the target. Archive streams already held by the shared FileLocker are
 * reused and left open, while streams opened here are closed after copying, and extracted files
 * are handed to FileLocker so they stay locked.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading;
using ICSharpCode.SharpZipLib.Zip;
using StatusOperacji;
using Nordazo.FileSystemTools;
using ExceptionExtensionProject;
using OpenedFilesDetector;
using FileLockerProject;
using KonfiguracjaUzytkownikaProjekt;

namespace WzoryDrukowPakowanie
{
	/// <summary>
	/// The static haslo field has two roles: it is the ZIP password set on each opened archive, and
	/// it is also the marker written before the ZIP bytes on save and removed on load. Changing it
	/// therefore stops this class from reading archives saved earlier.
	/// </summary>
	public class Pakowanie
	{
		/// <summary>
		/// Ścieżka do katalogu tymczasowego, używanego do operacji na plikach zip.
		/// </summary>
		public string KatalogTymczasowy { get; private set; }

		/// <summary>
		/// Hasło archiwum.
		/// </summary>
		static private string haslo = "qrv89pt6b7m6p6b3r6j1g1p3";

		/// <summary>
		/// Stores the temporary directory used by every method and creates it if it is absent, so
		/// later temp files there do not fail for a missing folder.
		/// </summary>
		public Pakowanie(string katalog)
		{
			// ZipConstants.DefaultCodePage is a static SharpZipLib setting, so a non-zero code
			// page from the user configuration changes entry-name encoding for every zip operation
			// in the process, not just this instance. A missing configuration or a zero value
			// leaves the library default.
			if (KonfiguracjaUzytkownika.Instancja?.Ogolne is UstawieniaOgolne uo && uo.ZipCodePage != 0)
				ZipConstants.DefaultCodePage = uo.ZipCodePage;

			this.KatalogTymczasowy = katalog;

			if (!Directory.Exists(this.KatalogTymczasowy))
				Directory.CreateDirectory(this.KatalogTymczasowy);
		}

		/// <summary>
		/// Pakowanie plików do archiwum
		/// </summary>
		/// <param name="sciezkaZrodlowa">Ścieżka w której znajdują się pliki do spakowania</param>
		/// <param name="sciezkaDocelowa">Ścieżka pod którą zostanie zapisane archiwum</param>
		/// <returns>Status operacji</returns>
		public Status Spakuj(string sciezkaZrodlowa, string sciezkaDocelowa)
		{
			// Same as the three-argument overload, with nothing to delete from the archive.
			return this.Spakuj(sciezkaZrodlowa, sciezkaDocelowa, null);
		}

		/// <summary>
		/// Pakowanie plików do archiwum
		/// </summary>
		/// <param name="sciezkaZrodlowa">Ścieżka w której znajdują się pliki do spakowania</param>
		/// <param name="sciezkaDocelowa">Ścieżka pod którą zostanie zapisane archiwum</param>
		/// <param name="filePathsToDelete">Pliki, które mają zostać usunięte z archiwum</param>
		/// <returns>Status operacji</returns>
		public Status Spakuj(string sciezkaZrodlowa, string sciezkaDocelowa, List<string> filePathsToDelete)
		{
			string directoryPathToSkip;
			IEnumerable<string> filePathsToPack;
			// File.GetAttributes throws for a path that does not exist, and that exception leaves
			// Spakuj directly instead of becoming a failed Status.
			if (this.IsDirectory(sciezkaZrodlowa))
			{
				// For a directory, every file below it is packed and the directory itself is cut
				// off the entry names. For example, source C:\wzory with file C:\wzory\a\b.txt
				// gives the entry a/b.txt.
				directoryPathToSkip = sciezkaZrodlowa;
				filePathsToPack = FileSystemTool.GetAllFiles(sciezkaZrodlowa);
			}
			else
			{
				// For a single file, its parent folder is the part skipped, so the entry is just
				// the file name at the archive root.
				directoryPathToSkip = Path.GetDirectoryName(sciezkaZrodlowa);
				filePathsToPack = new List<string>(){ sciezkaZrodlowa };
			}

			// The target archive is updated rather than rebuilt, so entries not named here are
			// kept.
			return this.UpdateZip(sciezkaDocelowa, filePathsToPack, filePathsToDelete, directoryPathToSkip);
		}

		/// <summary>
		/// Dopisuje znaki hasła archiwum na początku pliku
		/// </summary>
		/// <param name="scieka_docelowa">Ścieżka do pliku</param>
		private void DodajPlikDoArchiwum(string scieka_docelowa)
		{
			// Produces the stored form of an archive. A new temp file receives the password
			// characters followed by the whole original content, and that file is then copied over
			// the original. UpdateZip calls this after CommitUpdate, and the prefix-stripping
			// method below reverses it.
			string plik_tmp = Path.Combine(this.KatalogTymczasowy, Guid.NewGuid().ToString() + ".tmp");

			try
			{
				using (Stream strumien_zapisu = this.PobierzStrumien(scieka_docelowa))
				{
					using (BinaryReader czytnik_strumienia = new BinaryReader(strumien_zapisu))
					using (FileStream strumien_suma_kontrolna = new FileStream(plik_tmp, FileMode.Append, FileAccess.Write, FileShare.None))
					using (BinaryWriter pisarz_strumienia = new BinaryWriter(strumien_suma_kontrolna))
					{
						pisarz_strumienia.Write(haslo.ToCharArray());
						// The whole file is read into memory in one call, with its length cast to
						// int.
						pisarz_strumienia.Write(czytnik_strumienia.ReadBytes((int)czytnik_strumienia.BaseStream.Length));
					}
					File.Copy(plik_tmp, scieka_docelowa, true);
				}
			}
			finally
			{
				// The temp file is removed whether or not the rewrite succeeded.
				if (File.Exists(plik_tmp))
					File.Delete(plik_tmp);
			}
		}

		/// <summary>
		/// Usuwa znaki hasła archiwum z początku pliku, jeśli się tam znajdują.
		/// </summary>
		/// <param name="scieka_zrodlowa">Ścieżka do pliku</param>
		private void SprawdzCzyJestSumaKontrolnaIPrzeniesNaKoniecHaslaArchiwum(string scieka_zrodlowa)
		{
			// Reverses DodajPlikDoArchiwum. The file is copied to a temp file in blocks of the
			// password's length, dropping only the first block when it reads as the password, and
			// the result is then copied back over the source. A file without the prefix comes back
			// unchanged.
			string plik_tmp = Path.Combine(this.KatalogTymczasowy, Guid.NewGuid().ToString() + ".tmp");

			try
			{
				using (Stream plik_odczytu = this.PobierzStrumien(scieka_zrodlowa))
				using (FileStream strumien_zapisu = new FileStream(plik_tmp, FileMode.CreateNew, FileAccess.Write, FileShare.None))
				using (BinaryWriter pisarz_strumienia = new BinaryWriter(strumien_zapisu))
				using (BinaryReader czytnik_strumienia = new BinaryReader(plik_odczytu))
				{
					int licznik = 0;
					byte[] blok_wieloznaczny;
					int rozmiar_strumienia = (int)czytnik_strumienia.BaseStream.Length;

					while (licznik < rozmiar_strumienia)
					{
						// Blocks are as long as the password in characters, and the last one may
						// be shorter. For example, a 10-character password and a 25-byte file give
						// blocks of 10, 10 and 5 bytes.
						blok_wieloznaczny = czytnik_strumienia.ReadBytes(haslo.ToCharArray().Length);

						// Only the block at offset zero is compared, decoded with
						// Encoding.Default; a matching block later in the file is kept.
						if (licznik != 0 || Encoding.Default.GetString(blok_wieloznaczny) != haslo)
							pisarz_strumienia.Write(blok_wieloznaczny);

						licznik += blok_wieloznaczny.Length;
					}
				}

				// The temp copy replaces the source only after the using blocks have closed both
				// streams.
				File.Copy(plik_tmp, scieka_zrodlowa, true);
			}
			finally
			{
				if (File.Exists(plik_tmp))
					File.Delete(plik_tmp);
			}
		}

		/// <summary>
		/// Used by Spakuj to choose between packing a folder tree and packing a single file.
		/// </summary>
		private bool IsDirectory(string path)
		{
			return File.GetAttributes(path).HasFlag(FileAttributes.Directory);
		}

		/// <summary>
		/// Tells whether a full path lies under katalog, by a prefix comparison that ignores case.
		/// katalog is resolved to a full path with a trailing separator, so for C:\out the path
		/// C:\out\a.txt passes while C:\outside\a.txt does not. A null or empty katalog means the
		/// current directory.
		/// </summary>
		private static bool CzyWewnatrzKatalogu(string pelnaSciezka, string katalog)
		{
			string bazowy = Path.GetFullPath(string.IsNullOrEmpty(katalog) ? "." : katalog);
			if (!bazowy.EndsWith(Path.DirectorySeparatorChar.ToString()))
				bazowy += Path.DirectorySeparatorChar;
			return pelnaSciezka.StartsWith(bazowy, StringComparison.OrdinalIgnoreCase);
		}

		/// <summary>
		/// Rozpakowuje pliki z archiwum zip
		/// </summary>
		/// <param name="sciezkaZrodlowa">Ścieżka do archiwum zip</param>
		/// <param name="sciezkaWynikowa">Ścieżka pod którą zostaną rozpakowane pliki</param>
		/// <returns>Status operacji</returns>
		public Status Wypakuj(string sciezkaZrodlowa, string sciezkaWynikowa)
		{
			// Extracts every file entry into sciezkaWynikowa, keeping the entries' relative paths.
			// SharpZipLib only ever opens the stripped temp copy, never the original archive.
			Status status = new Status(true);
			string nazwa_pliku_tymczasowego = Path.Combine(this.KatalogTymczasowy, Guid.NewGuid().ToString() + ".tmp");

			try
			{
				using (var plik_docelowy = File.Create(nazwa_pliku_tymczasowego))
				{
					// A stream that FileLocker already holds for this archive is reused. Only when
					// it has none is the file opened here, and zmiennaKontrolna then records that
					// this method must close it.
					FileStream strumienPliku = FileLocker.Instancja.GetFileStream(sciezkaZrodlowa);
					bool zmiennaKontrolna = false;

					if (strumienPliku == null)
					{
						strumienPliku = this.PobierzStrumien(sciezkaZrodlowa);
						zmiennaKontrolna = true;
					}

					if (strumienPliku != null)
						strumienPliku.CopyTo(plik_docelowy);

					// A stream owned by FileLocker is left open so its lock stays in place.
					if (zmiennaKontrolna && strumienPliku != null)
						strumienPliku.Close();
				}

				// Clears any read-only flag so the in-place rewrite that strips the prefix can
				// overwrite the temp file.
				File.SetAttributes(nazwa_pliku_tymczasowego, File.GetAttributes(nazwa_pliku_tymczasowego) & ~FileAttributes.ReadOnly);

				SprawdzCzyJestSumaKontrolnaIPrzeniesNaKoniecHaslaArchiwum(nazwa_pliku_tymczasowego);

				using (var plik_archiwum = new ZipFile(nazwa_pliku_tymczasowego))
				{
					// The password is set before any entry is read so SharpZipLib can decrypt the
					// entries.
					plik_archiwum.Password = haslo;

					// Directory entries are skipped; their folders are created when files inside
					// them are extracted.
					foreach (ZipEntry element_pliku_archiwum in plik_archiwum)
						if (element_pliku_archiwum.IsFile)
							RozpakujEntryZArchiwum(plik_archiwum, element_pliku_archiwum, sciezkaWynikowa);

					plik_archiwum.Close();
				}
			}
			catch (Exception ex)
			{
				// Any failure ends extraction and is reported in the Status, including an entry
				// that points outside the target folder. Files already written stay on disk.
				status.Success = false;
				status.Message = ex.Message;
				status.Details = ExceptionExtension.ErrorInfo(ex);
			}
			finally
			{
				// The temp copy is deleted on success and on failure alike.
				if (File.Exists(nazwa_pliku_tymczasowego))
					File.Delete(nazwa_pliku_tymczasowego);
			}

			return status;
		}

		/// <summary>
		/// Metoda służy do wypakowania podanego pliku, z danego archiwum zip
		/// </summary>
		/// <param name="sciezkaDoPliku">Ścieżka pliku do wzięcia z zip-a</param>
		/// <param name="sciezkaDoArchiwum">Ścieżka archiwum zip</param>
		/// <param name="sciezkaWynikowa">Ścieżka gdzie ma być wypakowany plik</param>
		/// <returns>Obiekt status, informujący o powodzeniu bądź porażce operacji</returns>
		public Status WypakujPlik(string sciezkaDoPliku, string sciezkaDoArchiwum, string sciezkaWynikowa)
		{
			// Extracts one entry, found by its path inside the archive, using the same temp copy
			// and prefix stripping as Wypakuj.
			Status status = new Status(true);

			string plik_docelowy = Path.Combine(this.KatalogTymczasowy, Guid.NewGuid().ToString() + ".tmp");
			// CleanName puts the requested path into zip entry form (for example, forward slashes
			// and no drive) so it can match the stored names.
			sciezkaDoPliku = ZipEntry.CleanName(sciezkaDoPliku);

			try
			{
				using (var stream_do_zrodlowego = File.Create(plik_docelowy))
				{
					FileStream strumienPliku = FileLocker.Instancja.GetFileStream(sciezkaDoArchiwum);
					bool zmiennaKontrolna = false;

					if (strumienPliku == null)
					{
						strumienPliku = this.PobierzStrumien(sciezkaDoArchiwum);
						zmiennaKontrolna = true;
					}

					if (strumienPliku != null)
						strumienPliku.CopyTo(stream_do_zrodlowego);

					if (zmiennaKontrolna && strumienPliku != null)
						strumienPliku.Close();
				}

				File.SetAttributes(plik_docelowy, File.GetAttributes(plik_docelowy) & ~FileAttributes.ReadOnly);

				SprawdzCzyJestSumaKontrolnaIPrzeniesNaKoniecHaslaArchiwum(plik_docelowy);

				using (ZipFile plik_archiwum = new ZipFile(plik_docelowy))
				{
					plik_archiwum.Password = haslo;

					// The lookup ignores case. When no entry matches, nothing is written and the
					// Status still reports success.
					var plik_w_archiwum = plik_archiwum.FindEntry(sciezkaDoPliku, true);
					if (plik_w_archiwum >= 0)
					{
						var entry = plik_archiwum[plik_w_archiwum];
						RozpakujEntryZArchiwum(plik_archiwum, entry, sciezkaWynikowa);
					}

					plik_archiwum.Close();
				}
			}
			catch (Exception ex)
			{
				status.Details = ExceptionExtension.ErrorInfo(ex);
				status.Success = false;
				status.Message = ex.Message;
			}
			finally
			{
				if (File.Exists(plik_docelowy))
					File.Delete(plik_docelowy);
			}

			return status;
		}

		/// <summary>
		/// Metoda służy do wypakowania podanego folderu wraz z całą jego hierarchią, z danego pliku zip
		/// </summary>
		/// <param name="sciezkaDoKatalogu">Ścieżka katalogu do wzięcia z zip-a</param>
		/// <param name="sciezkaDoArchiwum">Ścieżka archiwum zip</param>
		/// <param name="sciezkaWynikowa">Ścieżka gdzie mają być wypakowane pliki</param>
		/// <returns>Obiekt status, informujący o powodzeniu bądź porażce operacji</returns>
		public Status WypakujKatalog(string sciezkaDoKatalogu, string sciezkaDoArchiwum, string sciezkaWynikowa)
		{
			// Extracts every file whose directory inside the archive starts with the given folder
			// path, so subfolders are included; full entry paths are kept under sciezkaWynikowa.
			Status status = new Status(true);
			string nazwaPlikuTymczasowego = Path.Combine(this.KatalogTymczasowy, Guid.NewGuid().ToString() + ".tmp");
			sciezkaDoKatalogu = ZipEntry.CleanName(sciezkaDoKatalogu);

			try
			{
				using (var plikDocelowy = File.Create(nazwaPlikuTymczasowego))
				{
					FileStream strumienPliku = FileLocker.Instancja.GetFileStream(sciezkaDoArchiwum);
					bool zmiennaKontrolna = false;

					if (strumienPliku == null)
					{
						strumienPliku = this.PobierzStrumien(sciezkaDoArchiwum);
						zmiennaKontrolna = true;
					}

					if (strumienPliku != null)
						strumienPliku.CopyTo(plikDocelowy);

					if (zmiennaKontrolna && strumienPliku != null)
						strumienPliku.Close();
				}

				File.SetAttributes(nazwaPlikuTymczasowego, File.GetAttributes(nazwaPlikuTymczasowego) & ~FileAttributes.ReadOnly);

				this.SprawdzCzyJestSumaKontrolnaIPrzeniesNaKoniecHaslaArchiwum(nazwaPlikuTymczasowego);

				using (var plikArchiwum = new ZipFile(nazwaPlikuTymczasowego))
				{
					plikArchiwum.Password = haslo;
					// The enumerator is walked by hand so the finally block can dispose of it even
					// if an extraction throws.
					var plikiWArchiwum = plikArchiwum.GetEnumerator();

					try
					{
						while (plikiWArchiwum.MoveNext())
						{
							var entry = (ZipEntry)plikiWArchiwum.Current;

							// The match is a plain case-sensitive string prefix on the cleaned
							// entry directory. A request for wz also takes files from wzory, and
							// root files, whose directory is empty, match only an empty request.
							if (entry.IsFile && ZipEntry.CleanName(Path.GetDirectoryName(entry.Name)).StartsWith(sciezkaDoKatalogu))
								RozpakujEntryZArchiwum(plikArchiwum, entry, sciezkaWynikowa);
						}
					}
					finally
					{
						var doZwolnienia = plikiWArchiwum as IDisposable;
						if (doZwolnienia != null)
							doZwolnienia.Dispose();
					}

					plikArchiwum.Close();
				}
			}
			catch (Exception ex)
			{
				status.Success = false;
				status.Message = ex.Message;
				status.Details = ExceptionExtension.ErrorInfo(ex);
			}
			finally
			{
				if (File.Exists(nazwaPlikuTymczasowego))
					File.Delete(nazwaPlikuTymczasowego);
			}

			return status;
		}

		/// <summary>
		/// Metoda wypakowuje plik z archiwum i blokuje go do odczytu
		/// </summary>
		/// <param name="plik_archiwalny">Zip</param>
		/// <param name="zawartosc_pliku_archiwalnego">Obiekt</param>
		/// <param name="scieka_wynikowa">Scieżka wynikowa gdzie ma być zapisany plik</param>
		private void RozpakujEntryZArchiwum(ZipFile plik_archiwalny, ZipEntry zawartosc_pliku_archiwalnego, string scieka_wynikowa)
		{
			// Builds the entry path relative to scieka_wynikowa. A rooted name loses its root, so
			// C:\dir\f.txt becomes dir\f.txt.
			string scieka = string.Empty;
			if (Path.IsPathRooted(zawartosc_pliku_archiwalnego.Name))
			{
				string bez_korzenia = Path.GetPathRoot(zawartosc_pliku_archiwalnego.Name);
				bez_korzenia = zawartosc_pliku_archiwalnego.Name.Substring(bez_korzenia.Length);
				scieka = Path.Combine(Path.GetDirectoryName(bez_korzenia), Path.GetFileName(zawartosc_pliku_archiwalnego.Name));
			}
			else
				scieka = zawartosc_pliku_archiwalnego.Name;

			var scieka_docelowa = Path.Combine(scieka_wynikowa, scieka);
			string pelna_scieka_docelowa = Path.GetFullPath(scieka_docelowa);

			// Rejects any entry whose resolved full path falls outside scieka_wynikowa, such as
			// one with ..\ segments. The exception reaches the caller's catch and becomes a failed
			// Status.
			if (scieka.Length > 0 && !CzyWewnatrzKatalogu(pelna_scieka_docelowa, scieka_wynikowa))
				throw new InvalidOperationException("Ścieżka elementu archiwum wskazuje poza katalog docelowy: " + zawartosc_pliku_archiwalnego.Name);

			// The parent folder of the resolved target is created first so File.Create does not
			// fail for a missing directory.
			string nazwa_katalogu = Path.GetDirectoryName(pelna_scieka_docelowa);

			if (Directory.Exists(nazwa_katalogu) == false)
				Directory.CreateDirectory(nazwa_katalogu);

			// An entry with an empty name produces no file.
			if (scieka.Length > 0)
			{
				//tworzymy plik docelowy
				using (var docelowyPlik = File.Create(scieka_docelowa))
				{
					// A zero-length entry yields an empty file. Otherwise, a buffer of the whole
					// uncompressed size is filled from the entry's decrypting input stream.
					if (zawartosc_pliku_archiwalnego.Size > 0)
					{
						byte[] blok_wieloznaczny = new byte[zawartosc_pliku_archiwalnego.Size];

						//wczytujemy zawartość pliku do bloku wieloznacznego
						plik_archiwalny.GetInputStream(zawartosc_pliku_archiwalnego).Read(blok_wieloznaczny, 0, blok_wieloznaczny.Length);
						//zapisujemy zawartość do pliku
						docelowyPlik.Write(blok_wieloznaczny, 0, blok_wieloznaczny.Length);
					}
				}

				// A failure to copy the entry timestamp onto the file is ignored, because the
				// content is already written.
				try
				{
					File.SetLastWriteTime(scieka_docelowa, zawartosc_pliku_archiwalnego.DateTime);
				}
				catch { }

				// The extracted file is locked by FileLocker, reusing its existing stream or
				// passing it one opened here, so the file stays open after this method returns.
				FileStream strumien = FileLocker.Instancja.GetFileStream(scieka_docelowa);

				if (strumien == null)
					strumien = this.PobierzStrumien(scieka_docelowa);

				FileLocker.Instancja.LockFileStream(strumien);
			}
		}

		/// <summary>
		/// Metoda zwracająca informacje o plikach, znajdujących się w archiwum zip
		/// </summary>
		/// <param name="pathToZipFile">Ścieżka do archiwum zip</param>
		/// <param name="pathToTheFolderInsideZip">Ścieżka do folderu, zawierającego pliki do pobrania</param>
		/// <returns>Lista ścieżek plików, znajdujących się w archiwum</returns>
		public IEnumerable<string> GetDirectoryFiles(string pathToZipFile, string pathToTheFolderInsideZip)
		{
			// Lists the names of file entries whose directory starts with the given folder path,
			// matched the same way as in WypakujKatalog.
			List<string> filesInsideArchive = new List<string>();
			var sciezka_pliku_tymczasowego = Path.Combine(this.KatalogTymczasowy, Guid.NewGuid().ToString() + ".tmp");
			pathToTheFolderInsideZip = ZipEntry.CleanName(pathToTheFolderInsideZip);

			try
			{
				using (var plik = File.Create(sciezka_pliku_tymczasowego))
				{
					FileStream strumienPliku = FileLocker.Instancja.GetFileStream(pathToZipFile);
					bool zmiennaKontrolna = false;

					if (strumienPliku == null)
					{
						strumienPliku = this.PobierzStrumien(pathToZipFile);
						zmiennaKontrolna = true;
					}

					if (strumienPliku != null)
						strumienPliku.CopyTo(plik);

					if (zmiennaKontrolna && strumienPliku != null)
						strumienPliku.Close();
				}

				File.SetAttributes(sciezka_pliku_tymczasowego, File.GetAttributes(sciezka_pliku_tymczasowego) & ~FileAttributes.ReadOnly);

				this.SprawdzCzyJestSumaKontrolnaIPrzeniesNaKoniecHaslaArchiwum(sciezka_pliku_tymczasowego);

				using (var archiwum = new ZipFile(sciezka_pliku_tymczasowego))
				{
					archiwum.Password = haslo;

					// Names are returned exactly as stored in the archive, without being cleaned
					// or made relative.
					foreach (ZipEntry entry in archiwum)
						if (entry.IsFile && ZipEntry.CleanName(Path.GetDirectoryName(entry.Name)).StartsWith(pathToTheFolderInsideZip))
							filesInsideArchive.Add(entry.Name);

					archiwum.Close();
				}
			}
			catch { }
			finally
			{
				if (File.Exists(sciezka_pliku_tymczasowego))
					File.Delete(sciezka_pliku_tymczasowego);
			}

			// Errors are swallowed, so an unreadable or missing archive yields an empty list or
			// the names gathered before the error.
			return filesInsideArchive;
		}

		/// <summary>
		/// Metoda aktualizująca archiwum. Nie wyciaga calosci archiwum, tylko aktualizuje go tym co dostanie na wejściu.
		/// </summary>
		/// <param name="pathToZipFile">Ścieżka do archiwum</param>
		/// <param name="filePathsToPack">Pliki które mają być spakowane</param>
		/// <param name="filePathsToDelete">Pliki które mają być usunięte z archiwum</param>
		/// <param name="directoryPathToSkip">Katalog, który zostanie pominięty przy pakowaniu plików</param>
		/// <returns>Status operacji</returns>
		public Status UpdateZip(string pathToZipFile, IEnumerable<string> filePathsToPack, IEnumerable<string> filePathsToDelete, string directoryPathToSkip)
		{
			// Applies deletions and additions without extracting the archive. The current archive
			// is copied to a temp file and stripped, then edited in one SharpZipLib update. The
			// prefix is then added back and the file copied over the original; a missing archive
			// is created from scratch.
			Status status = new Status(true);
			FileStream existingZip = FileLocker.Instancja.GetFileStream(pathToZipFile);
			// If FileLocker held the archive before the call, the finally block locks it again
			// whatever the outcome, so callers keep their lock.
			bool zipWasLocked = existingZip != null;

			// With nothing to add or delete, the archive is left untouched and success is
			// returned.
			if ((filePathsToPack != null && filePathsToPack.Any()) || (filePathsToDelete != null && filePathsToDelete.Any()))
			{
				string pathToTempZip = Path.Combine(this.KatalogTymczasowy, Guid.NewGuid().ToString() + ".tmp");

				try
				{
					ZipFile zip = null;

					// Creates the target folder so the final File.Copy can write the archive
					// there.
					if (!Directory.Exists(Path.GetDirectoryName(pathToZipFile)))
						Directory.CreateDirectory(Path.GetDirectoryName(pathToZipFile));

					if (File.Exists(pathToZipFile))
					{
						using (var plik = File.Create(pathToTempZip))
						{
							FileStream strumienPliku = FileLocker.Instancja.GetFileStream(pathToZipFile);
							bool zmiennaKontrolna = false;

							if (strumienPliku == null)
							{
								strumienPliku = this.PobierzStrumien(pathToZipFile);
								zmiennaKontrolna = true;
							}

							if (strumienPliku != null)
								strumienPliku.CopyTo(plik);

							if (zmiennaKontrolna && strumienPliku != null)
								strumienPliku.Close();
						}

						// The prefix has to be removed before SharpZipLib can recognise the temp
						// copy as a zip file.
						this.SprawdzCzyJestSumaKontrolnaIPrzeniesNaKoniecHaslaArchiwum(pathToTempZip);
						zip = new ZipFile(pathToTempZip);
					}
					else
						zip = ZipFile.Create(pathToTempZip);

					using (zip)
					{
						zip.Password = haslo;
						// All deletes and adds are queued between BeginUpdate and CommitUpdate and
						// written to the temp archive in one step.
						zip.BeginUpdate();
						// This is the number of characters cut from each path to make an entry
						// name: the skip folder plus one separator. C:\wzory (8 characters) gives
						// 9, so C:\wzory\a\b.txt becomes a\b.txt and, after CleanName, a/b.txt.
						// C:\wzory\ with its trailing backslash also gives 9.
						var pathPrefixLength = directoryPathToSkip.Length + (directoryPathToSkip.EndsWith(@"\") ? 0 : 1);

						//usuwanie plików
						if (filePathsToDelete != null && filePathsToDelete.Any())
							foreach (string filePath in filePathsToDelete)
							{
								// Paths to delete go through the same conversion, so they are
								// expected to lie under directoryPathToSkip. Names not found in
								// the archive are skipped.
								var pliki = ZipEntry.CleanName(filePath.Substring(pathPrefixLength));

								if (zip.FindEntry(pliki, true) >= 0)
									zip.Delete(pliki);
							}

						//pakowanie plików
						if (filePathsToPack != null && filePathsToPack.Any())
							foreach (string filePath in filePathsToPack)
								zip.Add(filePath, ZipEntry.CleanName(filePath.Substring(pathPrefixLength)));

						zip.CommitUpdate();
						zip.Close();
					}

					// Puts the password prefix back on the finished temp archive, giving it the
					// stored form that the read methods expect.
					this.DodajPlikDoArchiwum(pathToTempZip);//dopisuje znaki hasła na początku pliku zip

					// FileLocker's stream on the target is released first, because its lock would
					// otherwise stop File.Copy from overwriting the archive.
					if (existingZip != null)
						FileLocker.Instancja.UnlockFileStream(existingZip);

					File.Copy(pathToTempZip, pathToZipFile, true);
				}
				catch (Exception ex)
				{
					// An error before the final copy leaves the original archive unchanged. Only
					// Success and Message are set here.
					status.Success = false;
					status.Message = ex.Message;
				}
				finally
				{
					if (zipWasLocked)
						FileLocker.Instancja.LockFileStream(pathToZipFile, FileMode.Open, FileAccess.ReadWrite, FileShare.Read);

					if (File.Exists(pathToTempZip))
						File.Delete(pathToTempZip);
				}
			}

			return status;
		}

		/// <summary>
		/// Otwiera plik do odczytu, ponawiając próbę przy niepowodzeniu. Gdy pliku nie da się otworzyć, wyrzuca wyjątek "InvalidOperationException" z listą procesów używających pliku
		/// </summary>
		/// <param name="plik">Ścieżka pliku</param>
		/// <returns>Stream pliku otwarty do odczytu</returns>
		private FileStream PobierzStrumien(string plik)
		{
			// The exception text starts with the last failure's message, then a fixed note, then
			// either the processes found holding the file or a generic line.
			string exeptions = string.Empty;
			Exception lastException = null;

			// Each failed attempt, including the fifth, waits 500 ms, so giving up takes about 2.5
			// seconds.
			for (int exceptionCounter = 0; exceptionCounter < 5; exceptionCounter++)
			{
				try
				{
					return File.OpenRead(plik);
				}
				catch (Exception ex)
				{
					lastException = ex;
					Thread.Sleep(500);
				}
			}

			if (lastException != null)
				exeptions = lastException.Message;

			exeptions = exeptions + Environment.NewLine + Environment.NewLine + "Nie można otworzyć pliku do odczytu.";

			// The lookup runs only after all attempts have failed, so it lists the processes
			// holding the file at that moment.
			var pliki_powodujace_blokade = OpenedFilesDetector.OpenedFilesDetector.GetProcessesUsingFile(plik);

			if (pliki_powodujace_blokade != null && pliki_powodujace_blokade.Any())
			{
				exeptions = exeptions + Environment.NewLine + Environment.NewLine;

				// The wording is singular or plural depending on whether one process or several
				// were found.
				if (pliki_powodujace_blokade.Count == 1)
					exeptions += "Plik jest używany przez proces";
				else
					exeptions += "Plik jest używany przez procesy";

				exeptions += ":" + Environment.NewLine;

				var sb = new StringBuilder(exeptions);

				// Adds one line per blocking process, with its name and id.
				foreach (var blokujace in pliki_powodujace_blokade)
					sb.AppendLine($"Nazwa procesu: {blokujace.ProcessName}; Nr procesu: {blokujace.Id}");

				exeptions = sb.ToString();
			}
			else
				exeptions = exeptions + Environment.NewLine + Environment.NewLine + "Błąd pliku do odczytu";

			throw new InvalidOperationException(exeptions);
		}
	}
}
