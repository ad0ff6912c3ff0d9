#pragma warning disable 1591

namespace Nordazo.AktywacjaAplikacji.AktywacjaWebService {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3752.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.SoapTypeAttribute(Namespace="http://ws.vendor.example/soap/AppReg")]
    public partial class AktywacjaAplikacjiInfo : object, System.ComponentModel.INotifyPropertyChanged {
        
        private System.DateTime dataDoKoniecDniaField;
        
        private bool dataSprawdzeniaJestWczesniejszaNizZapisanaWRejestrzeField;

        private string imieField;
        
        private string nazwiskoField;
        
        private string firmaField;
        
        private string emailField;
        
        private System.DateTime dataOdField;
        
        private System.DateTime dataDoField;
        
        private string kluczField;
        
        private string kluczStartField;
        
        private string kluczStaryField;
        
        private string uzytkownikField;
        
        private string hasloField;
        
        private int rodzajAktywacjiIntField;
        
        private int idAplikacjaField;
        
        private int idUserField;
        
        private string tokenField;
        
        private bool zgodaPrzetwarzanieField;
        
        private bool zgodaOtrzymywanieNordazoField;
        
        private bool zgodaOtrzymywanieInniField;
        
        private int idEmailWeryfikacjaField;
        
        private string uidEmailWeryfikacjaField;
        
        private bool emailJestZweryfikowanyField;
        
        private bool licencjaJestPrawidlowaField;
        
        private System.Nullable<int> idAccessField;
        
        private AktywacjaLicencjiDaneStruktura aktywacjaLicencjiDaneField;
        
        private System.ComponentModel.PropertyChangedEventHandler PropertyChangedEvent;
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void MyPropertyChangedHandlers(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if ((e.PropertyName == "DataDo"))
            {
                this.DataDoKoniecDnia = this.KoniecDnia(this.DataDo);
            }
        }
        
        public Nordazo.AktywacjaAplikacji.Enums.StanAktywacji StanAktywacji
        {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                if ((this.DataDoKoniecDnia < System.DateTime.Now))
                {
                    return Nordazo.AktywacjaAplikacji.Enums.StanAktywacji.NIEAKTYWNA;
                }
                else
                {
                    return Nordazo.AktywacjaAplikacji.Enums.StanAktywacji.AKTYWNA;
                }
            }
        }
        
        public System.DateTime DataDoKoniecDnia
        {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return this.dataDoKoniecDniaField;
            }
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                this.dataDoKoniecDniaField = value;
            }
        }
        
        public double DniPoWygasnieciuLicencji
        {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                System.DateTime DateTimeProviderDateTime = ((CyvoLin.Entities.DateTimeResult)(CyvoLin.DateTimeProvider.GetCurrentDateTimeFromServerOrLocalSystem())).CurrentDateTime.Value;
                System.TimeSpan Difference = (DateTimeProviderDateTime - this.DataDoKoniecDnia);
                return Difference.TotalDays;
            }
        }
        
        public double DniDoKonca
        {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                System.DateTime DateTimeProviderDateTime = ((CyvoLin.Entities.DateTimeResult)(CyvoLin.DateTimeProvider.GetCurrentDateTimeFromServerOrLocalSystem())).CurrentDateTime.Value;
                System.TimeSpan Difference = (this.DataDoKoniecDnia - DateTimeProviderDateTime);
                return Difference.TotalDays;
            }
        }
        
        public bool LicencjaJestUszkodzona
        {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                if ((this.Klucz == null))
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
        }
        
        public bool DataSprawdzeniaJestWczesniejszaNizZapisanaWRejestrze
        {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return this.dataSprawdzeniaJestWczesniejszaNizZapisanaWRejestrzeField;
            }
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                this.dataSprawdzeniaJestWczesniejszaNizZapisanaWRejestrzeField = value;
            }
        }
        
        public bool AplikacjaJestKomercyjnaAktywna
        {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                if ((this.StanAktywacji != Nordazo.AktywacjaAplikacji.Enums.StanAktywacji.AKTYWNA))
                {
                    return false;
                }
                else
                {
                    if ((this.RodzajAktywacjiInt != 2))
                    {
                        return false;
                    }
                    else
                    {
                        return true;
                    }
                }
            }
        }
        
        public bool AplikacjaJestNiekomercyjnaAktywna
        {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                if ((this.StanAktywacji != Nordazo.AktywacjaAplikacji.Enums.StanAktywacji.AKTYWNA))
                {
                    return false;
                }
                else
                {
                    if ((this.RodzajAktywacjiInt != 1))
                    {
                        return false;
                    }
                    else
                    {
                        return true;
                    }
                }
            }
        }
        
        public bool AplikacjaJestKomercyjnaSieciowaAktywna
        {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return this.AplikacjaJestKomercyjnaAktywna;
            }
        }
        
        public bool AplikacjaJestKomercyjna
        {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return (this.RodzajAktywacjiInt == 2);
            }
        }
        
        public bool AplikacjaJestKomercyjnaSieciowa
        {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return (this.RodzajAktywacjiInt == 3);
            }
        }
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal string BuildLicenseString()
        {
            return (this.RodzajAktywacjiInt.ToString() + (this.Imie + (this.Nazwisko + (this.Firma + (this.Email + (this.DataOd.ToString(WzoryDrukowUstawienia.Ustawienia.FormatDatyOrazCzasu) + (this.DataDo.ToString(WzoryDrukowUstawienia.Ustawienia.FormatDatyOrazCzasu) + (this.Klucz + this.IdUser.ToString()))))))));
        }

        public string Imie
        {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return this.imieField;
            }
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                this.imieField = value;
                this.RaisePropertyChanged("Imie");
            }
        }
        
        public string Nazwisko
        {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return this.nazwiskoField;
            }
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                this.nazwiskoField = value;
                this.RaisePropertyChanged("Nazwisko");
            }
        }
        
        public string Firma
        {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return this.firmaField;
            }
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                this.firmaField = value;
                this.RaisePropertyChanged("Firma");
            }
        }
        
        public string Email
        {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return this.emailField;
            }
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                this.emailField = value;
                this.RaisePropertyChanged("Email");
            }
        }
        
        public System.DateTime DataOd
        {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return this.dataOdField;
            }
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                this.dataOdField = value;
                this.RaisePropertyChanged("DataOd");
            }
        }
        
        public System.DateTime DataDo
        {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return this.dataDoField;
            }
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                this.dataDoField = value;
                this.RaisePropertyChanged("DataDo");
            }
        }
        
        public string Klucz
        {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return this.kluczField;
            }
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                this.kluczField = value;
                this.RaisePropertyChanged("Klucz");
            }
        }

        public string KluczStart 
        {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return this.kluczStartField;
            }
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                this.kluczStartField = value;
                this.RaisePropertyChanged("KluczStart");
            }
        }

        public string KluczStary 
        {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return this.kluczStaryField;
            }
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                this.kluczStaryField = value;
                this.RaisePropertyChanged("KluczStary");
            }
        }

        public string Uzytkownik 
        {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return this.uzytkownikField;
            }
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                this.uzytkownikField = value;
                this.RaisePropertyChanged("Uzytkownik");
            }
        }

        public string Haslo 
        {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return this.hasloField;
            }
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                this.hasloField = value;
                this.RaisePropertyChanged("Haslo");
            }
        }
        
        public int RodzajAktywacjiInt
        {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return this.rodzajAktywacjiIntField;
            }
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                this.rodzajAktywacjiIntField = value;
                this.RaisePropertyChanged("RodzajAktywacjiInt");
            }
        }
        
        public int IdAplikacja
        {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return this.idAplikacjaField;
            }
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                this.idAplikacjaField = value;
                this.RaisePropertyChanged("IdAplikacja");
            }
        }
        
        public int IdUser
        {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return this.idUserField;
            }
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                this.idUserField = value;
                this.RaisePropertyChanged("IdUser");
            }
        }

        public string Token 
        {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return this.tokenField;
            }
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                this.tokenField = value;
                this.RaisePropertyChanged("Token");
            }
        }
        
        public bool ZgodaPrzetwarzanie
        {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return this.zgodaPrzetwarzanieField;
            }
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                this.zgodaPrzetwarzanieField = value;
                this.RaisePropertyChanged("ZgodaPrzetwarzanie");
            }
        }
        
        public bool ZgodaOtrzymywanieNordazo
        {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return this.zgodaOtrzymywanieNordazoField;
            }
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                this.zgodaOtrzymywanieNordazoField = value;
                this.RaisePropertyChanged("ZgodaOtrzymywanieNordazo");
            }
        }
        
        public bool ZgodaOtrzymywanieInni
        {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return this.zgodaOtrzymywanieInniField;
            }
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                this.zgodaOtrzymywanieInniField = value;
                this.RaisePropertyChanged("ZgodaOtrzymywanieInni");
            }
        }
        
        public int IdEmailWeryfikacja
        {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return this.idEmailWeryfikacjaField;
            }
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                this.idEmailWeryfikacjaField = value;
                this.RaisePropertyChanged("IdEmailWeryfikacja");
            }
        }

        public string UidEmailWeryfikacja 
        {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return this.uidEmailWeryfikacjaField;
            }
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                this.uidEmailWeryfikacjaField = value;
                this.RaisePropertyChanged("UidEmailWeryfikacja");
            }
        }

        public bool EmailJestZweryfikowany
        {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return this.emailJestZweryfikowanyField;
            }
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                this.emailJestZweryfikowanyField = value;
                this.RaisePropertyChanged("EmailJestZweryfikowany");
            }
        }

        public bool LicencjaJestPrawidlowa
        {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return this.licencjaJestPrawidlowaField;
            }
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                this.licencjaJestPrawidlowaField = value;
                this.RaisePropertyChanged("LicencjaJestPrawidlowa");
            }
        }
        
        [System.Xml.Serialization.SoapElementAttribute(IsNullable=true)]
        public System.Nullable<int> IdAccess
        {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return this.idAccessField;
            }
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                this.idAccessField = value;
                this.RaisePropertyChanged("IdAccess");
            }
        }
        
        public AktywacjaLicencjiDaneStruktura AktywacjaLicencjiDane
        {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return this.aktywacjaLicencjiDaneField;
            }
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                this.aktywacjaLicencjiDaneField = value;
                this.RaisePropertyChanged("AktywacjaLicencjiDane");
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged
        {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            add
            {
                System.ComponentModel.PropertyChangedEventHandler prevPropertyChangedHandler;
                System.ComponentModel.PropertyChangedEventHandler currPropertyChangedHandler = this.PropertyChangedEvent;
                do
                {
                    prevPropertyChangedHandler = currPropertyChangedHandler;
                    System.ComponentModel.PropertyChangedEventHandler newPropertyChangedHandler = ((System.ComponentModel.PropertyChangedEventHandler)(System.Delegate.Combine(prevPropertyChangedHandler, value)));
                    currPropertyChangedHandler = System.Threading.Interlocked.CompareExchange(ref this.PropertyChangedEvent, newPropertyChangedHandler, prevPropertyChangedHandler);
                }
                while ((currPropertyChangedHandler != prevPropertyChangedHandler));
            }
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            remove
            {
                System.ComponentModel.PropertyChangedEventHandler prevPropertyChangedHandler;
                System.ComponentModel.PropertyChangedEventHandler currPropertyChangedHandler = this.PropertyChangedEvent;
                do
                {
                    prevPropertyChangedHandler = currPropertyChangedHandler;
                    System.ComponentModel.PropertyChangedEventHandler newPropertyChangedHandler = ((System.ComponentModel.PropertyChangedEventHandler)(System.Delegate.Remove(prevPropertyChangedHandler, value)));
                    currPropertyChangedHandler = System.Threading.Interlocked.CompareExchange(ref this.PropertyChangedEvent, newPropertyChangedHandler, prevPropertyChangedHandler);
                }
                while ((currPropertyChangedHandler != prevPropertyChangedHandler));
            }
        }
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected void RaisePropertyChanged(string propertyName)
        {
            System.ComponentModel.PropertyChangedEventHandler evvPropertyChanged = this.PropertyChangedEvent;
            if ((evvPropertyChanged != null))
            {
                evvPropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
}

#pragma warning restore 1591
