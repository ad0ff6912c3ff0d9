/*
 * Gives a form's calculation scripts a shared set of helpers: message boxes and questions owned by
 * the current WPF window, amounts written as words, rounding, access to the form's controls, and
 * handling of external attachments on the package's base form. The constructor builds the data
 * helpers and a repository factory over the shared NHibernate session manager. Nothing here
 * assigns druk or FormsProvider, so they must be set before the members that read them. Every
 * attachment call goes through GetBaseFormFromPackage, which returns a Status that the caller
 * checks before using the form. The balance-sheet column question can be answered once and
 * remembered in Ustawienia, so later calls skip the dialog.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using System.Windows;
using BazaKontrahentowProject;
using BazaKontrahentowProject.DAL;
using BazaKontrahentowProject.Proxy;
using DostawcaDrukowProject.Calculations.Helpers;
using DostawcaDrukowProject.Calculations.Interfaces;
using DostawcaDrukowProject.Entities;
using DrukProject;
using DrukProject.ElectronicFinancialStatements.Enums;
using DrukProject.ExternalAttachments.Entities;
using DrukProject.ExternalAttachments.Texts;
using DrukProject.Interfejsy;
using DrukProject.Proxy;
using ElectronicFinancialStatementsManageAdditionalInformation.Views;
using GenerowanieAssemblyWpfKomunikaty.Windows;
using KwotaZapisSlownyProject;
using StatusOperacji;
using WPFMessages;
using WPFMessages.Entities;
using WPFMessages.Enums;
using WzoryDrukowUstawienia;
using WzoryDrukowUstawienia.Enums;

namespace DostawcaDrukowProject.Calculations
{
	/// <summary>
	/// Deriving from MarshalByRefObject lets callers in another application domain use an instance
	/// through a proxy rather than a copy.
	/// </summary>
	public abstract class CalculationsBaseClass : MarshalByRefObject
	{
		/// <summary>
		/// Pole, KontrolkaDruk and GetBaseFormFromPackage all dereference this field, so each of
		/// them throws if it is still null.
		/// </summary>
		protected Druk druk;
		/// <summary>
		/// Informacja reads LoadPackagesInSilentMode from this provider, and the attachment methods
		/// ask it for the base form and the forms container, so it must be set first.
		/// </summary>
		protected ICalculationsFormsProvider FormsProvider { get; set; }
		protected IFormsDataValidator FormsDataValidator { get; set; }
		protected IFormsDataConverter FormsDataConverter { get; set; }
		protected IFormsDataManipulator FormsDataManipulator { get; set; }
		protected KwotaZapisSlowny KwotaZapisSlowny { get; set; }
		protected Boolean LicenseIsCommercial { get; set; }
		protected ZestawienieJPKFAProxy ZestawienieJPKFAProxy { get; set; }
		protected Dictionary<TypeOfCalculationsUnit, String> FinancialStatementSchemaFileNames { get; set; }
		/// <summary>
		/// The setter is private, so the factory created in the constructor is the only instance
		/// this class ever holds.
		/// </summary>
		protected DbRepositoriesFactory DbRepositoriesFactory { get; private set; }
		protected ApplicationInfo ApplicationInfo { get; set; }

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected CalculationsBaseClass()
		{
			FormsDataManipulator = new FormsDataManipulator();
			FormsDataConverter = new FormsDataConverter();
			FinancialStatementSchemaFileNames = new Dictionary<TypeOfCalculationsUnit, String>();
			DbRepositoriesFactory = new DbRepositoriesFactory(NHibernateSessionManager.Instance);
			KwotaZapisSlowny = new KwotaZapisSlowny();
			FormsDataValidator = new FormsDataValidator();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public BilansImportKolumnaOdpowiedz BilansImportKolumnyPytanie()
		{
			return BilansImportKolumnyPytanie(false, string.Empty);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public BilansImportKolumnaOdpowiedz BilansImportKolumnyPytanie(String formName)
		{
			return BilansImportKolumnyPytanie(false, formName);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public BilansImportKolumnaOdpowiedz BilansImportKolumnyPytanie(Boolean pokazOpcjeNiePokazujWiecej)
		{
			return BilansImportKolumnyPytanie(pokazOpcjeNiePokazujWiecej, string.Empty);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public BilansImportKolumnaOdpowiedz BilansImportKolumnyPytanie(Boolean pokazOpcjeNiePokazujWiecej, String formName)
		{
			BilansImportKolumnaOdpowiedz odpowiedz;

			// An answer is stored here only when the user ticks "same answer for the rest", so
			// once that happens every overload returns it without showing the dialog again.
			if (Ustawienia.BilansImportKolumnaOdpowiedzZapamietana != null)
				return Ustawienia.BilansImportKolumnaOdpowiedzZapamietana.Value;

			// The dialog is owned by the active window, or by the main window if none is active;
			// with no current Application both are null and the dialog opens without an owner.
			var window = System.Windows.Application.Current?.Windows.OfType<Window>().FirstOrDefault(x => x.IsActive);
			var okno = new OknoPytanieBilansImportKolumny(pokazOpcjeNiePokazujWiecej, formName);

			if (window == null)
				window = System.Windows.Application.Current?.MainWindow;

			okno.Owner = window;

			okno.ShowDialog();

			odpowiedz = okno.Odpowiedz;

			// The answer is returned even when it is not remembered, so without the tick the next
			// call asks again.
			if (okno.OdpowiedzTakaSamaDlaPozostalych)
				Ustawienia.BilansImportKolumnaOdpowiedzZapamietana = okno.Odpowiedz;

			return odpowiedz;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public List<String> TekstLinie(String tekst, Int32 dlugosc)
		{
			return FormsDataManipulator.TekstLinie(tekst, dlugosc);
		}

		/// <summary>
		/// Away-from-zero rounding moves midpoints outward: 2.345 to 2 places gives 2.35 and -2.345
		/// gives -2.35, whereas Math.Round's default banker's rounding would give 2.34 and -2.34.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public Decimal MyRound(Decimal liczba, Int32 liczbamiejsc)
		{
			return Math.Round(liczba, liczbamiejsc, MidpointRounding.AwayFromZero);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void Informacja(String tresc)
		{
			// Only this message is muted in silent mode; Pytanie and Blad still show their
			// dialogs.
			if (FormsProvider.LoadPackagesInSilentMode)
				return;

			WPFMessages.Information.Show(tresc, System.Windows.Application.Current?.MainWindow);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public Boolean? Pytanie(String tresc)
		{
			Boolean? odpowiedz = null;

			var wynik = WPFMessages.Question.Show(tresc, System.Windows.Application.Current?.MainWindow);

			switch (wynik.ResponseEnum)
			{
				// Cancel leaves the result null, the same as any other response that is not Yes
				// or No.
				case ResponseEnum.Yes: odpowiedz = true; break;
				case ResponseEnum.Cancel: odpowiedz = null; break;
				case ResponseEnum.No: odpowiedz = false; break;
			}

			return odpowiedz;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void Blad(String tresc)
		{
			String tekst = tresc;
			WPFMessages.Error.Show(tekst, System.Windows.Application.Current?.MainWindow);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void Blad(String tresc, String szczegoly)
		{
			WPFMessages.Error.Show(tresc, szczegoly, System.Windows.Application.Current?.MainWindow);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public String KwotaSlownie(Decimal kwota)
		{
			return KwotaZapisSlowny.Slownie(kwota);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public DrukProject.Proxy.KontrolkaProxy Pole(String id)
		{
			return druk.Pole(id);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public DrukProject.Kontrolka KontrolkaDruk(String id)
		{
			return druk.KontrolkaById(id);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public T GetAttribute<T>(MemberInfo memberInfo) where T : Attribute
		{
			return memberInfo.GetCustomAttributes(typeof(T), true).FirstOrDefault() as T;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void ShowWindowToManageAdditionalInformationForEFS(IGeneralFormsContainer package,
																	ICalculationOpenedForm openedForm)
		{
			Window window = System.Windows.Application.Current?.Windows.OfType<Window>().FirstOrDefault(x => x.IsActive);

			if (window == null)
				window = System.Windows.Application.Current?.MainWindow;

			// The manager reports problems through status. A failed status or a missing window
			// ends with its message shown through Informacja, which stays silent in silent mode.
			Window dialogForm = ManageAdditionalInformationWindowManager.GetWindow(package,
				openedForm.GetGeneralFormsContainerElement(), LicenseIsCommercial, false, out var status);

			if ( ! status.Success || dialogForm == null)
			{
				Informacja(status.Message);
				return;
			}

			dialogForm.Owner = window;
			dialogForm.ShowDialog();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private IGeneralFormsContainerElement GetBaseFormFromPackage(out Status status)
		{
			// A failed status returns null before formExtended is touched, so callers must check
			// status rather than only the returned element.
			OtwartyDruk formExtended = FormsProvider.GetBaseForm(druk, out status);

			if ( ! status.Success)
				return null;

			return formExtended.GetGeneralFormsContainerElement();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public AddingFileStatus AddExternalAttachment(Guid configurationId)
		{
			// If the base form cannot be found, the result carries Success false and the
			// provider's message; otherwise the attachment store's own result is returned
			// unchanged.
			AddingFileStatus result = new AddingFileStatus();

			IGeneralFormsContainerElement formsContainerElement = GetBaseFormFromPackage(out Status status);

			if ( ! status.Success)
			{
				result.Success = false;
				result.Message = status.Message;

				return result;
			}

			result = formsContainerElement.ExternalAttachmentsInformation.AddEntry(FormsProvider.GetFormsContainer(),
				formsContainerElement,
				configurationId);

			return result;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public Status RemoveExternalAttachmentWithoutQuestion(Guid fileId)
		{
			return RemoveExternalAttachment(fileId, false);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public Status RemoveExternalAttachment(Guid fileId)
		{
			return RemoveExternalAttachment(fileId, true);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public Status RemoveExternalAttachment(Guid fileId, Boolean showQuestion)
		{
			// The status starts as a failure. Declining the question returns it with an empty
			// message, which lets a caller tell a cancel from a failure that has text.
			Status status = new Status(false);

			if (showQuestion)
			{
				if (WPFMessages.Question.Show(ExternalAttachments.QuestionDoYouWantToRemoveFile,
						System.Windows.Application.Current?.MainWindow)
						.ResponseEnum !=
					ResponseEnum.Yes)
				{
					status.Message = string.Empty;
					return status;
				}
			}

			IGeneralFormsContainerElement package = GetBaseFormFromPackage(out Status packageStatus);

			if ( ! packageStatus.Success)
			{
				status.Message = packageStatus.Message;
				return status;
			}

			// The removal result replaces the starting status, so success comes only from
			// RemoveEntry.
			status = package.ExternalAttachmentsInformation.RemoveEntry(package, fileId);

			return status;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public IEnumerable<ExternalAttachmentsEntry> GetExternalAttachmentsEntries()
		{
			IGeneralFormsContainerElement package = GetBaseFormFromPackage(out Status status);

			// The three early outcomes differ: a failed lookup gives an empty list, while a null
			// package or a missing attachment store gives null, so callers must handle both.
			if ( ! status.Success)
				return new List<ExternalAttachmentsEntry>();

			if (package == null)
				return null;

			return package.ExternalAttachmentsInformation?.GetExternalAttachmentsEntries(package);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void ShowExternalAttachmentFile(Guid fileId)
		{
			IGeneralFormsContainerElement package = GetBaseFormFromPackage(out Status status);

			if ( ! status.Success)
				return;

			if (package == null)
				return;

			// A form without attachment information is left alone with no message, just like a
			// failed lookup.
			if (package.ExternalAttachmentsInformation == null)
			{
				return;
			}

			package.ExternalAttachmentsInformation.ShowExternalAttachmentFile(FormsProvider.GetFormsContainer(),
				package, fileId);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public async Task DelayAsync(Int32 dueTime)
		{
			// The delay is awaited asynchronously rather than blocking the calling thread; dueTime
			// is in milliseconds.
			await TaskEx.Delay(dueTime);
		}
	}
}
