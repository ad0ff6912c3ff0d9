/*
 * Holds one contractor data group's settings: three flags, a formula, an id, a name, a
 * description, a list of display fields and a data kind, with change notification for bound views.
 * Each setter except the list's compares the old and new value and raises PropertyChanged only on
 * a real change. The name it passes comes from MembersOf.GetName for a lambda that selects the
 * property. Clone copies public read-write properties by reflection into a fresh instance.
 * WidokPokazujPole answers whether a named field is selected for display.
 */
using BazaKontrahentowProject.Enums;
using ClassExtensionProject;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace DrukProject.Import.Subjects
{
    /// <summary>
    /// Serialization stores the backing fields; the event's field is excluded below, so listeners
    /// never travel with a serialized copy.
    /// </summary>
    [Serializable]
    public class GrupaDaneKontrahenta : INotifyPropertyChanged, ICloneable
    {
        private bool _checkVatStatus;
        public bool CheckVatStatus
        {
            [MethodImpl (MethodImplOptions.NoInlining)]
            get
            {
                return _checkVatStatus;
            }
            [MethodImpl (MethodImplOptions.NoInlining)]
            set
            {
                // Returning early on an equal value keeps bound controls from reacting to
                // assignments that change nothing.
                if (_checkVatStatus == value)
                    return;
                _checkVatStatus = value;
                OnPropertyChanged(MembersOf<GrupaDaneKontrahenta>.GetName(o => o.CheckVatStatus));
            }
        }


        private bool _dontRunForMainForm;
        public bool DontRunForMainForm
        {
            [MethodImpl (MethodImplOptions.NoInlining)]
            get
            {
                return _dontRunForMainForm;
            }
            [MethodImpl (MethodImplOptions.NoInlining)]
            set
            {
                if (_dontRunForMainForm == value)
                    return;
                _dontRunForMainForm = value;
                OnPropertyChanged(MembersOf<GrupaDaneKontrahenta>.GetName(o => o.DontRunForMainForm));
            }
        }


        private bool _dontRunForAttachment;
        public bool DontRunForAttachment
        {
            [MethodImpl (MethodImplOptions.NoInlining)]
            get
            {
                return _dontRunForAttachment;
            }
            [MethodImpl (MethodImplOptions.NoInlining)]
            set
            {
                if (_dontRunForAttachment != value)
                {
                    _dontRunForAttachment = value;
                    OnPropertyChanged(MembersOf<GrupaDaneKontrahenta>.GetName(o => o.DontRunForAttachment));
                }
            }
        }


        private string _formula;
        public string Formula
        {
            [MethodImpl (MethodImplOptions.NoInlining)]
            get
            {
                return _formula;
            }
            [MethodImpl (MethodImplOptions.NoInlining)]
            set
            {
                // String.Compare is culture-sensitive, not ordinal, and treats two nulls as equal,
                // so assigning null over null raises no event.
                if (String.Compare(_formula,
                                   value) == 0)
                    return;
                _formula = value;
                OnPropertyChanged(MembersOf<GrupaDaneKontrahenta>.GetName(o => o.Formula));
            }
        }


        private string _id;
        public string Id
        {
            [MethodImpl (MethodImplOptions.NoInlining)]
            get
            {
                return _id;
            }
            [MethodImpl (MethodImplOptions.NoInlining)]
            set
            {
                // Id uses == (ordinal equality), unlike Formula, Nazwa and Opis, which use the
                // culture-sensitive String.Compare.
                if (_id == value)
                    return;
                _id = value;
                OnPropertyChanged(MembersOf<GrupaDaneKontrahenta>.GetName(o => o.Id));
            }
        }


        private string _nazwa;
        public string Nazwa
        {
            [MethodImpl (MethodImplOptions.NoInlining)]
            get
            {
                return _nazwa;
            }
            [MethodImpl (MethodImplOptions.NoInlining)]
            set
            {
                if (String.Compare(_nazwa,
                                   value) == 0)
                    return;
                _nazwa = value;
                OnPropertyChanged(MembersOf<GrupaDaneKontrahenta>.GetName(o => o.Nazwa));
            }
        }


        private string _opis;
        public string Opis
        {
            [MethodImpl (MethodImplOptions.NoInlining)]
            get
            {
                return _opis;
            }
            [MethodImpl (MethodImplOptions.NoInlining)]
            set
            {
                if (String.Compare(_opis,
                                   value) == 0)
                    return;
                _opis = value;
                OnPropertyChanged(MembersOf<GrupaDaneKontrahenta>.GetName(o => o.Opis));
            }
        }


        private List<PoleDoWyswietlenia> _polaDoWyswietlenia;
        public List<PoleDoWyswietlenia> PolaDoWyswietlenia
        {
            [MethodImpl (MethodImplOptions.NoInlining)]
            get
            {
                return _polaDoWyswietlenia;
            }
            [MethodImpl (MethodImplOptions.NoInlining)]
            set
            {
                // There is no equality check here, so reassigning the same list still notifies.
                // Adding or removing items through the list itself raises nothing.
                _polaDoWyswietlenia = value;
                OnPropertyChanged(MembersOf<GrupaDaneKontrahenta>.GetName(o => o.PolaDoWyswietlenia));
            }
        }


        private RodzajDanychKontrahenta _rodzajDanychKontrahenta;
        public RodzajDanychKontrahenta RodzajDanychKontrahenta
        {
            [MethodImpl (MethodImplOptions.NoInlining)]
            get
            {
                return _rodzajDanychKontrahenta;
            }
            [MethodImpl (MethodImplOptions.NoInlining)]
            set
            {
                if (_rodzajDanychKontrahenta != value)
                {
                    _rodzajDanychKontrahenta = value;
                    OnPropertyChanged(MembersOf<GrupaDaneKontrahenta>.GetName(o => o.RodzajDanychKontrahenta));
                }
            }
        }


        /// <summary>
        /// Without NonSerialized the subscribers' delegates would be serialized along with this
        /// object. After deserialization the event is null until listeners subscribe again.
        /// </summary>
        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;

        [MethodImpl (MethodImplOptions.NoInlining)]
        private void OnPropertyChanged(string p)
        {
            // With no subscribers the event is null and the call is skipped.
            if (PropertyChanged != null)
            {
                PropertyChanged(this,
                                new PropertyChangedEventArgs(p));
            }
        }

        [MethodImpl (MethodImplOptions.NoInlining)]
        public object Clone()
        {
            // GetProperties with no arguments returns only public properties, so PropertyChanged
            // (an event) is not copied and the clone starts with no listeners.
            var properties = GetType().GetProperties();
            var result = new GrupaDaneKontrahenta();
            if (properties == null)
                return result;
            if (!properties.Any())
                return result;
            // The copy is shallow: PolaDoWyswietlenia ends up as the same List object in both
            // instances, so editing the clone's list also edits the original's. Each SetValue runs
            // the clone's own setter, which fires nothing because the new instance has no
            // subscribers yet.
            foreach (PropertyInfo prop in properties)
            {
                if (prop.CanRead)
                {
                    if (prop.CanWrite)
                    {
                        // GetGetMethod and GetSetMethod with no arguments return only public
                        // accessors, so a property with a non-public getter or setter is skipped
                        // even when CanRead or CanWrite is true.
                        if (prop.GetGetMethod() != null)
                        {
                            if (prop.GetSetMethod() != null)
                            {
                                prop.SetValue(result,
                                              prop.GetValue(this,
                                                            null),
                                              null);
                            }
                        }
                    }
                }
            }

            return result;
        }

        [MethodImpl (MethodImplOptions.NoInlining)]
        public bool WidokPokazujPole(string nazwaPola, RodzajDanychKontrahenta rodzajDanych)
        {
            // Returns true only when the list exists and holds a selected entry whose
            // NazwaWlasciwosci matches nazwaPola. For example, with entries (Nip, unchecked) and
            // (Nazwa, checked), "Nazwa" gives true, while "Nip" and "Regon" give false.
            if (PolaDoWyswietlenia != null)
            {
                // An empty list reaches the final false, the same result as a null list.
                if (PolaDoWyswietlenia.Any())
                {
                    if (PolaDoWyswietlenia.Any(p =>
                                                   String.Compare(p.
                                                                    NazwaWlasciwosci,
                                                                  nazwaPola) ==
                                                   0 && p.Zaznaczone))
                    {
                        return true;
                    }
                }
            }

            return false;
        }
    }
}
