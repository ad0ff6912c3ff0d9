/*
 * Packs a form container's external attachments into a zip file at a given path while a modal
 * information window is shown, then checks the archive against a size limit.
 * PackExternalAttachments hands the window an action that waits, calls CreateAttachmentsPackage
 * with a shared cancellation token, and closes the window. Closing the window cancels that token.
 * The status written by the action is returned once the dialog returns.
 */
using DrukProject.Interfejsy;
using DrukProject.Deklaracje;
using DrukProject.ExternalAttachments.AttachmentsPacker;
using System;
using System.Linq;
using Message = WPFMessages.Windows.MessageWindow;
using WPFMessages.Entities;
using StatusOperacji;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Threading;
using System.Threading.Tasks;

namespace BraneTor.PackingFiles {
    /// <summary>
    /// Klasa pomocnicza pakowania plików
    /// </summary>
    public class PackingHelper
    {
        #region PackExternalAttachments

        /// <summary>
        /// Tworzy paczkę plików ePD
        /// </summary>
        internal async Task<Status> CreateAttachmentsPackage(IGeneralFormsContainer package, EDeklaracje eDeklaracje, string zipTempPath, CancellationToken cancellationToken) {

            // A null declaration, or an attachment kind of NONE, skips packing and reports
            // success.
            if (eDeklaracje != null &&
                 eDeklaracje?.AttachmentGenerationKind != DrukProject.Deklaracje.Enums.AttachmentGenerationKind.NONE) {

                var filesToPack = package.GetExternalAttachmentsToPack();

                // A null or empty list also counts as success, and no zip is written.
                if (filesToPack?.Any() == true) {

                    // ConfigureAwait(false) lets the zipping below continue off the caller's
                    // synchronization context, so the UI thread stays free while the dialog is
                    // open.
                    await TaskEx.Delay(1).ConfigureAwait(false);

                    var packer = new PackerDotNetZip();

                    var result = packer.Pack(filesToPack, zipTempPath, cancellationToken);

                    // A packing failure is returned unchanged, without the size check.
                    if (!result.Success)
                        return result;

                    // A limit of zero or less turns off the size check.
                    if (eDeklaracje.AttachmentArchiveMaxFileSizeInMB > 0) {

                        var fi = new FileInfo(zipTempPath);
                        // The size uses 1,000,000 bytes per MB. For example, 2,500,000 bytes gives
                        // 2.5, which fails a limit of 2, and the message shows 2.5 and 2.
                        var size_mb = fi.Length / 1000000M;



                        if (size_mb>eDeklaracje.AttachmentArchiveMaxFileSizeInMB) {

                            return new Status(false, String.Format(Resources.Messages.ZLChangeAttachmentArchiveMaxSizeMBMessageFormat, Math.Round(size_mb,2, MidpointRounding.AwayFromZero), eDeklaracje.AttachmentArchiveMaxFileSizeInMB, WzoryDrukowUstawienia.Ustawienia.NazwaProgramuEDeklaracje, Environment.NewLine));
                        }

                    }

                }
            }

            return new Status(true);
        }

        public Status PackExternalAttachments(IGeneralFormsContainer package, EDeklaracje eDeklaracje, string zipTempPath, Window parentWindow) {
            
            using (var cancellationTokenSource = new CancellationTokenSource()) {

                try {

                    Message packingMessageWindow = null;
              
                    var dummyWindowMessageParameters = new MessageParameters() {
                        OwnerWindow = parentWindow,
                        WindowType = WPFMessages.Enums.WindowType.Information,
                        Title = Resources.Messages.PackingMessageTitle,
                        MessageContent = new TextBlock() { Text = Resources.Messages.PackingMessageContent },
                        CloseButtonCustomText = Resources.Messages.PackingMessageCloseButton
                    };

                    var status = new Status(false, "");

                    dummyWindowMessageParameters.ActionToPerform = async () => {

                        await TaskEx.Delay(1000);

                        // If the window was already closed and the token cancelled, packing is
                        // skipped and status keeps its initial failed value with an empty message.
                        if (cancellationTokenSource != null && !cancellationTokenSource.IsCancellationRequested) {
                            status = await this.CreateAttachmentsPackage(package, eDeklaracje, zipTempPath, cancellationTokenSource.Token);
                        }

                        await TaskEx.Delay(1000);

                        if (packingMessageWindow != null) packingMessageWindow.Close();
                    };

                    packingMessageWindow = new Message(dummyWindowMessageParameters);

                    // Closing the window, whether by the user or by the action, cancels the token
                    // that is passed on to the packer.
                    packingMessageWindow.Closed += (s, e) => { if(cancellationTokenSource != null) cancellationTokenSource.Cancel(); };

                    packingMessageWindow.ShowDialog();

                    // The status is read only after ShowDialog returns, so it holds whatever the
                    // action assigned before the window closed.
                    return status;
                } catch (Exception ex) {

                    return new Status(false, ex.Message);

                } finally {

                    // Cancelling here stops any packing still running before the token source is
                    // disposed.
                    if (cancellationTokenSource != null) cancellationTokenSource.Cancel();

                }
            }
        }
        #endregion
    }
}
