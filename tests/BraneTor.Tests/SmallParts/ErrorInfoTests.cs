using System;
using ExceptionExtensionProject;
using Xunit;

namespace BraneTor.Tests.SmallParts
{
    public class ErrorInfoTests
    {
        [Fact]
        public void ExceptionWithInnerExceptionsAsText()
        {
            Exception wyjatek;
            try
            {
                try
                {
                    throw new InvalidOperationException("wewnętrzny");
                }
                catch (Exception ex)
                {
                    // Wrapping the exception makes ErrorInfo follow InnerException to reach the
                    // inner message.
                    throw new ApplicationException("zewnętrzny", ex);
                }
            }
            catch (Exception ex)
            {
                wyjatek = ex;
            }

            var tekst = wyjatek.ErrorInfo();

            Assert.Contains("zewnętrzny", tekst);
            Assert.Contains("wewnętrzny", tekst);
            // The outer message must come before the inner one.
            Assert.True(tekst.IndexOf("zewnętrzny", StringComparison.Ordinal) < tekst.IndexOf("wewnętrzny", StringComparison.Ordinal));
            // The throwing method's name must appear, so the stack trace is part of the text.
            Assert.Contains(nameof(ExceptionWithInnerExceptionsAsText), tekst);
        }
    }
}
