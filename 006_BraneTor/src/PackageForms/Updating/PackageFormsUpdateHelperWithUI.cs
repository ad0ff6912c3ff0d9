/*
 * Checks for and applies updates to a package's forms while showing message windows to the user.
 * It builds on the non-UI base helper for FormsManager, PackageFormReloader and the license flag.
 * A background check fetches package info from the server. If that info lists updates, the check
 * either asks the user or applies them directly. A foreground check shows a modal window whose
 * action fetches the info and then rewrites the same window's parameters into a yes/no question.
 * Both routes end in ApplyUpdateInfoWithWindow, and two shared cancellation token sources let each
 * route stop the other.
 */
namespace BraneTor.PackageForms.Updating
{
    using DostawcaDrukowProject.Calculations.Interfaces;
    using DostawcaDrukowProject.FormsManager;
    using DostawcaDrukowProject.FormsManager.Reload;
    using DostawcaDrukowProject.FormsManager.Texts;
    using DostawcaDrukowProject.FormsManager.Update;
    using DostawcaDrukowProject.Update;
    using BraneTor.PackageForms.Controls;
    using BraneTor.PackageForms.Entities;
    using DrukProject.Entities.Package;
    using StatusOperacji;
    using StatusOperacji.Interfaces;
    using System;
    using System.Linq;
    using System.Threading;
    using System.Threading.Tasks;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using System.Windows.Media;
    using WPFMessages;
    using WPFMessages.Entities;
    using WPFMessages.Enums;
    using WPFMessages.Windows;
    using WzoryDrukowMechanizmy.Loggers;
    using WzoryDrukowWebService.DrukiWebService;

    /// <summary>
    /// Every message window and error box it opens is owned by the window passed to the
    /// constructor.
    /// </summary>
    internal class PackageFormsUpdateHelperWithUI : PackageFormsUpdateHelperWithoutUI, IPackageFormsUpdateHelper
    {
        private readonly Window window;
        /// <summary>
        /// Created by each background check and cancelled by CheckForUpdateInForeground, both when
        /// it starts and again just before it applies updates.
        /// </summary>
        private CancellationTokenSource cncTokenSource_BackgroundUpdateChecker;
        /// <summary>
        /// Created by each foreground check and cancelled when its window closes.
        /// ApplyUpdateInfoFromServer also cancels it, so that a foreground fetch still running
        /// stops once background info is in hand.
        /// </summary>
        private CancellationTokenSource cncTokenSource;

        public PackageFormsUpdateHelperWithUI(FormsManager formsManager, bool applicationHasActiveCommercialLicense, IPackageFormReloader packageFormReloader, Window window)
            : base(formsManager, applicationHasActiveCommercialLicense, packageFormReloader)
        {
            this.window = window;
        }

        /// <summary>
        /// The server call returns its result directly, so the whole check, including any question
        /// or update window, runs on the calling thread. Passing true for automaticUpdate skips the
        /// question and applies updates at once.
        /// </summary>
        public void CheckUpdateInBackground(Package package, ICalculationsFormsProvider calculationsFormsProvider, bool automaticUpdate)
        {
            // Replacing the field means a foreground check started later cancels this run rather
            // than an earlier one.
            this.cncTokenSource_BackgroundUpdateChecker = new CancellationTokenSource();

            CancellationToken cancellationToken = this.cncTokenSource_BackgroundUpdateChecker.Token;

            if (cancellationToken.IsCancellationRequested)
                return;

            // Progress from the fetch is discarded by the empty logger, so failure shows only
            // through the null and Status checks that follow.
            DrukiPaczkaInfo packageInfo = this.FormsManager.GetFormsInfoFromServer(package, cancellationToken,
                new EmptyStatusLoggerWithSummary());

            this.ApplyUpdateInfoFromServer(package, calculationsFormsProvider, packageInfo, cancellationToken, automaticUpdate);
        }

        /// <summary>
        /// Returns silently on cancellation or when no updates are found. A missing or unsuccessful
        /// server reply is shown as an error box owned by the window.
        /// </summary>
        private void ApplyUpdateInfoFromServer(Package package, ICalculationsFormsProvider calculationsFormsProvider, DrukiPaczkaInfo packageInfo, CancellationToken cancellationToken, bool automaticUpdate)
        {
                if (cancellationToken.IsCancellationRequested)
                    return;

                // The background result takes precedence: a foreground fetch still in progress
                // sees its token cancelled and logs the cancellation text instead of its result.
                if (this.cncTokenSource != null)
                    this.cncTokenSource.Cancel();

                if (packageInfo == null)
                {
                    WPFMessages.Error.Show(Teksty.PackageForms.ErrorGettingPackageInfoFromServer, this.window);

                    return;
                }

                if (!packageInfo.Status)
                {
                    WPFMessages.Error.Show(Teksty.PackageForms.ErrorGettingPackageInfoFromServer, packageInfo.Komunikat, this.window);

                    return;
                }

                PackageUpdateInfo packageUpdateInfo = new PackageUpdateInfo();

                // A null or empty UpdateInfoCollection after generation means there is nothing to
                // apply.
                packageUpdateInfo.GeneratePackageUpdateInfo(package, packageInfo);

                if (packageUpdateInfo.UpdateInfoCollection == null)
                    return;

                if (!packageUpdateInfo.UpdateInfoCollection.Any())
                    return;

                // Checked again so that a foreground check that cancelled this run in the meantime
                // stops it before any dialog appears.
                if (cancellationToken.IsCancellationRequested)
                    return;

                if (this.cncTokenSource != null)
                    this.cncTokenSource.Cancel();

                // Any exception from the question dialog or the update window is swallowed here,
                // so the caller of a background check never receives it.
                try
                {
                    if (!automaticUpdate)
                    {
                        if (!this.AskQuestionIfApplyUpdates(packageUpdateInfo, true))
                            return;
                    }

                    this.ApplyUpdateInfoWithWindow(package, calculationsFormsProvider, packageUpdateInfo, automaticUpdate);
                }
                
                catch
                {
                    return;
                }
        }

        /// <summary>
        /// Returns true only when the dialog's response is OK. beforeOpeningForm selects which
        /// header the update list is shown with.
        /// </summary>
        public bool AskQuestionIfApplyUpdates(PackageUpdateInfo packageUpdateInfo, bool beforeOpeningForm)
        {
            MessageParameters messageParameters = new MessageParameters();

            this.ConfigureMessageWindowToDisplayUpdateQuestion(messageParameters, packageUpdateInfo, beforeOpeningForm);

            MessageWindow messageWindow = new MessageWindow(messageParameters);

            // The override cursor is cleared while the dialog is open so the user gets the normal
            // pointer even when a wait cursor is set, and is restored afterwards.
            Cursor cursor = Mouse.OverrideCursor;

            Mouse.OverrideCursor = null;

            messageWindow.ShowDialog();

            Mouse.OverrideCursor = cursor;

            if (messageWindow.Response.ResponseEnum != ResponseEnum.OK)
                return false;

            return true;
        }

        /// <summary>
        /// Returns true only after updates were applied, which requires an OK response and a
        /// non-null update info from the window's action. closeWindowAfterUpdate is passed on to
        /// ApplyUpdateInfoWithWindow.
        /// </summary>
        public bool CheckForUpdateInForeground(Package package, ICalculationsFormsProvider calculationsFormsProvider, bool closeWindowAfterUpdate)
        {
            bool updateApplied = false;

            if (this.cncTokenSource_BackgroundUpdateChecker != null)
                this.cncTokenSource_BackgroundUpdateChecker.Cancel();

            // text block containing message with update info and current operation info

            TextBlock messageTextBlock = MessageCore.GenerateTextBlock(true);

            // Progress and error lines from the fetch are written into the text block that forms
            // the window's content.
            TextBlockStatusLogger statusLogger = new TextBlockStatusLogger(messageTextBlock);

            // creation of message window which displays choosed forms update info

            MessageParameters messageParameters = new MessageParameters();

            messageParameters.OwnerWindow = this.window;

            messageParameters.WindowType = WindowType.Ok;
            messageParameters.Title = Teksty.PackageForms.UpdateInfoWindowTitle;

            messageParameters.MessageContent = messageTextBlock;

            this.cncTokenSource = new CancellationTokenSource();

            CancellationToken cancellationToken = this.cncTokenSource.Token;

            PackageUpdateInfo packageUpdateInfo = null;

            // The lambda captures packageUpdateInfo and messageParameters. The result is read
            // after the dialog closes. When updates exist, the same parameters object is rewritten
            // into the yes/no question; otherwise only a "no updates" line is logged.
            messageParameters.ActionToPerform = async () =>
            {
                packageUpdateInfo = await this.ActionToCheckForUpdateInForeground(package, cancellationToken, statusLogger);

                if (packageUpdateInfo == null)
                    return;

                if (packageUpdateInfo.UpdateInfoCollection == null || !packageUpdateInfo.UpdateInfoCollection.Any())
                    statusLogger.Log(true, Teksty.PackageForms.UpdateInfoNoUpdatesAvailable);

                else
                    this.ConfigureMessageWindowToDisplayUpdateQuestion(messageParameters, packageUpdateInfo, false);
            };

            // display message window

            MessageWindow messageWindow = new MessageWindow(messageParameters);

            // Closing the window cancels the foreground token, which stops a fetch that has not
            // finished.
            messageWindow.Closed += (s, e) =>
            {
                if (this.cncTokenSource == null)
                    return;

                this.cncTokenSource.Cancel();
            };

            Cursor cursor = Mouse.OverrideCursor;

            try
            {
                // The dialog is not shown if the token was already cancelled, for example by
                // ApplyUpdateInfoFromServer.
                if (!cancellationToken.IsCancellationRequested)
                {
                    if (this.cncTokenSource_BackgroundUpdateChecker != null)
                        this.cncTokenSource_BackgroundUpdateChecker.Cancel();

                    Mouse.OverrideCursor = null;

                    messageWindow.ShowDialog();
                }
            }

            catch (Exception ex)
            {
                // An exception while showing the dialog is written into the window's text block
                // instead of being rethrown.
                statusLogger.Log(false, ex.Message);
            }

            finally
            {
                Mouse.OverrideCursor = cursor;
            }

            if (messageWindow.Response.ResponseEnum != ResponseEnum.OK)
                return updateApplied;

            if (packageUpdateInfo == null)
                return updateApplied;

            // The background checker is cancelled once more right before applying, so it cannot
            // start its own update alongside this one.
            if (this.cncTokenSource_BackgroundUpdateChecker != null)
                this.cncTokenSource_BackgroundUpdateChecker.Cancel();

            this.ApplyUpdateInfoWithWindow(package, calculationsFormsProvider, packageUpdateInfo, closeWindowAfterUpdate);

            updateApplied = true;

            return updateApplied;
        }

        /// <summary>
        /// Returns null, with an error line in the logger, on cancellation, a missing reply, an
        /// unsuccessful reply or an exception before generation. If GeneratePackageUpdateInfo
        /// itself throws, the object already created is returned after the error is logged.
        /// </summary>
        public async Task<PackageUpdateInfo> ActionToCheckForUpdateInForeground(Package package, CancellationToken cancellationToken, IStatusLoggerWithSummary statusLogger)
        {
            PackageUpdateInfo packageUpdateInfo = null;

            try
            {
                await TaskEx.Delay(0);

                statusLogger.Log(true, Teksty.PackageForms.CheckingUpdatePackageFormsInProgress);

                DrukiPaczkaInfo packageInfo = this.FormsManager.GetFormsInfoFromServer(package, cancellationToken, statusLogger);

                // Cancellation is checked before the reply is inspected, so a cancelled fetch is
                // reported as cancelled even when it returned info.
                if (cancellationToken.IsCancellationRequested)
                {
                    statusLogger.Log(false, DostawcaDrukowProject.Update.Texts.ErrorCanceledCheckingPackageUpdateInfo);

                    return null;
                }

                if (packageInfo == null)
                {
                    statusLogger.Log(false, Teksty.PackageForms.ErrorGettingPackageInfoFromServer);

                    return null;
                }

                if (!packageInfo.Status)
                {
                    // The server's message is appended on a new line so the user sees both the
                    // generic error and its reason.
                    statusLogger.Log(false, Teksty.PackageForms.ErrorGettingPackageInfoFromServer + Environment.NewLine + 
                        packageInfo.Komunikat);

                    return null;
                }

                packageUpdateInfo = new PackageUpdateInfo();

                packageUpdateInfo.GeneratePackageUpdateInfo(package, packageInfo);
            }

            catch (Exception ex)
            {
                statusLogger.Log(false, ex.Message);
            }

            return packageUpdateInfo;
        }

        /// <summary>
        /// Leaves messageParameters untouched when there are no updates. Otherwise it turns them
        /// into a yes/no window showing the update list, with the question as the additional
        /// message.
        /// </summary>
        public void ConfigureMessageWindowToDisplayUpdateQuestion(MessageParameters messageParameters, PackageUpdateInfo packageUpdateInfo, bool beforeOpeningForm)
        {
            String header;

            if (packageUpdateInfo == null)
                return;

            if (packageUpdateInfo.UpdateInfoCollection == null)
                return;

            if (!packageUpdateInfo.UpdateInfoCollection.Any())
                return;

            if (beforeOpeningForm)
                header = FormsManagerTexts.UpdateInfoWindowHeaderDisplayedBeforeOpeningForm;

            else
                header = FormsManagerTexts.UpdateInfoWindowHeader;

            PackageUpdateInfoControl packageUpdateInfoControl = new PackageUpdateInfoControl();

            packageUpdateInfoControl.Fill(new PackageUpdateInfoControlViewModel(packageUpdateInfo, header));

            messageParameters.OwnerWindow = this.window;

            messageParameters.WindowType = WindowType.YesNo;

            messageParameters.Title = Teksty.PackageForms.UpdateInfoWindowTitle;

            messageParameters.MessageContent = packageUpdateInfoControl;

            // Without the close button the user answers through the window's buttons only.
            messageParameters.ShowCloseButton = false;

            messageParameters.AdditionalMessage = MessageCore.GenerateTextBlock(Teksty.PackageForms.DoYouWantToUpdatePacakgeForms);
        }

        /// <summary>
        /// Shows a modal progress window while UpdatePackageFormsAsync runs inside its action.
        /// Closing is blocked until the update finishes or fails. After the window closes, every
        /// form is recalculated and any recalculation failure is shown as an error box.
        /// </summary>
        public void ApplyUpdateInfoWithWindow(Package package, ICalculationsFormsProvider calculationsFormsProvider, PackageUpdateInfo packageUpdateInfo, bool closeWindowAfterUpdate)
        {
            if (packageUpdateInfo == null)
                return;

            MessageWindow messageWindow = null;

            // text block containing details of the update

            TextBlock detailsTextBlock = MessageCore.GenerateTextBlock(true);

            // text block containing message with update info and current operation info

            TextBlock messageTextBlock = MessageCore.GenerateTextBlock(true);

            // Caps the status area at 200 units with ellipsis trimming so long status lines do not
            // stretch the window.
            messageTextBlock.MaxHeight = 200;

            messageTextBlock.TextTrimming = TextTrimming.CharacterEllipsis;

            // progres bar

            ProgressBar progressBar = new ProgressBar();

            progressBar.Foreground = new SolidColorBrush(Colors.ForestGreen);

            progressBar.Height = 30;

            progressBar.IsIndeterminate = true;

            progressBar.Margin = new Thickness(0, 0, 0, 15);

            StackPanel stackPanel = new StackPanel();

            stackPanel.Children.Add(progressBar);

            stackPanel.Children.Add(messageTextBlock);

            // creation of message window which displays choosed forms update info

            MessageParameters messageParameters = new MessageParameters();
            
            messageParameters.OwnerWindow = this.window;

            messageParameters.WindowType = WindowType.Ok;

            messageParameters.Title = Teksty.PackageForms.UpdateInfoWindowTitle;

            messageParameters.MessageContent = stackPanel;

            messageParameters.AutoScrollMessageField = true;

            messageParameters.AutoScrollMessageDetails = true;

            // Status lines go to messageTextBlock and details to detailsTextBlock, which is
            // attached to the window only when an error occurred.
            TextBlockSingleMessageStatusLogger statusLogger = new TextBlockSingleMessageStatusLogger(messageTextBlock, detailsTextBlock);

            // Logged before the window is created so the first message is already present when it
            // opens.
            statusLogger.Log(true, FormsManagerTexts.UpdatingPackageFormsInProgress);

            messageParameters.ActionToPerform = async () =>
            {
                try
                {
                    // The update starts 1500 ms after the action begins.
                    await TaskEx.Delay(1500);

                    await this.FormsManager.UpdatePackageFormsAsync(
                        package: package, packageUpdateInfo: packageUpdateInfo, formsProvider: calculationsFormsProvider, logger: statusLogger, packageFormReloader: this.PackageFormReloader,
                        licenseIsCommercial: this.ApplicationHasActiveCommercialLicense);

                    // Closing becomes possible once the update completes, and also in the catch
                    // below when it fails.
                    messageParameters.AllowToClose = true;
                }

                catch (Exception ex)
                {
                    messageParameters.AllowToClose = true;

                    statusLogger.Log(false, ex.Message);
                }

                progressBar.IsIndeterminate = false;

                progressBar.Visibility = Visibility.Collapsed;

                // ThereWasError reflects error lines logged during the update, including the
                // exception message logged in the catch above.
                if (statusLogger.ThereWasError)
                {
                    // On error the window becomes an error window with the details text block
                    // attached, and it stays open even when closeWindowAfterUpdate is true.
                    messageParameters.WindowType = WindowType.Error;

                    messageParameters.MessageDetails = detailsTextBlock;

                    statusLogger.Log(false, Teksty.PackageForms.ErrorSummaryAfterUpdatingForms);

                    return;
                }

                statusLogger.Log(true, FormsManagerTexts.UpdatingPackageFormsHasFinished);

                if (!closeWindowAfterUpdate)
                    return;

                // messageWindow is assigned only after this lambda is created, so the null check
                // covers the action running before that assignment.
                if (messageWindow == null)
                    return;

                messageWindow.Close();
            };

            // display message window

            messageWindow = new MessageWindow(messageParameters);

            // Set after the window is constructed and before it is shown; the action sets it back
            // to true when the update ends.
            messageParameters.AllowToClose = false;

            Cursor cursor = Mouse.OverrideCursor;

            try
            {
                Mouse.OverrideCursor = null;

                messageWindow.ShowDialog();
            }

            catch
            {
                // Closing is permitted again before the exception is rethrown to the caller.
                messageParameters.AllowToClose = true;

                throw;
            }

            finally
            {
                Mouse.OverrideCursor = cursor; 

                // Runs in finally, so all forms are recalculated whether the update succeeded,
                // failed or the dialog threw.
                StatusOperacji.Status status = calculationsFormsProvider.PrzeliczWszystkieDruki();

                if (!status.Success)
                    WPFMessages.Error.Show(status.Message, status.Details, this.window);
            }
        }

        /// <summary>
        /// Passes straight to the base ApplyUpdateInfo with the caller's logger, showing no window
        /// and not recalculating the forms afterwards.
        /// </summary>
        public async Task ApplyUpdateInfoWithoutWindow(Package package, ICalculationsFormsProvider calculationsFormsProvider, PackageUpdateInfo packageUpdateInfo, IStatusLoggerWithSummary statusLogger)
        {
            await this.ApplyUpdateInfo(package, calculationsFormsProvider, packageUpdateInfo, statusLogger);
        }
    }
}
