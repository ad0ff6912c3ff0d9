namespace BraneTor.KomunikatyWebService {
    using System.Linq;
    using System.Xml.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3752.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.SoapTypeAttribute(Namespace="http://ws.example/soap/KomunikatyAplikacjiNordazo")]
    public class Komunikat : object, System.ComponentModel.INotifyPropertyChanged, WpfOknoInformacyjne.Interfaces.IKomunikat {
        
        private int idField;
        
        private string oknoTytulField;
        
        private string nazwaField;

        private string trescField;

        private int oknoSzerokoscField;

        private int oknoWysokoscField;

        private int oknoPozycjaField;

        private int czasStartField;

        private int czasTrwaniaField;

        private int czestotliwoscField;

        private string urlField;

        private int zrodloTresciField;

        public WpfOknoInformacyjne.Enums.Pozycja OknoPozycjaEnum
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return ((WpfOknoInformacyjne.Enums.Pozycja)OknoPozycja);
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                this.OknoPozycja = ((int)value);
            }
        }

        public WpfOknoInformacyjne.Enums.Czestotliwosc CzestotliwoscEnum
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return ((WpfOknoInformacyjne.Enums.Czestotliwosc)Czestotliwosc);
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                this.Czestotliwosc = ((int)value);
            }
        }

        public WpfOknoInformacyjne.Enums.ZrodloTresci ZrodloTresciEnum
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return ((WpfOknoInformacyjne.Enums.ZrodloTresci)ZrodloTresci);
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                this.ZrodloTresci = ((int)value);
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static Komunikat Wybierz(Komunikat[] komunikaty, KonfiguracjaUzytkownikaProjekt.KonfiguracjaUzytkownika konfiguracjaUzytkownika)
        {
            Komunikat komunikat = null;

            if (komunikaty?.Any() == true)
            {
                if (konfiguracjaUzytkownika?.WyswietloneKomunikaty?.Komunikaty?.Any() != true)
                {
                    komunikat = komunikaty.First();
                }
                else
                {
                    var k = komunikaty;
                    var x = 0;

                    while (true)
                    {
                        if (x >= k.Length)
                        {
                            break;
                        }

                        var komunikat1 = k[x];
                        KonfiguracjaUzytkownikaProjekt.WyswietlonyKomunikat wyswietlonyKomunikat = konfiguracjaUzytkownika.WyswietloneKomunikaty.Pobierz(komunikat1.Id);

                        System.DateTime? dataOstatniegoWyswietlenia = null;
                        bool wybierz = false;

                        if (wyswietlonyKomunikat != null)
                        {
                            dataOstatniegoWyswietlenia = wyswietlonyKomunikat.DataOstatniegoWyswietlenia();
                        }

                        switch (komunikat1.CzestotliwoscEnum)
                        {
                            case WpfOknoInformacyjne.Enums.Czestotliwosc.Zawsze:
                                wybierz = true;

                                break;

                            case WpfOknoInformacyjne.Enums.Czestotliwosc.Raz:
                                if (dataOstatniegoWyswietlenia == null)
                                {
                                    wybierz = true;
                                }

                                break;

                            case WpfOknoInformacyjne.Enums.Czestotliwosc.Codziennie:
                                if (dataOstatniegoWyswietlenia == null)
                                {
                                    wybierz = true;
                                }
                                else
                                {
                                    var dataWyswietlenia = dataOstatniegoWyswietlenia.Value;

                                    dataWyswietlenia = dataWyswietlenia.AddDays(1);

                                    if (dataWyswietlenia.Date <= System.DateTime.Now.Date)
                                    {
                                        wybierz = true;
                                    }
                                }

                                break;

                            case WpfOknoInformacyjne.Enums.Czestotliwosc.CoTydzien:
                                if (dataOstatniegoWyswietlenia == null)
                                {
                                    wybierz = true;
                                }
                                else
                                {
                                    var dataWyswietlenia = dataOstatniegoWyswietlenia.Value;
                                    var currentInfo = System.Globalization.DateTimeFormatInfo.CurrentInfo;

                                    if (currentInfo.Calendar.GetWeekOfYear(dataWyswietlenia, currentInfo.CalendarWeekRule, currentInfo.FirstDayOfWeek) !=
                                        currentInfo.Calendar.GetWeekOfYear(System.DateTime.Now, currentInfo.CalendarWeekRule, currentInfo.FirstDayOfWeek))
                                    {
                                        wybierz = true;
                                    }
                                }

                                break;

                            case WpfOknoInformacyjne.Enums.Czestotliwosc.CoMiesiac:
                                if (dataOstatniegoWyswietlenia == null)
                                {
                                    wybierz = true;
                                }
                                else
                                {
                                    var dataWyswietlenia = dataOstatniegoWyswietlenia.Value;

                                    if (dataWyswietlenia.Year != System.DateTime.Now.Year)
                                    {
                                        wybierz = true;
                                    }
                                    else
                                    {
                                        wybierz = dataWyswietlenia.Month != System.DateTime.Now.Month;
                                    }
                                }

                                break;

                            case WpfOknoInformacyjne.Enums.Czestotliwosc.CoRok:
                                if (dataOstatniegoWyswietlenia == null)
                                {
                                    wybierz = true;
                                }
                                else
                                {
                                    var dataWyswietlenia = dataOstatniegoWyswietlenia.Value;

                                    wybierz = dataWyswietlenia.Year != System.DateTime.Now.Year;
                                }

                                break;

                            case WpfOknoInformacyjne.Enums.Czestotliwosc.Co6Dni:
                                if (dataOstatniegoWyswietlenia == null)
                                {
                                    wybierz = true;
                                }
                                else
                                {
                                    var dataWyswietlenia = dataOstatniegoWyswietlenia.Value;

                                    dataWyswietlenia = dataWyswietlenia.AddDays(6);

                                    if (dataWyswietlenia.Date <= System.DateTime.Now.Date)
                                    {
                                        wybierz = true;
                                    }
                                }

                                break;

                            case WpfOknoInformacyjne.Enums.Czestotliwosc.Co5Dni:
                                if (dataOstatniegoWyswietlenia == null)
                                {
                                    wybierz = true;
                                }
                                else
                                {
                                    var dataWyswietlenia = dataOstatniegoWyswietlenia.Value;

                                    dataWyswietlenia = dataWyswietlenia.AddDays(5);

                                    if (dataWyswietlenia.Date <= System.DateTime.Now.Date)
                                    {
                                        wybierz = true;
                                    }
                                }

                                break;

                            case WpfOknoInformacyjne.Enums.Czestotliwosc.Co4Dni:
                                if (dataOstatniegoWyswietlenia == null)
                                {
                                    wybierz = true;
                                }
                                else
                                {
                                    var dataWyswietlenia = dataOstatniegoWyswietlenia.Value;

                                    dataWyswietlenia = dataWyswietlenia.AddDays(4);

                                    if (dataWyswietlenia.Date <= System.DateTime.Now.Date)
                                    {
                                        wybierz = true;
                                    }
                                }

                                break;

                            case WpfOknoInformacyjne.Enums.Czestotliwosc.Co3Dni:
                                if (dataOstatniegoWyswietlenia == null)
                                {
                                    wybierz = true;
                                }
                                else
                                {
                                    var dataWyswietlenia = dataOstatniegoWyswietlenia.Value;

                                    dataWyswietlenia = dataWyswietlenia.AddDays(3);

                                    if (dataWyswietlenia.Date <= System.DateTime.Now.Date)
                                    {
                                        wybierz = true;
                                    }
                                }

                                break;

                            case WpfOknoInformacyjne.Enums.Czestotliwosc.Co2Dni:
                                if (dataOstatniegoWyswietlenia == null)
                                {
                                    wybierz = true;
                                }
                                else
                                {
                                    var dataWyswietlenia = dataOstatniegoWyswietlenia.Value;

                                    dataWyswietlenia = dataWyswietlenia.AddDays(2);

                                    if (dataWyswietlenia.Date <= System.DateTime.Now.Date)
                                    {
                                        wybierz = true;
                                    }
                                }

                                break;
                        }

                        if (wybierz)
                        {
                            komunikat = komunikat1;

                            break;
                        }

                        x++;
                    }
                }
            }

            return komunikat;
        }


        public int Id {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return this.idField;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set {
                this.idField = value;
                this.RaisePropertyChanged("Id");
            }
        }
        
        public string OknoTytul {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return this.oknoTytulField;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set {
                this.oknoTytulField = value;
                this.RaisePropertyChanged("OknoTytul");
            }
        }
        
        public string Nazwa {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return this.nazwaField;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set {
                this.nazwaField = value;
                this.RaisePropertyChanged("Nazwa");
            }
        }
        
        public string Tresc {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return this.trescField;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set {
                this.trescField = value;
                this.RaisePropertyChanged("Tresc");
            }
        }
        
        public int OknoSzerokosc {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return this.oknoSzerokoscField;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set {
                this.oknoSzerokoscField = value;
                this.RaisePropertyChanged("OknoSzerokosc");
            }
        }
        
        public int OknoWysokosc {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return this.oknoWysokoscField;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set {
                this.oknoWysokoscField = value;
                this.RaisePropertyChanged("OknoWysokosc");
            }
        }
        
        public int OknoPozycja {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return this.oknoPozycjaField;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set {
                this.oknoPozycjaField = value;
                this.RaisePropertyChanged("OknoPozycja");
            }
        }
        
        public int CzasStart {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return this.czasStartField;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set {
                this.czasStartField = value;
                this.RaisePropertyChanged("CzasStart");
            }
        }
        
        public int CzasTrwania {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return this.czasTrwaniaField;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set {
                this.czasTrwaniaField = value;
                this.RaisePropertyChanged("CzasTrwania");
            }
        }

        public int Czestotliwosc {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return this.czestotliwoscField;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set {
                this.czestotliwoscField = value;
                this.RaisePropertyChanged("Czestotliwosc");
            }
        }

        [System.Xml.Serialization.SoapElementAttribute(IsNullable=true)]
        public string Url {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return this.urlField;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set {
                this.urlField = value;
                this.RaisePropertyChanged("Url");
            }
        }

        public int ZrodloTresci {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return this.zrodloTresciField;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set {
                this.zrodloTresciField = value;
                this.RaisePropertyChanged("ZrodloTresci");
            }
        }

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
