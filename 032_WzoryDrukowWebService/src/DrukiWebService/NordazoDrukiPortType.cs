namespace WzoryDrukowWebService.DrukiWebService {
    using System;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="http://ws.nordazo.pl/soap/NordazoDruki", ConfigurationName="DrukiWebService.NordazoDrukiPortType")]
    public interface NordazoDrukiPortType {
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:s", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true, Style=System.ServiceModel.OperationFormatStyle.Rpc, Use=System.ServiceModel.OperationFormatUse.Encoded)]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(JpkFileInformation))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(FinancialStatementFileInformation))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ListaFilmowInfo))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(PrzykladWypelnienia))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(DrukDzial))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Sciezka))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(DrukInfo))]
        DrukiOstatnieZmianyResponse DrukiOstatnieZmiany(DrukiOstatnieZmianyRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:s", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true, Style=System.ServiceModel.OperationFormatStyle.Rpc, Use=System.ServiceModel.OperationFormatUse.Encoded)]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(JpkFileInformation))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(FinancialStatementFileInformation))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ListaFilmowInfo))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(PrzykladWypelnienia))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(DrukDzial))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Sciezka))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(DrukInfo))]
        DrukiNajpopularniejszeResponse DrukiNajpopularniejsze(DrukiNajpopularniejszeRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:s", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true, Style=System.ServiceModel.OperationFormatStyle.Rpc, Use=System.ServiceModel.OperationFormatUse.Encoded)]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(JpkFileInformation))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(FinancialStatementFileInformation))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ListaFilmowInfo))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(PrzykladWypelnienia))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(DrukDzial))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Sciezka))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(DrukInfo))]
        DrukNajnowszaWersjaCzasowaResponse DrukNajnowszaWersjaCzasowa(DrukNajnowszaWersjaCzasowaRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:s", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true, Style=System.ServiceModel.OperationFormatStyle.Rpc, Use=System.ServiceModel.OperationFormatUse.Encoded)]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(JpkFileInformation))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(FinancialStatementFileInformation))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ListaFilmowInfo))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(PrzykladWypelnienia))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(DrukDzial))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Sciezka))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(DrukInfo))]
        DrukNajnowszaWersjaPlikuResponse DrukNajnowszaWersjaPliku(DrukNajnowszaWersjaPlikuRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:s", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true, Style=System.ServiceModel.OperationFormatStyle.Rpc, Use=System.ServiceModel.OperationFormatUse.Encoded)]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(JpkFileInformation))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(FinancialStatementFileInformation))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ListaFilmowInfo))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(PrzykladWypelnienia))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(DrukDzial))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Sciezka))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(DrukInfo))]
        DrukiNajnowszaWersjaCzasowaResponse DrukiNajnowszaWersjaCzasowa(DrukiNajnowszaWersjaCzasowaRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:s", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true, Style=System.ServiceModel.OperationFormatStyle.Rpc, Use=System.ServiceModel.OperationFormatUse.Encoded)]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(JpkFileInformation))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(FinancialStatementFileInformation))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ListaFilmowInfo))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(PrzykladWypelnienia))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(DrukDzial))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Sciezka))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(DrukInfo))]
        DrukiNajnowszaWersjaPlikuResponse DrukiNajnowszaWersjaPliku(DrukiNajnowszaWersjaPlikuRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:s", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true, Style=System.ServiceModel.OperationFormatStyle.Rpc, Use=System.ServiceModel.OperationFormatUse.Encoded)]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(JpkFileInformation))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(FinancialStatementFileInformation))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ListaFilmowInfo))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(PrzykladWypelnienia))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(DrukDzial))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Sciezka))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(DrukInfo))]
        PobierzUpoInfoResponse PobierzUpoInfo(PobierzUpoInfoRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:s", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true, Style=System.ServiceModel.OperationFormatStyle.Rpc, Use=System.ServiceModel.OperationFormatUse.Encoded)]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(JpkFileInformation))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(FinancialStatementFileInformation))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ListaFilmowInfo))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(PrzykladWypelnienia))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(DrukDzial))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Sciezka))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(DrukInfo))]
        PobierzDrukInfoResponse PobierzDrukInfo(PobierzDrukInfoRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:s", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true, Style=System.ServiceModel.OperationFormatStyle.Rpc, Use=System.ServiceModel.OperationFormatUse.Encoded)]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(JpkFileInformation))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(FinancialStatementFileInformation))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ListaFilmowInfo))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(PrzykladWypelnienia))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(DrukDzial))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Sciezka))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(DrukInfo))]
        ListaDzialowGlownychResponse ListaDzialowGlownych(ListaDzialowGlownychRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:s", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true, Style=System.ServiceModel.OperationFormatStyle.Rpc, Use=System.ServiceModel.OperationFormatUse.Encoded)]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(JpkFileInformation))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(FinancialStatementFileInformation))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ListaFilmowInfo))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(PrzykladWypelnienia))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(DrukDzial))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Sciezka))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(DrukInfo))]
        PropozycjaDrukuZglosResponse PropozycjaDrukuZglos(PropozycjaDrukuZglosRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:s", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true, Style=System.ServiceModel.OperationFormatStyle.Rpc, Use=System.ServiceModel.OperationFormatUse.Encoded)]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(JpkFileInformation))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(FinancialStatementFileInformation))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ListaFilmowInfo))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(PrzykladWypelnienia))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(DrukDzial))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Sciezka))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(DrukInfo))]
        UwagaDoDrukuZglosResponse UwagaDoDrukuZglos(UwagaDoDrukuZglosRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:s", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true, Style=System.ServiceModel.OperationFormatStyle.Rpc, Use=System.ServiceModel.OperationFormatUse.Encoded)]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(JpkFileInformation))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(FinancialStatementFileInformation))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ListaFilmowInfo))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(PrzykladWypelnienia))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(DrukDzial))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Sciezka))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(DrukInfo))]
        PobierzPrzykladyWypelnienResponse PobierzPrzykladyWypelnien(PobierzPrzykladyWypelnienRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:s", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true, Style=System.ServiceModel.OperationFormatStyle.Rpc, Use=System.ServiceModel.OperationFormatUse.Encoded)]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(JpkFileInformation))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(FinancialStatementFileInformation))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ListaFilmowInfo))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(PrzykladWypelnienia))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(DrukDzial))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Sciezka))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(DrukInfo))]
        DaneAutoryzujaceInfoResponse DaneAutoryzujaceInfo(DaneAutoryzujaceInfoRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:s", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true, Style=System.ServiceModel.OperationFormatStyle.Rpc, Use=System.ServiceModel.OperationFormatUse.Encoded)]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(JpkFileInformation))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(FinancialStatementFileInformation))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ListaFilmowInfo))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(PrzykladWypelnienia))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(DrukDzial))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Sciezka))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(DrukInfo))]
        PobierzFilmyInstruktazoweResponse PobierzFilmyInstruktazowe(PobierzFilmyInstruktazoweRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:s", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true, Style=System.ServiceModel.OperationFormatStyle.Rpc, Use=System.ServiceModel.OperationFormatUse.Encoded)]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(JpkFileInformation))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(FinancialStatementFileInformation))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ListaFilmowInfo))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(PrzykladWypelnienia))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(DrukDzial))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Sciezka))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(DrukInfo))]
        GetRemoteServiceCredentialsResponse GetRemoteServiceCredentials(GetRemoteServiceCredentialsRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:s", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true, Style=System.ServiceModel.OperationFormatStyle.Rpc, Use=System.ServiceModel.OperationFormatUse.Encoded)]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(JpkFileInformation))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(FinancialStatementFileInformation))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ListaFilmowInfo))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(PrzykladWypelnienia))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(DrukDzial))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Sciezka))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(DrukInfo))]
        GetChangelogResponse GetChangelog(GetChangelogRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:s", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true, Style=System.ServiceModel.OperationFormatStyle.Rpc, Use=System.ServiceModel.OperationFormatUse.Encoded)]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(JpkFileInformation))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(FinancialStatementFileInformation))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ListaFilmowInfo))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(PrzykladWypelnienia))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(DrukDzial))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Sciezka))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(DrukInfo))]
        PobierzInformacjeODrukuResponse PobierzInformacjeODruku(PobierzInformacjeODrukuRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:s", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true, Style=System.ServiceModel.OperationFormatStyle.Rpc, Use=System.ServiceModel.OperationFormatUse.Encoded)]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(JpkFileInformation))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(FinancialStatementFileInformation))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ListaFilmowInfo))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(PrzykladWypelnienia))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(DrukDzial))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Sciezka))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(DrukInfo))]
        PobierzDaneDrukuResponse PobierzDaneDruku(PobierzDaneDrukuRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:s", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true, Style=System.ServiceModel.OperationFormatStyle.Rpc, Use=System.ServiceModel.OperationFormatUse.Encoded)]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(JpkFileInformation))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(FinancialStatementFileInformation))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ListaFilmowInfo))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(PrzykladWypelnienia))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(DrukDzial))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Sciezka))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(DrukInfo))]
        PobierzInformacjeODokumentachIFakturachResponse PobierzInformacjeODokumentachIFakturach(PobierzInformacjeODokumentachIFakturachRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:s", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true, Style=System.ServiceModel.OperationFormatStyle.Rpc, Use=System.ServiceModel.OperationFormatUse.Encoded)]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(JpkFileInformation))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(FinancialStatementFileInformation))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ListaFilmowInfo))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(PrzykladWypelnienia))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(DrukDzial))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Sciezka))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(DrukInfo))]
        PobierzInformacjeONajnowszejWersjiDokumentuResponse PobierzInformacjeONajnowszejWersjiDokumentu(PobierzInformacjeONajnowszejWersjiDokumentuRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:s", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true, Style=System.ServiceModel.OperationFormatStyle.Rpc, Use=System.ServiceModel.OperationFormatUse.Encoded)]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(JpkFileInformation))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(FinancialStatementFileInformation))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ListaFilmowInfo))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(PrzykladWypelnienia))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(DrukDzial))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Sciezka))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(DrukInfo))]
        GetFinancialStatementFileInformationResponse GetFinancialStatementFileInformation(GetFinancialStatementFileInformationRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:s", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true, Style=System.ServiceModel.OperationFormatStyle.Rpc, Use=System.ServiceModel.OperationFormatUse.Encoded)]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(JpkFileInformation))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(FinancialStatementFileInformation))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ListaFilmowInfo))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(PrzykladWypelnienia))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(DrukDzial))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Sciezka))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(DrukInfo))]
        GetRelatedFormInformationResponse GetRelatedFormInformation(GetRelatedFormInformationRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:s", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true, Style=System.ServiceModel.OperationFormatStyle.Rpc, Use=System.ServiceModel.OperationFormatUse.Encoded)]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(JpkFileInformation))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(FinancialStatementFileInformation))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ListaFilmowInfo))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(PrzykladWypelnienia))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(DrukDzial))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Sciezka))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(DrukInfo))]
        GetJpkFileInformationResponse GetJpkFileInformation(GetJpkFileInformationRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:s", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true, Style=System.ServiceModel.OperationFormatStyle.Rpc, Use=System.ServiceModel.OperationFormatUse.Encoded)]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(JpkFileInformation))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(FinancialStatementFileInformation))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ListaFilmowInfo))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(PrzykladWypelnienia))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(DrukDzial))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Sciezka))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(DrukInfo))]
        AllowToUseXmlDsigFilter2ForKrsResponse AllowToUseXmlDsigFilter2ForKrs(AllowToUseXmlDsigFilter2ForKrsRequest request);
    }
}
