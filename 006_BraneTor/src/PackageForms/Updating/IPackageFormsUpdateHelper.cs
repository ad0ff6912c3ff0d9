/*
 * Contract for checking a package's forms for updates and applying them. The check runs either in
 * the background or in the foreground, and the foreground check reports a bool. A task-based
 * counterpart takes a cancellation token and a status logger and yields a PackageUpdateInfo. That
 * info then feeds the apply methods, with or without a window, and the methods that configure and
 * ask the update question.
 */
using System.Threading.Tasks;
using DostawcaDrukowProject.Calculations.Interfaces;
using DostawcaDrukowProject.FormsManager.Update;
using DrukProject.Entities.Package;
using StatusOperacji.Interfaces;
using System.Threading;
using WPFMessages.Entities;

namespace BraneTor.PackageForms.Updating
{
	public interface IPackageFormsUpdateHelper
	{
		void CheckUpdateInBackground(
			Package package,
			ICalculationsFormsProvider calculationsFormsProvider,
			bool autoApplyPackageFormsUpdates);

		bool CheckForUpdateInForeground(
			Package package,
			ICalculationsFormsProvider calculationsFormsProvider,
			bool autoApplyPackageFormsUpdates);

		/// <summary>
		/// Returns a task so callers can await the check, and the token lets them request
		/// cancellation.
		/// </summary>
		Task<PackageUpdateInfo> ActionToCheckForUpdateInForeground(
			Package package,
			CancellationToken token, 
			IStatusLoggerWithSummary logger);

		void ApplyUpdateInfoWithWindow(
			Package package,
			ICalculationsFormsProvider calculationsFormsProvider,
			PackageUpdateInfo packageUpdateInfo,
			bool closeTheWindowAtTheEnd);

		/// <summary>
		/// Unlike ApplyUpdateInfoWithWindow, this variant returns an awaitable task and writes
		/// progress to the supplied logger.
		/// </summary>
		Task ApplyUpdateInfoWithoutWindow(
			Package package,
			ICalculationsFormsProvider calculationsFormsProvider,
			PackageUpdateInfo packageUpdateInfo,
			IStatusLoggerWithSummary statusLogger);

		void ConfigureMessageWindowToDisplayUpdateQuestion(
			MessageParameters messageParameters,
			PackageUpdateInfo packageUpdateInfo,
			bool questionBeforeOpeningPackageForm);

		bool AskQuestionIfApplyUpdates(
			PackageUpdateInfo packageUpdateInfo,
			bool questionBeforeOpeningPackageForm);
	}
}
