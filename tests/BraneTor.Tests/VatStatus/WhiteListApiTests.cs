using System;
using CheckingVatStatus;
using CheckingVatStatus.Entitites;
using Xunit;

namespace BraneTor.Tests.VatStatus
{
    public class WhiteListApiTests
    {
        /// <summary>
        /// The API takes the date as yyyy-MM-dd.
        /// </summary>
        private static readonly string Today = DateTime.Today.ToString("yyyy-MM-dd");

        public WhiteListApiTests()
        {
            Assert.NotNull(WhiteListStandIn.Api);
        }

        [Fact]
        public void SearchByNipGivesTheSubjectsVatStatus()
        {
            Subject subject;
            string requestId;
            var status = WykazPodatnikowApiManager.SearchByNip("3186091394", Today, ProductServerAddressManager.Instance, out subject, out requestId);

            Assert.True(status.Success, status.Message + " " + status.Details);
            Assert.Equal("Zwolniony", subject.StatusVat);
            Assert.Equal("099603081", subject.Regon);
            Assert.Contains("27114020043423667127684268", subject.AccountNumbers);
            Assert.False(string.IsNullOrEmpty(requestId));
        }

        [Fact]
        public void SearchByNipOfAnUnregisteredSubjectSaysItIsNotInTheRegister()
        {
            Subject subject;
            string requestId;
            var status = WykazPodatnikowApiManager.SearchByNip("1948757495", Today, ProductServerAddressManager.Instance, out subject, out requestId);

            Assert.False(status.Success);
            Assert.Null(subject);
            // The exact text is compared, including the quoted NIP that was searched.
            Assert.Equal("Podmiot o wybranym numerze NIP: \"1948757495\" nie figuruje w rejestrze VAT Ministerstwa Finansów.", status.Message);
        }

        [Fact]
        public void CheckAccountByNipAnswersTakForItsAccountAndNieForAnother()
        {
            string result;
            string requestId;
            // One NIP with two accounts. Both calls succeed, and the answer is in result as "TAK"
            // or "NIE", so "NIE" is not an error status.
            var own = WykazPodatnikowApiManager.CheckAccountByNip("5260181596", "95102010261049746507529170", Today, ProductServerAddressManager.Instance, out result, out requestId);
            Assert.True(own.Success, own.Message + " " + own.Details);
            Assert.Equal("TAK", result);

            var other = WykazPodatnikowApiManager.CheckAccountByNip("5260181596", "27114020043423667127684268", Today, ProductServerAddressManager.Instance, out result, out requestId);
            Assert.True(other.Success, other.Message + " " + other.Details);
            Assert.Equal("NIE", result);
        }

        [Fact]
        public void MalformedNipIsRefusedWithTheApisError()
        {
            Subject subject;
            string requestId;
            // This NIP differs from the one above only in its last digit. The refusal comes as the
            // generic response error, with the details naming NIP.
            var status = WykazPodatnikowApiManager.SearchByNip("5260181597", Today, ProductServerAddressManager.Instance, out subject, out requestId);

            Assert.False(status.Success);
            Assert.Null(subject);
            Assert.Equal(CheckingVatStatus.Texts.Errors.GettingResponseError, status.Message);
            Assert.Contains("NIP", status.Details);
        }
    }
}
