using System.Collections.Generic;
using WPFMessages.Enums;
using WPFMessages.Helpers;
using Xunit;

namespace BraneTor.Tests.Messages
{
    public class QuestionAnswerTests
    {
        [Fact]
        public void QuestionOffersYesNoAndClosingIsNoConsent()
        {
            WindowType type = MessageButtons.QuestionType(false);

            Assert.Equal(new List<ResponseEnum> { ResponseEnum.Yes, ResponseEnum.No }, MessageButtons.Buttons(type, false));
            // Closing gives None, not No, so closing the window is never consent.
            Assert.Equal(ResponseEnum.None, MessageButtons.ResponseOnClose(type, false));
        }

        [Fact]
        public void QuestionWithCancelAnswersCancelWhenClosed()
        {
            WindowType type = MessageButtons.QuestionType(true);

            Assert.Equal(new List<ResponseEnum> { ResponseEnum.Yes, ResponseEnum.No, ResponseEnum.Cancel }, MessageButtons.Buttons(type, false));
            Assert.Equal(ResponseEnum.Cancel, MessageButtons.ResponseOnClose(type, false));
            // A non-empty caption replaces the default for No. An empty one falls back to "Nie".
            Assert.Equal("Pomiń", MessageButtons.Caption(ResponseEnum.No, null, "Pomiń", null));
            Assert.Equal("Nie", MessageButtons.Caption(ResponseEnum.No, null, "", null));
        }

        [Fact]
        public void CloseButtonIsAddedOnceAndAnswersCancel()
        {
            // The close flag adds Cancel to the buttons. YesNoCancel already has one, so it is not
            // doubled.
            Assert.Equal(new List<ResponseEnum> { ResponseEnum.OK, ResponseEnum.Cancel }, MessageButtons.Buttons(WindowType.Error, true));
            Assert.Equal(new List<ResponseEnum> { ResponseEnum.Cancel }, MessageButtons.Buttons(WindowType.Normal, true));
            Assert.Equal(new List<ResponseEnum> { ResponseEnum.Yes, ResponseEnum.No, ResponseEnum.Cancel }, MessageButtons.Buttons(WindowType.YesNoCancel, true));
        }
    }
}
