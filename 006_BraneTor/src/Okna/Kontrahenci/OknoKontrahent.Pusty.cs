using BraneTor.Tools;
using BraneTorSharedResources.Controls;
using FileSystemTools;
using NHibernate;
using NHibernate.Linq;
using NHibernate.Util;
using PdfReportProject;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using ElectronicFinancialStatements;
using ExceptionExtensionProject;
using System.Xml.Schema;

namespace BraneTor.Okna.Kontrahenci
{
    /// <summary>
    /// Interaction logic for OknoKontrahent.xaml
    /// </summary>
    public partial class OknoKontrahent : Window, INotifyPropertyChanged
    {
    }
}
