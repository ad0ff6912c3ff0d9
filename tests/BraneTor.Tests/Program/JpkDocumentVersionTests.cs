using BraneTor.JPK.Shared.Helpers;
using BraneTor.Tests.FormsWebService;
using DostawcaDrukowProject.Enums;
using Xunit;

namespace BraneTor.Tests.Program
{
    /// <summary>
    /// The JPK document versions the JPK windows start from (DocumentVersionInfoHelper): the newest JPK_FA version and the
    /// lowest invoice version it accepts, asked of the forms service (its stand-in), and the EWP form kind by year.
    /// </summary>
    public class JpkDocumentVersionTests
    {
        [Fact]
        public void NewestJpkFaVersionAndLowestInvoiceVersionAreReadFromTheFormsService()
        {
            Assert.NotNull(FormsServiceStandIn.Service);

            var info = DocumentVersionInfoHelper.GetJpkFaVersionInfoFromServer();

            Assert.True(info.Status.Success, info.Status.Message + " " + info.Status.Details);
            Assert.Equal("4", info.JpkFaVersion);
            Assert.Equal("3", info.MinIncomeDocumentVersion);
        }

        [Fact]
        public void EwpFormKindFollowsTheYearOfTheRegister()
        {
            Assert.Equal(DocumentType.JPK_EWP, DocumentVersionInfoHelper.GetJpkEwpDocumentType(2020));
            Assert.Equal(DocumentType.JPK_EWP_2, DocumentVersionInfoHelper.GetJpkEwpDocumentType(2021));
        }
    }
}
