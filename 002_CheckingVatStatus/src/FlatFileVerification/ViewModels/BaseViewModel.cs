/*
 * Base view model that carries the window a view model belongs to.
 */
namespace CheckingVatStatus.FlatFileVerification.ViewModels
{
    using System.Windows;
    using CheckingVatStatus.FlatFileVerification.Interfaces;

    public class BaseViewModel : IBaseViewModel
    {
        public Window ParentWindow { get; set; }
    }
}
