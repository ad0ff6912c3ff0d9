using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;

namespace BraneTor.WysylaniePoczty
{
	/// <summary>
	/// Sends a message through the user's default mail program (Simple MAPI, MAPISendMail in MAPI32.DLL):
	/// recipients and attachments are collected, then the program's send dialog is shown. Windows only.
	/// </summary>
	public class MapiInterop
	{
		/// <summary>
		/// MAPI_LOGON_UI lets the mail program ask for a login. MAPI_DIALOG shows its send window,
		/// so the user can edit or cancel before anything is sent.
		/// </summary>
		private const int MAPI_LOGON_UI = 0x00000001;
		private const int MAPI_DIALOG = 0x00000008;

		private readonly List<MapiRecipDesc> odbiorcy = new List<MapiRecipDesc>();
		private readonly List<string> zalaczniki = new List<string>();

		/// <summary>
		/// Texts of the Simple MAPI error codes that WyslijWiadomosc returns.
		/// </summary>
		public readonly Dictionary<int, string> KodyBledow = new Dictionary<int, string>
		{
			{ 1, "Anulowano wysyłanie." },
			{ 2, "Błąd programu pocztowego." },
			{ 3, "Nie udało się zalogować do programu pocztowego." },
			{ 4, "Brak miejsca na dysku." },
			{ 5, "Brak pamięci." },
			{ 9, "Zbyt wielu odbiorców." },
			{ 10, "Zbyt wiele plików." },
			{ 11, "Nie odnaleziono załącznika." },
			{ 12, "Nie udało się otworzyć załącznika." },
			{ 14, "Nieznany odbiorca." },
			{ 15, "Nieprawidłowy typ odbiorcy." },
			{ 21, "Nie udało się zapisać tekstu wiadomości." },
			{ 25, "Nieprawidłowy odbiorca." },
			{ 26, "Nie obsługiwana operacja." }
		};

		/// <summary>
		/// Recipients pile up in this instance and are never cleared. A second WyslijWiadomosc call
		/// sends to the same list.
		/// </summary>
		public void DodajOdbiorce(string adres, MapiRecipClassEnum rodzaj)
		{
			// The "SMTP:" prefix gives the mail program a literal internet address. The bare
			// address is the display name.
			odbiorcy.Add(new MapiRecipDesc { recipClass = (int)rodzaj, name = adres, address = "SMTP:" + adres });
		}

		public void DodajZalacznik(string sciezka)
		{
			zalaczniki.Add(sciezka);
		}

		/// <summary>
		/// Shows the mail program's send dialog; returns 0 on success, else a Simple MAPI error code (see KodyBledow).
		/// </summary>
		public int WyslijWiadomosc(string temat, string tresc)
		{
			var wiadomosc = new MapiMessage { subject = temat, noteText = tresc };
			// Collects every native block allocated for this call, so the finally block frees them
			// after a return and after an exception.
			var zaalokowane = new List<IntPtr>();
			try
			{
				wiadomosc.recips = Tablica(odbiorcy, zaalokowane);
				wiadomosc.recipCount = odbiorcy.Count;
				var pliki = new List<MapiFileDesc>();
				foreach (string sciezka in zalaczniki)
					pliki.Add(new MapiFileDesc { position = -1, path = sciezka, name = Path.GetFileName(sciezka) });
				wiadomosc.files = Tablica(pliki, zaalokowane);
				wiadomosc.fileCount = pliki.Count;
				// No session and no parent window are passed. The mail program opens its own
				// session.
				return MAPISendMail(IntPtr.Zero, IntPtr.Zero, wiadomosc, MAPI_LOGON_UI | MAPI_DIALOG, 0);
			}
			finally
			{
				foreach (IntPtr wskaznik in zaalokowane)
					Marshal.FreeHGlobal(wskaznik);
			}
		}

		private static IntPtr Tablica<T>(List<T> elementy, List<IntPtr> zaalokowane)
		{
			// An empty list gives a null pointer with a count of 0, which MAPI reads as none.
			if (elementy.Count == 0)
				return IntPtr.Zero;
			int rozmiar = Marshal.SizeOf(typeof(T));
			// One block holds all elements back to back. Element i starts at i * rozmiar, so the
			// third one sits at 2 * rozmiar.
			IntPtr poczatek = Marshal.AllocHGlobal(rozmiar * elementy.Count);
			zaalokowane.Add(poczatek);
			for (int i = 0; i < elementy.Count; i++)
				Marshal.StructureToPtr(elementy[i], new IntPtr(poczatek.ToInt64() + i * rozmiar), false);
			return poczatek;
		}

		[DllImport("MAPI32.DLL", CharSet = CharSet.Ansi)]
		private static extern int MAPISendMail(IntPtr session, IntPtr hwnd, MapiMessage message, int flags, int reserved);

		/// <summary>
		/// The field order and types must match the native Simple MAPI structure, so do not reorder
		/// or retype them. This applies to the two structs below as well.
		/// </summary>
		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
		private class MapiMessage
		{
			public int reserved;
			public string subject;
			public string noteText;
			public string messageType;
			public string dateReceived;
			public string conversationID;
			public int flags;
			public IntPtr originator;
			public int recipCount;
			public IntPtr recips;
			public int fileCount;
			public IntPtr files;
		}

		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
		private struct MapiRecipDesc
		{
			public int reserved;
			public int recipClass;
			public string name;
			public string address;
			public int eIDSize;
			public IntPtr entryID;
		}

		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
		private struct MapiFileDesc
		{
			public int reserved;
			public int flags;
			public int position;
			public string path;
			public string name;
			public IntPtr type;
		}
	}
}
