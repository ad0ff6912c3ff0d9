/*
 * Wraps a ZestawienieJPKFA entity in a MarshalByRefObject. The wrapper can be used by reference
 * across AppDomain boundaries and exposes the IJPK, IZestawienieJPKFA and IWyszukiwanie members.
 * Header, address and count properties read and write straight through to the wrapped entity via
 * interface casts, so the proxy keeps no copy of those values. Money and rate values pass through
 * JPKHelper conversions in both directions. On construction the proxy also builds one FakturaProxy
 * per invoice of the entity.
 */
using System.Collections.Generic;
using System.Linq;

using BazaKontrahentowProject.Entities;
using BazaKontrahentowProject.Entities.Helpers;
using BazaKontrahentowProject.Interfaces;

namespace BazaKontrahentowProject.Proxy
{
    public class ZestawienieJPKFAProxy: System.MarshalByRefObject, IZestawienieJPKFA, IJPK, IWyszukiwanie
    {
        #region ZestawienieJPKFA

        /// <summary>
        /// Only the constructors assign the entity. Every forwarding property below acts on this
        /// one instance.
        /// </summary>
        public ZestawienieJPKFA ZestawienieJPKFA { get; private set; }
        #endregion

        #region ZestawienieJPKFAProxy

        public ZestawienieJPKFAProxy()
        {
            ZestawienieJPKFA = new ZestawienieJPKFA();
            // This call must come after the entity is assigned, because it reads
            // ZestawienieJPKFA.Faktury.
            FakturyProxyWypelnij();
        }

        /// <summary>
        /// The given entity is wrapped as is. A null argument fails at once with a
        /// NullReferenceException when FakturyProxyWypelnij reads its Faktury.
        /// </summary>
        public ZestawienieJPKFAProxy(ZestawienieJPKFA zestawienieJPKFA)
        {
            ZestawienieJPKFA = zestawienieJPKFA;
            FakturyProxyWypelnij();
        }

        /// <summary>
        /// Builds a fresh list with one FakturaProxy per invoice, in the entity's order. The list
        /// is a snapshot, so invoices added to or removed from the entity afterwards are not
        /// reflected in it.
        /// </summary>
        private void FakturyProxyWypelnij()
        {
            FakturyProxy = new List<FakturaProxy>();
            foreach (var faktura in ZestawienieJPKFA.Faktury) FakturyProxy.Add(new FakturaProxy(faktura));
        }
        #endregion

        #region IJPK

        /// <summary>
        /// The cast to the interface reaches the entity's interface member whether it is
        /// implemented explicitly or implicitly. The value lives only in the entity.
        /// </summary>
        public string KodFormularza { get { return ((IJPK)ZestawienieJPKFA).KodFormularza; } set { ((IJPK)ZestawienieJPKFA).KodFormularza = value; } }
        /// <summary>
        /// Although it sits among the IJPK members, WersjaJpkFa is forwarded through
        /// IZestawienieJPKFA.
        /// </summary>
        public string WersjaJpkFa { get { return ((IZestawienieJPKFA)ZestawienieJPKFA).WersjaJpkFa; } set { ((IZestawienieJPKFA)ZestawienieJPKFA).WersjaJpkFa = value; } }
        public int WariantFormularza { get { return ((IJPK)ZestawienieJPKFA).WariantFormularza; } set { ((IJPK)ZestawienieJPKFA).WariantFormularza = value; } }
        public int CelZlozenia { get { return ((IJPK)ZestawienieJPKFA).CelZlozenia; } set { ((IJPK)ZestawienieJPKFA).CelZlozenia = value; } }

        public System.DateTime? DataWytworzeniaJPK { get { return ((IJPK)ZestawienieJPKFA).DataWytworzeniaJPK; } set { ((IJPK)ZestawienieJPKFA).DataWytworzeniaJPK = value; } }
        public System.DateTime? DataOd { get { return ((IJPK)ZestawienieJPKFA).DataOd; } set { ((IJPK)ZestawienieJPKFA).DataOd = value; } }
        public System.DateTime? DataDo { get { return ((IJPK)ZestawienieJPKFA).DataDo; } set { ((IJPK)ZestawienieJPKFA).DataDo = value; } }
        public string DomyslnyKodWaluty { get { return ((IJPK)ZestawienieJPKFA).DomyslnyKodWaluty; } set { ((IJPK)ZestawienieJPKFA).DomyslnyKodWaluty = value; } }
        public string KodUrzedu { get { return ((IJPK)ZestawienieJPKFA).KodUrzedu; } set { ((IJPK)ZestawienieJPKFA).KodUrzedu = value; } }
        public string NIP { get { return ((IJPK)ZestawienieJPKFA).NIP; } set { ((IJPK)ZestawienieJPKFA).NIP = value; } }
        public string PelnaNazwa { get { return ((IJPK)ZestawienieJPKFA).PelnaNazwa; } set { ((IJPK)ZestawienieJPKFA).PelnaNazwa = value; } }
        public string Regon { get { return ((IJPK)ZestawienieJPKFA).Regon; } set { ((IJPK)ZestawienieJPKFA).Regon = value; } }
        public string KodKraju { get { return ((IJPK)ZestawienieJPKFA).KodKraju; } set { ((IJPK)ZestawienieJPKFA).KodKraju = value; } }
        public string Wojewodztwo { get { return ((IJPK)ZestawienieJPKFA).Wojewodztwo; } set { ((IJPK)ZestawienieJPKFA).Wojewodztwo = value; } }
        public string Powiat { get { return ((IJPK)ZestawienieJPKFA).Powiat; } set { ((IJPK)ZestawienieJPKFA).Powiat = value; } }
        public string Gmina { get { return ((IJPK)ZestawienieJPKFA).Gmina; } set { ((IJPK)ZestawienieJPKFA).Gmina = value; } }
        public string Ulica { get { return ((IJPK)ZestawienieJPKFA).Ulica; } set { ((IJPK)ZestawienieJPKFA).Ulica = value; } }
        public string NrDomu { get { return ((IJPK)ZestawienieJPKFA).NrDomu; } set { ((IJPK)ZestawienieJPKFA).NrDomu = value; } }
        public string NrLokalu { get { return ((IJPK)ZestawienieJPKFA).NrLokalu; } set { ((IJPK)ZestawienieJPKFA).NrLokalu = value; } }
        public string Miejscowosc { get { return ((IJPK)ZestawienieJPKFA).Miejscowosc; } set { ((IJPK)ZestawienieJPKFA).Miejscowosc = value; } }
        public string KodPocztowy { get { return ((IJPK)ZestawienieJPKFA).KodPocztowy; } set { ((IJPK)ZestawienieJPKFA).KodPocztowy = value; } }
        public string Poczta { get { return ((IJPK)ZestawienieJPKFA).Poczta; } set { ((IJPK)ZestawienieJPKFA).Poczta = value; } }

        #endregion

        #region IZestawienieJPKFA

        /// <summary>
        /// Counts are forwarded unchanged. Only the decimal totals below are converted.
        /// </summary>
        public int LiczbaFaktur { get { return ((IZestawienieJPKFA)ZestawienieJPKFA).LiczbaFaktur; } set { ((IZestawienieJPKFA)ZestawienieJPKFA).LiczbaFaktur = value; } }
        /// <summary>
        /// Reading and writing both delegate to JPKHelper with the same argument 2, so the getter
        /// and setter stay paired. This property reaches the entity's member directly, not through
        /// the interface cast.
        /// </summary>
        public decimal? WartoscFaktur { get { return JPKHelper.ValueConverterGet(ZestawienieJPKFA.WartoscFaktur, 2); } set { ZestawienieJPKFA.WartoscFaktur = JPKHelper.ValueConverterSet(value, 2); } }

        public int LiczbaWierszyFaktur { get { return ((IZestawienieJPKFA)ZestawienieJPKFA).LiczbaWierszyFaktur; } set { ((IZestawienieJPKFA)ZestawienieJPKFA).LiczbaWierszyFaktur = value; } }
        public decimal? WartoscWierszyFaktur { get { return JPKHelper.ValueConverterGet(ZestawienieJPKFA.WartoscWierszyFaktur, 2); } set { ZestawienieJPKFA.WartoscWierszyFaktur = JPKHelper.ValueConverterSet(value, 2); } }

        public int LiczbaZamowien { get { return ((IZestawienieJPKFA)ZestawienieJPKFA).LiczbaZamowien; } set { ((IZestawienieJPKFA)ZestawienieJPKFA).LiczbaZamowien = value; } }
        public decimal? WartoscZamowien { get { return JPKHelper.ValueConverterGet(ZestawienieJPKFA.WartoscZamowien, 2); } set { ZestawienieJPKFA.WartoscZamowien = JPKHelper.ValueConverterSet(value, 2); } }

        /// <summary>
        /// Rates 1 to 5 follow the same paired JPKHelper conversion with argument 2.
        /// </summary>
        public decimal? Stawka1 { get { return JPKHelper.ValueConverterGet(ZestawienieJPKFA.Stawka1, 2); } set { ZestawienieJPKFA.Stawka1 = JPKHelper.ValueConverterSet(value, 2); }
        }
        public decimal? Stawka2 { get { return JPKHelper.ValueConverterGet(ZestawienieJPKFA.Stawka2, 2); } set { ZestawienieJPKFA.Stawka2 = JPKHelper.ValueConverterSet(value, 2); }
        }
        public decimal? Stawka3 { get { return JPKHelper.ValueConverterGet(ZestawienieJPKFA.Stawka3, 2); } set { ZestawienieJPKFA.Stawka3 = JPKHelper.ValueConverterSet(value, 2); }
        }
        public decimal? Stawka4 { get { return JPKHelper.ValueConverterGet(ZestawienieJPKFA.Stawka4, 2); } set { ZestawienieJPKFA.Stawka4 = JPKHelper.ValueConverterSet(value, 2); }
        }
        public decimal? Stawka5 { get { return JPKHelper.ValueConverterGet(ZestawienieJPKFA.Stawka5, 2); } set { ZestawienieJPKFA.Stawka5 = JPKHelper.ValueConverterSet(value, 2); }
        }

        #endregion

        #region IWyszukiwanie

        /// <summary>
        /// Computed on every read, so it always reflects the current NIP and PelnaNazwa of the
        /// entity.
        /// </summary>
        public string WyszukiwanieFraza
        {
            get
            {
                var komorki = new[] { NIP, PelnaNazwa };
                // Null or empty parts are dropped before the remaining ones are joined with a
                // space. For example, NIP "5260001246" with PelnaNazwa null gives "5260001246",
                // and both empty gives an empty string.
                return komorki.Any() ? string.Join(" ", komorki.Where(x => !string.IsNullOrEmpty(x)).ToArray()) : string.Empty;
            }
        }

        #endregion

        #region Wyslane

        public bool Wyslane
        {
            get { return ((IZestawienieJPKFA)ZestawienieJPKFA).Wyslane; }
            set { ((IZestawienieJPKFA)ZestawienieJPKFA).Wyslane = value; }
        }

        #endregion

        #region FakturyProxy

        /// <summary>
        /// The setter is private, so callers cannot replace the list. Adding to or removing from it
        /// does not change the entity's Faktury collection.
        /// </summary>
        public List<FakturaProxy> FakturyProxy { get; private set; }

        #endregion
    }
}
