/*
 * Applications that use the forms, serialized to XML through XmlEnum as their numeric text; for
 * example, the member valued 5 is written as "5". No member has value 3 or 4, and XmlSerializer
 * accepts only the listed texts, so "3" or "4" cannot be read back.
 */
using System;
using System.ComponentModel;
using System.Xml.Serialization;

namespace DrukProject.Enums {
  [Serializable]
  public enum AplikacjeWykorzystujaceDruki {
    [Description("brak danych"), XmlEnum("0")]
    BRAK_DANYCH = 0,
    [Description("DRUKI Nordazo"), XmlEnum("1")]
    BRANETOR = 1,
    [Description("Bilans NORDAZO 2013"), XmlEnum("2")]
    BILANS_NORDAZO_2013 = 2,
    [Description("Bilans NORDAZO 2014"), XmlEnum("5")]
    BILANS_NORDAZO_2014 = 5,
    [Description("Bilans NORDAZO 2015"), XmlEnum("6")]
    BILANS_NORDAZO_2015 = 6,
    [Description("Bilans NORDAZO 2016"), XmlEnum("7")]
    BILANS_NORDAZO_2016 = 7,
    [Description("Bilans NORDAZO 2017"), XmlEnum("8")]
    BILANS_NORDAZO_2017 = 8,
    [Description("EDekPlus"), XmlEnum("9")]
    EDekPlus = 9
  }
}
