using Druki.Czasopisma.Raporty;
using Druki.Danepodatnikaipodatnika;
using Druki.Druk;
using Druki.Druki.ReportForDruki;
using Druki.Instances;
using Druk.TabelaDrukow;
using Druki.Tools;
using Drukowanie.DeviceContextForWrappers;
using BraneTor.ESP;
using BraneTor.NHibernate;
using BraneTor.Tools;
using BraneTor.Tools.Log;
using BraneTor.Wrappers;
using BraneTorSharedResources.Controls;
using BraneTorSharedResources.Extensions;
using FileSystemTools;
using Microsoft.Threading.Tasks.Extensions;
using NHibernate;
using NHibernate.Linq;
using NHibernate.Util;
using PdfReportProject;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using Xceed.Wpf.Toolkit;
using ElectronicFinancialStatements;
using ExceptionExtensionProject;
using Druki.Independents;
using Druki.Automation;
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
