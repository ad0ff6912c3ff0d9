/*
 * Collects recipients and attachment paths, then sends one HTML message through the SMTP server
 * described by a KonfiguracjaSmtp object. Send validates the configuration and ensures the
 * temporary directory exists, then chooses a route: the SSL mode goes to SendWithCdo, which builds
 * a separate COM-based CDO message for each recipient, while the other modes build one
 * System.Net.Mail message addressed to all recipients. Both routes attach temporary copies of the
 * files rather than the originals, and try to delete those copies in a finally block whatever the
 * outcome. Nothing in the class clears the two lists, so a second Send reuses earlier recipients
 * and attachments.
 */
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
  internal class MailService
  {
    /// <summary>
    /// Recipients in the order they were added; duplicates are kept, unlike attachments.
    /// </summary>
    private readonly List<MailRecipient> recipients;

    /// <summary>
    /// Source paths of attachments, kept unique by AddAttachment.
    /// </summary>
    private readonly List<string> attachments;

    private readonly KonfiguracjaSmtp smtpConfiguration;

    /// <summary>
    /// The configuration is only stored here; it is first checked when Send runs.
    /// </summary>
    internal MailService(KonfiguracjaSmtp smtpConfiguration)
    {
      recipients = new List<MailRecipient>();
      attachments = new List<string>();
      this.smtpConfiguration = smtpConfiguration;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal void AddRecipient(string address)
    {
      var recipient = new MailRecipient();
      recipient.SetAddress(address);
      recipients.Add(recipient);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal void AddAttachment(string path)
    {
      // List.Contains compares strings exactly and case-sensitively, so "a.pdf" and "A.PDF" are
      // both added.
      if (!attachments.Contains(path))
      {
        attachments.Add(path);
      }
    }

    /// <summary>
    /// Sends one message per recipient in turn, so if one send throws, earlier recipients have
    /// already received mail and later ones get none. Each attachment is copied again for every
    /// recipient, and all copies are deleted at the end.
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
        foreach (MailRecipient recipient in recipients)
        {
          // Creates the CDO message from a COM class id whose text comes from GetString.
          CDO.Message message = (CDO.Message) Activator.CreateInstance(GetTypeFromClsid(new Guid((string) GetString(3144))));
          CDO.IConfiguration configuration = message.Configuration;
          ADODB.Fields fields = configuration.Fields;
          // Configuration fields are looked up by keys from GetString and assigned in order: the
          // constant 2, server address, port, true, and the timeout in its configured units.
          ADODB.Field field = fields[GetString(3220)];
          field.Value = 2;
          field = fields[GetString(3336)];
          field.Value = smtpConfiguration.AdresSerwera;
          field = fields[GetString(3454)];
          field.Value = smtpConfiguration.Port;
          field = fields[GetString(3580)];
          field.Value = true;
          field = fields[GetString(3698)];
          field.Value = smtpConfiguration.Timeout;
          // Credential fields are filled only in password mode; the constant 1 is written first,
          // then user name and decrypted password.
          if (smtpConfiguration.TrybUwierzytelniania == PocztaTrybyUwierzytelniania.NORMALNE_HASŁO)
          {
            field = fields[GetString(3838)];
            field.Value = 1;
            field = fields[GetString(3968)];
            field.Value = smtpConfiguration.Uzytkownik;
            field = fields[GetString(4090)];
            field.Value = smtpConfiguration.HasloOdszyfrowane;
          }
          // Update commits the field values to the configuration before the message is sent.
          fields.Update();
          // The subject becomes argument {0} and the body argument {1} of a template, so braces
          // inside them are not treated as format items.
          message.HTMLBody = (string) FormatText(GetString(4212), (object) subject, (object) body);
          // The subject is wrapped as Base64 of its UTF-8 bytes between a prefix and suffix; for
          // example "Hi" (bytes 0x48 0x69) becomes "SGk=".
          message.Subject = string.Concat((string) GetString(4336), Convert.ToBase64String(Encoding.UTF8.GetBytes(subject)), (string) GetString(4360));
          message.BodyPart.Charset = (string) GetString(4368);
          message.HTMLBodyPart.Charset = (string) GetString(4368);
          message.From = smtpConfiguration.AdresEmail;
          // With the SMTP copy kind the sender is added as BCC and so receives a copy.
          if (copyKind == PocztaRodzajeKopiiWiadomosci.SMTP)
            message.BCC = smtpConfiguration.AdresEmail;
          message.To = recipient.GetAddress();
          foreach (string attachmentPath in attachments)
          {
            // Each copy gets its own new GUID-named directory, so it keeps its original file name
            // without colliding with other copies; File.Copy with overwrite false would throw on a
            // clash.
            string temporaryFile = Path.Combine(Ustawienia.SciezkaTymczasowa, Guid.NewGuid().ToString());
            if (!Directory.Exists(temporaryFile))
              Directory.CreateDirectory(temporaryFile);
            temporaryFile = Path.Combine(temporaryFile, Path.GetFileName(attachmentPath));
            File.Copy(attachmentPath, temporaryFile, false);
            temporaryFiles.Add(temporaryFile);
            message.AddAttachment(temporaryFile, string.Empty, string.Empty);
          }
          message.Send();
          message = null;
        }
      }
      finally
      {
        // Deletion errors are swallowed so one locked file neither stops the other deletions nor
        // replaces an exception from the send.
        if (temporaryFiles.Any<string>())
        {
          foreach (string temporaryFile in temporaryFiles)
          {
            try
            {
              File.Delete(temporaryFile);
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
      // Validation runs first, so a bad configuration throws before any directory is created or
      // file copied.
      ValidateConfiguration();
      if (!Directory.Exists(Ustawienia.SciezkaTymczasowa))
        Directory.CreateDirectory(Ustawienia.SciezkaTymczasowa);
      // Only SSL goes through CDO; BEZ_SZYFROWANIA and STARTTLS use SmtpClient below.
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
        mailMessage.From = new MailAddress(smtpConfiguration.AdresEmail);
        if (copyKind == PocztaRodzajeKopiiWiadomosci.SMTP)
          mailMessage.Bcc.Add(new MailAddress(smtpConfiguration.AdresEmail));
        mailMessage.Subject = subject;
        mailMessage.Body = body;
        mailMessage.BodyEncoding = Encoding.UTF8;
        mailMessage.IsBodyHtml = true;
        foreach (string attachmentPath in attachments)
        {
          // A random file name avoids collisions in the shared directory; the recipient still sees
          // the original name, set on the attachment below.
          string temporaryFile = Path.Combine(Ustawienia.SciezkaTymczasowa, Path.GetRandomFileName());
          File.Copy(attachmentPath, temporaryFile, false);
          temporaryFiles.Add(temporaryFile);
          // The stream stays open until after smtpClient.Send, because the attachment content is
          // read from it at send time.
          FileStream fileStream = new FileStream(temporaryFile, FileMode.Open, FileAccess.Read);
          fileStreams.Add(fileStream);
          Attachment attachment = new Attachment((Stream) fileStream, Path.GetFileName(attachmentPath), (string) GetString(4382));
          attachment.Name = Path.GetFileName(attachmentPath);
          attachment.NameEncoding = Encoding.UTF8;
          ContentDisposition disposition = attachment.ContentDisposition;
          // Dates and size come from the original file, since the copy has fresh timestamps.
          disposition.CreationDate = File.GetCreationTime(attachmentPath);
          disposition.ModificationDate = File.GetLastWriteTime(attachmentPath);
          disposition.ReadDate = File.GetLastAccessTime(attachmentPath);
          disposition.Size = new FileInfo(attachmentPath).Length;
          SetDispositionType(disposition, GetString(4434));
          mailMessage.Attachments.Add(attachment);
        }
        foreach (MailRecipient recipient in recipients)
          mailMessage.To.Add(recipient.GetAddress());
        SmtpClient smtpClient = new SmtpClient(smtpConfiguration.AdresSerwera);
        smtpClient.Port = smtpConfiguration.Port;
        smtpClient.DeliveryMethod = SmtpDeliveryMethod.Network;
        // The configured timeout is in seconds while SmtpClient expects milliseconds, e.g. 30
        // becomes 30000.
        smtpClient.Timeout = smtpConfiguration.Timeout * 1000;
        smtpClient.UseDefaultCredentials = false;
        PocztaTrybyUwierzytelniania authenticationMode = smtpConfiguration.TrybUwierzytelniania;
        if (authenticationMode == PocztaTrybyUwierzytelniania.NORMALNE_HASŁO)
        {
          if (string.IsNullOrEmpty(smtpConfiguration.HasloOdszyfrowane) || string.IsNullOrEmpty(smtpConfiguration.Uzytkownik))
            throw new ArgumentException((string) ConcatText(GetString(4458), (object) Environment.NewLine, GetString(4658)));
          smtpClient.Credentials = new NetworkCredential(smtpConfiguration.Uzytkownik, smtpConfiguration.HasloOdszyfrowane);
        }
        // SmtpClient with EnableSsl negotiates TLS through STARTTLS; the SSL mode never reaches
        // this line.
        smtpClient.EnableSsl = smtpConfiguration.TrybSzyfrowania == PocztaTrybySzyfrowania.STARTTLS;
        smtpClient.Send(mailMessage);
      }
      finally
      {
        // Order matters: the message and streams are released before the copies are deleted,
        // because an open stream would block deletion of its file.
        if (mailMessage != null)
          mailMessage.Dispose();
        if (fileStreams.Any<FileStream>())
        {
          foreach (FileStream fileStream in fileStreams)
          {
            if (fileStream != null)
              fileStream.Close();
          }
        }
        if (temporaryFiles.Any<string>())
        {
          foreach (string temporaryFile in temporaryFiles)
          {
            try
            {
              File.Delete(temporaryFile);
            }
            catch
            {
            }
          }
        }
      }
    }

    /// <summary>
    /// Accepts exactly the three known encryption modes, and either no authentication or password
    /// authentication with a non-empty user name and password; anything else throws
    /// ArgumentException.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    private void ValidateConfiguration()
    {
      PocztaTrybySzyfrowania encryptionMode = smtpConfiguration.TrybSzyfrowania;
      if (encryptionMode != PocztaTrybySzyfrowania.BEZ_SZYFROWANIA && encryptionMode != PocztaTrybySzyfrowania.STARTTLS && encryptionMode != PocztaTrybySzyfrowania.SSL)
        throw new ArgumentException((string) GetString(4852));
      PocztaTrybyUwierzytelniania authenticationMode = smtpConfiguration.TrybUwierzytelniania;
      if (authenticationMode == PocztaTrybyUwierzytelniania.BEZ_UWIERZYTELNIANIA)
        return;
      if (authenticationMode != PocztaTrybyUwierzytelniania.NORMALNE_HASŁO)
        throw new ArgumentException((string) GetString(4984));
      if (string.IsNullOrEmpty(smtpConfiguration.HasloOdszyfrowane) || string.IsNullOrEmpty(smtpConfiguration.Uzytkownik))
        throw new ArgumentException(string.Concat((string) GetString(4458), Environment.NewLine, (string) GetString(4658)));
    }

    /// <summary>
    /// Returns message and key text looked up by an integer id; callers cast the result to string.
    /// </summary>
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

    /// <summary>
    /// Formats a two-argument template; both objects must be strings or the cast throws.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static object FormatText(object e, object i, object o)
    {
      return (object) string.Format((string) e, i, o);
    }

    /// <summary>
    /// Throws InvalidCastException unless e is a ContentDisposition and i a string or null.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static void SetDispositionType(object e, object i)
    {
      ((ContentDisposition) e).DispositionType = (string) i;
    }

    /// <summary>
    /// Concatenates three strings.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static object ConcatText(object e, object i, object o)
    {
      return (object) string.Concat((string) e, (string) i, (string) o);
    }
  }
}
