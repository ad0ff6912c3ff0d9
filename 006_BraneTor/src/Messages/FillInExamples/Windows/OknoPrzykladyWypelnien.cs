using System;
using System.Windows;
using DrukProject.Entities.Package;
using WzoryDrukowWebService.DrukiWebService;

namespace BraneTor.Messages.FillInExamples.Windows
{
    public class OknoPrzykladyWypelnien : Window, IDisposable
    {
        public OknoPrzykladyWypelnien(PackageForm packageForm)
        {
        }

        public void PrzykladWypelnieniaWczytaj(PrzykladWypelnienia przyklad)
        {
        }

        public void Dispose()
        {
        }
    }
}
