using System.ComponentModel;
using DrukProject.Proxy;
using DrukProject.Entities;

namespace DrukProject
{
    public partial class Kontrolka : KontrolkaBase, INotifyPropertyChanged, IKontrolkaProxy
    {
    }
}
