using System;
using System.Collections.Generic;

namespace BazaKontrahentowProject.Interfaces
{
    /// <summary>
    /// Invoice contract; the P_ codes in the comments give the field each property fills, and null
    /// amounts stand for a field left out.
    /// </summary>
    public interface IFaktura
    {
        int Id { get; set; }
        /// <summary>
        /// Data wystawienia (P_1).
        /// </summary>
        DateTime? DataWystawienia { get; set; }
        /// <summary>
        /// Nr faktury (P_2).
        /// </summary>
        string NrFaktury { get; set; }
        /// <summary>
        /// Nazwa nabywcy (P_3A).
        /// </summary>
        string NazwaNabywcy { get; set; }
        /// <summary>
        /// Adres nabywcy (P_3B).
        /// </summary>
        string AdresNabywcy { get; set; }
        /// <summary>
        /// Nazwa sprzedawcy (P_3C).
        /// </summary>
        string NazwaSprzedawcy { get; set; }
        /// <summary>
        /// Adres sprzedawcy (P_3D).
        /// </summary>
        string AdresSprzedawcy { get; set; }
        /// <summary>
        /// Prefix of the taxpayer EU VAT number, kept separate from NrVATUEPodatnika.
        /// </summary>
        string PrefiksPodatnikaVATUE { get; set; }
        /// <summary>
        /// Numer VAT UE podatnika (P_4A).
        /// </summary>
        string NrVATUEPodatnika { get; set; }
        /// <summary>
        /// Prefix of the buyer EU VAT number, kept separate from NrVATUENabywcy.
        /// </summary>
        string PrefiksNabywcyVATUE { get; set; }
        /// <summary>
        /// Numer VAT UE nabywcy (P_5A).
        /// </summary>
        string NrVATUENabywcy { get; set; }
        /// <summary>
        /// Data otrzymania zapłaty (P_6).
        /// </summary>
        DateTime? DataOtrzymaniaZaplaty { get; set; }
        /// <summary>
        /// Podstawa opodatkowania (P_13_1)
        /// </summary>
        decimal? SumaSprzedazyNetto23 { get; set; }
        /// <summary>
        /// Podatek należny (P_14_1)
        /// </summary>
        decimal? KwotaPodatku23 { get; set; }
        /// <summary>
        /// Podatek należny w PLN (P_14_1W).
        /// </summary>
        decimal? KwotaPodatkuPrzeliczona23 { get; set; }
        /// <summary>
        /// Podstawa opodatkowania (P_13_2).
        /// </summary>
        decimal? SumaSprzedazyNetto8 { get; set; }
        /// <summary>
        /// Podatek należny (P_14_2).
        /// </summary>
        decimal? KwotaPodatku8 { get; set; }
        /// <summary>
        /// Podatek należny w PLN (P_14_2W).
        /// </summary>
        decimal? KwotaPodatkuPrzeliczona8 { get; set; }
        /// <summary>
        /// Podstawa opodatkowania (P_13_3).
        /// </summary>
        decimal? SumaSprzedazyNetto5 { get; set; }
        /// <summary>
        /// Podatek należny (P_14_3).
        /// </summary>
        decimal? KwotaPodatku5 { get; set; }
        /// <summary>
        /// Podatek należny w PLN (P_14_3W).
        /// </summary>
        decimal? KwotaPodatkuPrzeliczona5 { get; set; }
        /// <summary>
        /// Podstawa opodatkowania (P_13_4).
        /// </summary>
        decimal? SumaSprzedazyNettoRez1 { get; set; }
        /// <summary>
        /// Podatek należny (P_14_4).
        /// </summary>
        decimal? KwotaPodatkuNettoRez1 { get; set; }
        /// <summary>
        /// Podatek należny w PLN (P_14_4W).
        /// </summary>
        decimal? KwotaPodatkuPrzeliczonaRez1 { get; set; }
        /// <summary>
        /// Podstawa opodatkowania (P_13_5).
        /// </summary>
        decimal? SumaSprzedazyNettoRez2 { get; set; }
        /// <summary>
        /// Podatek należny (P_14_5).
        /// </summary>
        decimal? KwotaPodatkuNettoRez2 { get; set; }
        /// <summary>
        /// Podstawa opodatkowania (P_13_6).
        /// </summary>
        decimal? SumaSprzedazyNetto0 { get; set; }
        /// <summary>
        /// Wartość sprzedaży zwolnionej z podatku lub nie podlegającej opodatkowaniu (P_13_11).
        /// </summary>
        decimal? SumaSprzedazyZwolnionej { get; set; }
        /// <summary>
        /// Kwota należności ogółem (P_15).
        /// </summary>
        decimal? KwotaNaleznosciOgolem { get; set; }
        /// <summary>
        /// Kwota otrzymanej zaliczki (w przypadku zastosowania metody kasowej (P_16)).
        /// </summary>
        decimal? ZalZaplata { get; set; }
        /// <summary>
        /// Kwota podatku z otrzymanej zaliczki (w przypadku zastosowania metody kasowej (P_17)).
        /// </summary>
        decimal? ZalPodatek { get; set; }
        /// <summary>
        /// Metoda kasowa (P_19A).
        /// </summary>
        bool FaMetodaKasowa { get; set; }
        /// <summary>
        /// Samofakturowanie (P_19B).
        /// </summary>
        bool FaSamofakturowanie { get; set; }
        /// <summary>
        /// Odwrotne obciążenie (P_19C).
        /// </summary>
        bool FaOdwrotneObciazenie { get; set; }
        /// <summary>
        /// Zwolniona z VAT (P_19D).
        /// </summary>
        bool FaZwolnionaZVAT { get; set; }
        /// <summary>
        /// Podzielona płatność (P_19E).
        /// </summary>
        bool FaPodzielonaPlatnosc { get; set; }
        /// <summary>
        /// Nowe środki transportu (P_19F).
        /// </summary>
        bool FaNoweSrodkiTransportu { get; set; }
        /// <summary>
        /// Podstawa prawna zwolnienia (P_19).
        /// </summary>
        string PodstPrZwolnienia { get; set; }
        /// <summary>
        /// Podstawa prawna ze względu na proporcjalność (P_19A).
        /// </summary>
        string PodstPrUEZwolnienia { get; set; }
        /// <summary>
        /// Podstawa prawna ze względu na inny przepis (P_19B).
        /// </summary>
        string PodstPrInneZwolnienia { get; set; }
        /// <summary>
        /// Niepoprawność ustaw P_17.
        /// </summary>
        bool FaKomornik { get; set; }
        /// <summary>
        /// Nazwa komornika sądowego (P_17A).
        /// </summary>
        string NazwaKomornika { get; set; }
        /// <summary>
        /// Adres komornika sądowego (P_17B).
        /// </summary>
        string AdresKomornika { get; set; }
        /// <summary>
        /// Niepoprawność ustaw P_18.
        /// </summary>
        bool FaPrzedstawicielPodatkowy { get; set; }
        /// <summary>
        /// Nazwa przedstawiciela podatkowego (P_18A).
        /// </summary>
        string NazwaPrzedstawiciela { get; set; }
        /// <summary>
        /// Adres przedstawiciela podatkowego (P_18B).
        /// </summary>
        string AdresPrzedstawiciela { get; set; }
        /// <summary>
        /// Nr NIP przedstawiciela podatkowego (P_18C).
        /// </summary>
        string NrNipPrzedstawiciela { get; set; }
        /// <summary>
        /// Data dopuszczenia nowego środka transportu do używania (P_22A).
        /// </summary>
        DateTime? DataDopuszczeniaNowegoSrodkaTransportuDoUzytkowania { get; set; }
        /// <summary>
        /// Przebieg pojazdu (P_22B).
        /// </summary>
        string PrzebiegPojazdu { get; set; }
        /// <summary>
        /// Liczba godzin roboczych używania nowego środka transportu (P_22D).
        /// </summary>
        string LiczbaGodzinRoboczychUzywania { get; set; }
        /// <summary>
        /// Transakcje trójstronne (P_43A).
        /// </summary>
        bool FaTransakcjeTrojstronne { get; set; }
        /// <summary>
        /// Marża biura podróży (P_43B).
        /// </summary>
        bool FaMarzaBiuraPodrozy { get; set; }
        /// <summary>
        /// Towary używane (P_43C).
        /// </summary>
        bool FaTowaryUzywane { get; set; }
        /// <summary>
        /// Rodzaj FA-Marża (P_43D).
        /// </summary>
        string RodzajFaMarza { get; set; }
        /// <summary>
        /// Rodzaj faktury (P_44).
        /// </summary>
        /// <remarks>
        /// KOREKTA: określa, że jest to faktura korygująca (korekta do faktury),
        /// KOREKTA_TECHNICZNA: określa, że jest to technicza faktura korygująca (korekta do faktury dotyczy braków formalnych),
        /// </remarks>
        string RodzajFaktury { get; set; }
        /// <summary>
        /// Przyczyna korekty (P_45).
        /// </summary>
        string PrzyczynaKorekty { get; set; }
        /// <summary>
        /// Nr faktury korygowanej (P_46).
        /// </summary>
        string NrFaKorygowanej { get; set; }
        /// <summary>
        /// Okres faktury korygowanej (P_47).
        /// </summary>
        string OkresFaKorygowanej { get; set; }
        /// <summary>
        /// Stawka1 to Stawka5 are nullable rate values, separate from the per-rate amount
        /// properties.
        /// </summary>
        decimal? Stawka1 { get; set; }
        decimal? Stawka2 { get; set; }
        decimal? Stawka3 { get; set; }
        decimal? Stawka4 { get; set; }
        decimal? Stawka5 { get; set; }
        /// <summary>
        /// Waluta (KodWaluty).
        /// </summary>
        string FaWaluta { get; set; }
        /// <summary>
        /// Numbers of advance invoices, all held in one string.
        /// </summary>
        string FaNumeryFakturZaliczkowych { get; set; }
        /// <summary>
        /// Wersja JPK_FA.
        /// </summary>
        string FaWersjaJpkFa { get; set; }
        /// <summary>
        /// Kurs Waluty.
        /// </summary>
        string FaKursWaluty { get; set; }
        /// <summary>
        /// Wiersze faktury.
        /// </summary>
        ISet<Entities.FakturaWiersz> FakturaWiersze { get; set; }
        /// <summary>
        /// Powiązanie zależne.
        /// </summary>
        Entities.Zamowienie Zamowienie { get; set; }
        /// <summary>
        /// Logiczny wyznacznik potwierdzający, że ma już nową wersję.
        /// </summary>
        bool IsObsolete { get; set; }
        /// <summary>
        /// Flag paired with IsObsolete, marking an invoice that still has to be moved to the new
        /// version.
        /// </summary>
        bool NeedToBeUpdatedToNewVersion { get; set; }

    }
}
