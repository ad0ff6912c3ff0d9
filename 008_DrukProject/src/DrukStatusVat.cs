/*
 * Holds one VAT status message for a printout and implements INotifyPropertyChanged, so setting
 * StatusVatKomunikat to a different value notifies every subscribed listener.
 */
using System;
using System.Runtime.CompilerServices;
using System.ComponentModel;
namespace DrukProject
{
    #region klasa zbierajaca informacje o statusie VAT do drukowania
    [Serializable()]
    public class DrukStatusVat : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        private void OnPropertyChanged(object sender, string Opis)
        {

            // Copying the event to a local first means a subscriber removed between the null check
            // and the call cannot cause a null invocation.
            PropertyChangedEventHandler e = PropertyChanged;
            if (null == e) return;
            e(sender, new PropertyChangedEventArgs(Opis));

        }

        private string statusVatKomunikat;
        public string StatusVatKomunikat
        {
            get { return this.statusVatKomunikat; }
            set
            {
                // Assigning an equal string, including null over null, raises no event.
                if (this.statusVatKomunikat != value)
                {
                    this.statusVatKomunikat = value;
                    OnPropertyChanged(this, ClassExtensionProject.MembersOf<DrukStatusVat>.GetName(x=>x.StatusVatKomunikat));
                }
            }
        }


        public DrukStatusVat()
        {
            
        }




    }

    #endregion

}
