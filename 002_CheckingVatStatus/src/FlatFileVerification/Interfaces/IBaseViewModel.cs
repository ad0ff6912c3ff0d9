/*
 * Shared base for view models that hold a WPF parent window.
 */
using System.Windows;
using System.Windows.Controls;

namespace CheckingVatStatus.FlatFileVerification.Interfaces
{
    public interface IBaseViewModel
    {
        Window ParentWindow { get; set; }
    }
}
