/*
 * Describes an order: an invoice number, a nullable value, a linked Faktura entity, and its rows
 * held as an ISet of ZamowienieWiersz.
 */
using BazaKontrahentowProject.Entities;
using System.Collections.Generic;
using NHibernate.Collection.Observable;
using NHibernate.Type;

namespace BazaKontrahentowProject.Interfaces
{
    public interface IZamowienie
    {
        string ZamNrFaktury { get; set; }
        decimal? ZamWartosc { get; set; }
        Faktura Faktura { get; set; }
        ISet<ZamowienieWiersz> ZamowienieWiersze { get; set; }
    }
}
