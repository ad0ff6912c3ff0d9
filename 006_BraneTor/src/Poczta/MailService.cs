using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Mail;
using System.Net.Mime;
using System.Runtime.CompilerServices;
using System.Text;
using KonfiguracjaUzytkownikaProjekt;
using KonfiguracjaUzytkownikaProjekt.Enums;
using WzoryDrukowUstawienia;

namespace BraneTor.Poczta
{
  /// <summary>
  /// Sends one HTML message with attachments using the saved SMTP settings. Implicit SSL goes
  /// through CDO; unencrypted and TLS connections go through System.Net.Mail.
  /// </summary>
  internal class MailService
  {
    private readonly List<MailRecipient> recipients;

    private readonly List<string> attachments;

    private readonly KonfiguracjaSmtp smtpConfiguration;

    internal MailService(KonfiguracjaSmtp smtpConfiguration)
    {
      recipients = new List<MailRecipient>();
      attachments = new List<string>();
      this.smtpConfiguration = smtpConfiguration;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal void AddRecipient(string address)
    {
      // Duplicates are not filtered here, so the same address added twice gets the message twice.
      var recipient = new MailRecipient();
      SetRecipientAddress(recipient, address);
      recipients.Add(recipient);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal void AddAttachment(string path)
    {
      // Duplicates are matched by the exact path string, so two spellings of the same file are
      // both attached.
      if (!attachments.Contains(path))
      {
        attachments.Add(path);
      }
    }

    /// <summary>
    /// Used only for implicit SSL, because SmtpClient can only upgrade a plain connection with
    /// STARTTLS. A new message is built and sent for each recipient, so each one sees only their
    /// own address in To.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    private void SendWithCdo(
      string subject,
      string body,
      PocztaRodzajeKopiiWiadomosci copyKind)
    {
      List<string> temporaryFiles = new List<string>();
      try
      {
        // If a send fails partway through, the recipients already processed have received the
        // message and the rest get nothing.
        foreach (MailRecipient recipient in recipients)
        {
          CDO.Message message = (CDO.Message) Activator.CreateInstance(GetTypeFromClsid(new Guid((string) GetString(3144))));
          CDO.IConfiguration configuration = message.Configuration;
          ADODB.Fields fields = configuration.Fields;
          ADODB.Field field = fields[GetString(3220)];
          // These settings must be in place before the Update call further down, or the message
          // does not use them.
          field.Value = (object) 2;
          field = fields[GetString(3336)];
          field.Value = GetServerAddress(smtpConfiguration);
          field = fields[GetString(3454)];
          field.Value = (object) GetPort(smtpConfiguration);
          field = fields[GetString(3580)];
          field.Value = (object) true;
          field = fields[GetString(3698)];
          // CDO takes the timeout from the settings as it is, while the SmtpClient path multiplies
          // it by 1000.
          field.Value = (object) smtpConfiguration.Timeout;
          // Credentials are set only in NTLM mode. Otherwise the connection is made without
          // logging in.
          if (smtpConfiguration.TrybUwierzytelniania == PocztaTrybyUwierzytelniania.NORMALNE_HASŁO)
          {
            field = fields[GetString(3838)];
            field.Value = (object) 1;
            field = fields[GetString(3968)];
            field.Value = (object) smtpConfiguration.Uzytkownik;
            field = fields[GetString(4090)];
            field.Value = (object) smtpConfiguration.HasloOdszyfrowane;
          }
          fields.Update();
          message.HTMLBody = (string) FormatText(GetString(4212), (object) subject, (object) body);
          // The UTF-8 bytes of the subject are Base64-encoded and wrapped between two fixed
          // strings, so CDO sends the encoded form of a non-ASCII subject.
          message.Subject = string.Concat((string) GetString(4336), Convert.ToBase64String(Encoding.UTF8.GetBytes(subject)), (string) GetString(4360));
          message.BodyPart.Charset = (string) GetString(4368);
          message.HTMLBodyPart.Charset = (string) GetString(4368);
          message.From = (string) GetSenderAddress(smtpConfiguration);
          if (copyKind == PocztaRodzajeKopiiWiadomosci.SMTP)
            message.BCC = (string) GetSenderAddress(smtpConfiguration);
          message.To = (string) GetRecipientAddress(recipient);
          foreach (string attachmentPath in attachments)
          {
            // Each copy gets its own folder with a GUID name, so the attachment keeps its original
            // file name and two attachments with the same name do not collide. Files are copied
            // again for every recipient.
            string temporaryFile = (string) CombinePath(Ustawienia.SciezkaTymczasowa, NewGuid().ToString());
            if (!Directory.Exists(temporaryFile))
              Directory.CreateDirectory(temporaryFile);
            temporaryFile = Path.Combine(temporaryFile, Path.GetFileName(attachmentPath));
            // Because overwrite is false, the copy throws if the target already exists. The fresh
            // GUID folder keeps that from happening.
            File.Copy(attachmentPath, temporaryFile, false);
            temporaryFiles.Add(temporaryFile);
            ((CDO.IMessage) message).AddAttachment(temporaryFile, string.Empty, string.Empty);
          }
          message.Send();
          message = null;
        }
      }
      finally
      {
        // Clean-up runs even when sending throws. A file that cannot be deleted is skipped so the
        // original exception is not hidden. Only the files are removed, and the GUID folders stay
        // behind.
        if (temporaryFiles.Any<string>())
        {
          foreach (string temporaryFile in temporaryFiles)
          {
            try
            {
              DeleteFile(temporaryFile);
            }
            catch
            {
            }
          }
        }
      }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal void Send(
      string subject,
      string body,
      PocztaRodzajeKopiiWiadomosci copyKind)
    {
      // The configuration is checked before anything touches the disk or the network, so bad
      // settings fail with an ArgumentException and leave no temporary files.
      ValidateConfiguration();
      if (!Directory.Exists((string) GetTemporaryPath()))
        CreateDirectory(GetTemporaryPath());
      // For implicit SSL the whole send goes through CDO and none of the code below runs.
      if (smtpConfiguration.TrybSzyfrowania == PocztaTrybySzyfrowania.SSL)
      {
        SendWithCdo(subject, body, copyKind);
        return;
      }
      MailMessage mailMessage = new MailMessage();
      List<string> temporaryFiles = new List<string>();
      List<FileStream> fileStreams = new List<FileStream>();
      try
      {
        // Here a single message goes to all recipients at once. They share the To list, and a
        // failure means nobody receives it.
        mailMessage.From = new MailAddress(smtpConfiguration.AdresEmail);
        if (copyKind == PocztaRodzajeKopiiWiadomosci.SMTP)
          mailMessage.Bcc.Add(new MailAddress((string) GetSenderAddress(smtpConfiguration)));
        mailMessage.Subject = subject;
        SetBody(mailMessage, body);
        SetBodyEncoding(mailMessage, Encoding.UTF8);
        SetIsBodyHtml(mailMessage, true);
        foreach (string attachmentPath in attachments)
        {
          // Each copy gets a random file name, so the attachment name comes from the original path
          // on the next lines, not from the temporary file.
          string temporaryFile = (string) CombinePath(GetTemporaryPath(), GetRandomFileName());
          CopyFile(attachmentPath, temporaryFile, false);
          temporaryFiles.Add(temporaryFile);
          // The stream must stay open until the message has been sent. It is closed in the finally
          // block.
          FileStream fileStream = new FileStream(temporaryFile, FileMode.Open, FileAccess.Read);
          fileStreams.Add(fileStream);
          Attachment attachment = new Attachment((Stream) fileStream, Path.GetFileName(attachmentPath), (string) GetString(4382));
          SetAttachmentName(attachment, Path.GetFileName(attachmentPath));
          SetAttachmentNameEncoding(attachment, GetUtf8Encoding());
          ContentDisposition disposition = attachment.ContentDisposition;
          // The dates and size are read from the original file, because the temporary copy has a
          // new creation time.
          disposition.CreationDate = GetCreationTime(attachmentPath);
          disposition.ModificationDate = File.GetLastWriteTime(attachmentPath);
          disposition.ReadDate = GetLastAccessTime(attachmentPath);
          disposition.Size = GetFileLength(new FileInfo(attachmentPath));
          SetDispositionType(disposition, GetString(4434));
          mailMessage.Attachments.Add(attachment);
        }
        foreach (MailRecipient recipient in recipients)
          AddAddress(mailMessage.To, recipient.GetAddress());
        SmtpClient smtpClient = new SmtpClient((string) GetServerAddress(smtpConfiguration));
        SetPort(smtpClient, GetPort(smtpConfiguration));
        SetDeliveryMethod(smtpClient, SmtpDeliveryMethod.Network);
        // SmtpClient expects milliseconds, so a saved value of 30 becomes 30000.
        SetTimeout(smtpClient, GetTimeout(smtpConfiguration) * 1000);
        // This is set before the credentials, so the process's Windows login is never sent in
        // place of the configured account.
        smtpClient.UseDefaultCredentials = false;
        PocztaTrybyUwierzytelniania authenticationMode = GetAuthenticationMode(smtpConfiguration);
        if (authenticationMode == PocztaTrybyUwierzytelniania.NORMALNE_HASŁO)
        {
          // This repeats the check in ValidateConfiguration, with the same message.
          if (IsNullOrEmpty(GetPassword(smtpConfiguration)) || string.IsNullOrEmpty((string) GetUserName(smtpConfiguration)))
            throw new ArgumentException((string) ConcatText(GetString(4458), (object) Environment.NewLine, GetString(4658)));
          SetCredentials(smtpClient, (object) new NetworkCredential(smtpConfiguration.Uzytkownik, smtpConfiguration.HasloOdszyfrowane));
        }
        // True only for TLS, which means STARTTLS on a plain connection. With Brak the connection
        // stays unencrypted.
        SetEnableSsl(smtpClient, GetEncryptionMode(smtpConfiguration) == PocztaTrybySzyfrowania.STARTTLS);
        SendMessage(smtpClient, mailMessage);
      }
      finally
      {
        // The message is disposed before the streams are closed and the files deleted, because an
        // open handle on Windows stops File.Delete from removing a file.
        if (mailMessage != null)
          mailMessage.Dispose();
        if (fileStreams.Any<FileStream>())
        {
          foreach (FileStream fileStream in fileStreams)
          {
            if (fileStream != null)
              CloseStream(fileStream);
          }
        }
        // Delete failures are ignored so that clean-up cannot replace the exception from sending.
        if (temporaryFiles.Any<string>())
        {
          foreach (string temporaryFile in temporaryFiles)
          {
            try
            {
              DeleteFile(temporaryFile);
            }
            catch
            {
            }
          }
        }
      }
    }

    /// <summary>
    /// Only Brak, Tls and Ssl are accepted for encryption, and only Brak and Ntlm for login. NTLM
    /// also needs both a user name and a password, and an empty string counts as missing.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    private void ValidateConfiguration()
    {
      PocztaTrybySzyfrowania encryptionMode = GetEncryptionMode(smtpConfiguration);
      if (encryptionMode != PocztaTrybySzyfrowania.BEZ_SZYFROWANIA && encryptionMode != PocztaTrybySzyfrowania.STARTTLS && encryptionMode != PocztaTrybySzyfrowania.SSL)
        throw new ArgumentException((string) GetString(4852));
      PocztaTrybyUwierzytelniania authenticationMode = GetAuthenticationMode(smtpConfiguration);
      // With no login, the credential fields are not checked at all.
      if (authenticationMode == PocztaTrybyUwierzytelniania.BEZ_UWIERZYTELNIANIA)
        return;
      if (authenticationMode != PocztaTrybyUwierzytelniania.NORMALNE_HASŁO)
        throw new ArgumentException((string) GetString(4984));
      if (string.IsNullOrEmpty((string) GetPassword(smtpConfiguration)) || string.IsNullOrEmpty((string) GetUserName(smtpConfiguration)))
        throw new ArgumentException(string.Concat((string) GetString(4458), Environment.NewLine, (string) GetString(4658)));
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static void SetRecipientAddress(object e, object i)
    {
      ((MailRecipient) e).SetAddress((string) i);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static object GetString(int e)
    {
      return (object) Foy16sUTQ0IfJK7JEug.cPs3oiULo1woflmGR7p.hAK8gy5oSi(e);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static Type GetTypeFromClsid(Guid e)
    {
      return Type.GetTypeFromCLSID(e);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static object GetServerAddress(object e)
    {
      return (object) ((KonfiguracjaSmtp) e).AdresSerwera;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static int GetPort(object e)
    {
      return ((KonfiguracjaSmtp) e).Port;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static object FormatText(object e, object i, object o)
    {
      return (object) string.Format((string) e, i, o);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static object GetSenderAddress(object e)
    {
      return (object) ((KonfiguracjaSmtp) e).AdresEmail;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static object GetRecipientAddress(object e)
    {
      return (object) ((MailRecipient) e).GetAddress();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static Guid NewGuid()
    {
      return Guid.NewGuid();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static object CombinePath(object e, object i)
    {
      return (object) Path.Combine((string) e, (string) i);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static void DeleteFile(object e)
    {
      File.Delete((string) e);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static object GetTemporaryPath()
    {
      return (object) Ustawienia.SciezkaTymczasowa;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static object CreateDirectory(object e)
    {
      return (object) Directory.CreateDirectory((string) e);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static void SetBody(object e, object i)
    {
      ((MailMessage) e).Body = (string) i;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static void SetBodyEncoding(object e, object i)
    {
      ((MailMessage) e).BodyEncoding = (Encoding) i;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static void SetIsBodyHtml(object e, bool i)
    {
      ((MailMessage) e).IsBodyHtml = i;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static object GetRandomFileName()
    {
      return (object) Path.GetRandomFileName();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static void CopyFile(object e, object i, bool o)
    {
      File.Copy((string) e, (string) i, o);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static void SetAttachmentName(object e, object i)
    {
      ((System.Net.Mail.Attachment) e).Name = (string) i;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static object GetUtf8Encoding()
    {
      return (object) Encoding.UTF8;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static void SetAttachmentNameEncoding(object e, object i)
    {
      ((System.Net.Mail.Attachment) e).NameEncoding = (Encoding) i;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static DateTime GetCreationTime(object e)
    {
      return File.GetCreationTime((string) e);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static DateTime GetLastAccessTime(object e)
    {
      return File.GetLastAccessTime((string) e);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static long GetFileLength(object e)
    {
      return ((FileInfo) e).Length;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static void SetDispositionType(object e, object i)
    {
      ((ContentDisposition) e).DispositionType = (string) i;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static void AddAddress(object e, object i)
    {
      ((MailAddressCollection) e).Add((string) i);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static void SetPort(object e, int i)
    {
      ((SmtpClient) e).Port = i;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static void SetDeliveryMethod(object e, SmtpDeliveryMethod i)
    {
      ((SmtpClient) e).DeliveryMethod = i;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static int GetTimeout(object e)
    {
      return ((KonfiguracjaSmtp) e).Timeout;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static void SetTimeout(object e, int i)
    {
      ((SmtpClient) e).Timeout = i;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static PocztaTrybyUwierzytelniania GetAuthenticationMode(object e)
    {
      return ((KonfiguracjaSmtp) e).TrybUwierzytelniania;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static object GetPassword(object e)
    {
      return (object) ((KonfiguracjaSmtp) e).HasloOdszyfrowane;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static bool IsNullOrEmpty(object e)
    {
      return string.IsNullOrEmpty((string) e);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static object GetUserName(object e)
    {
      return (object) ((KonfiguracjaSmtp) e).Uzytkownik;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static object ConcatText(object e, object i, object o)
    {
      return (object) string.Concat((string) e, (string) i, (string) o);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static void SetCredentials(object e, object i)
    {
      ((SmtpClient) e).Credentials = (ICredentialsByHost) i;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static PocztaTrybySzyfrowania GetEncryptionMode(object e)
    {
      return ((KonfiguracjaSmtp) e).TrybSzyfrowania;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static void SetEnableSsl(object e, bool i)
    {
      ((SmtpClient) e).EnableSsl = i;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static void SendMessage(object e, object i)
    {
      ((SmtpClient) e).Send((MailMessage) i);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static void CloseStream(object e)
    {
      ((Stream) e).Close();
    }
  }
}
