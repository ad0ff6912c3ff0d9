namespace CheckingVatStatus.FlatFileVerification.SampleData
{
    using CheckingVatStatus.FlatFileVerification.ViewModels;
    using CheckingVatStatus.FlatFileVerification.ViewModels.AlgorithmSteps;

    /// <summary>
    /// Logika interakcji dla klasy FlatFileVerificationSampleDataViewModel.xaml
    /// </summary>
    public partial class FlatFileVerificationSampleDataViewModel : FlatFileViewModel
    {
    }
}
