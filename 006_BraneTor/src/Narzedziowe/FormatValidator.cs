/*
 * Static format checks. E-mails are matched case-insensitively against a pattern fetched by
 * numeric id, and a password check returns a StatusOperacji.Status with a Polish message on
 * failure.
 */
using System;
using System.Text.RegularExpressions;
using Nordazo.WindowsRegistryHandler.EncryptDecrypt;

namespace BraneTor.Narzedziowe
{
	public abstract class FormatValidator
	{
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static bool EmailIsValid(string email)
		{
			return Regex.IsMatch(email, DecryptPrefixSuffixById.GetDecryptedStringById(41244), RegexOptions.IgnoreCase);
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static StatusOperacji.Status PasswordValidate(string password)
		{
			// Null becomes empty and other input is trimmed, so surrounding spaces do not count
			// toward the length minimum.
			if (password == null)
			{
				password = string.Empty;
			}
			else
			{
				password = password.Trim();
			}

			StatusOperacji.Status status = new StatusOperacji.Status(true);
			// Only a trimmed password of at least 8 characters reaches the three fetched patterns,
			// and every one of them must match.
			if (string.IsNullOrWhiteSpace(password) || password.Length < 8)
			{
				status.Success = false;
			}
			else if (!new Regex(DecryptPrefixSuffixById.GetDecryptedStringById(41586)).IsMatch(password)
				|| !new Regex(DecryptPrefixSuffixById.GetDecryptedStringById(41602)).IsMatch(password)
				|| !new Regex(DecryptPrefixSuffixById.GetDecryptedStringById(41618)).IsMatch(password))
			{
				status.Success = false;
			}

			// Both failure paths set the same message.
			if (!status.Success)
			{
				status.Message = string.Concat(new string[]
				{
					"Nieprawidłowy format hasła!",
					Environment.NewLine,
					"Na hasło należy wpisać min. 8 znaków z czego jedna wielka litera, mała litera, cyfra i znak specjalny."
				});
			}
			return status;
		}
	}
}
