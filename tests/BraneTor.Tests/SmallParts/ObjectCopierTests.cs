using System.Collections;
using System.Collections.Generic;
using ObjectCopier;
using Xunit;

namespace BraneTor.Tests.SmallParts
{
    public class ObjectCopierTests
    {
        /// <summary>
        /// These types use public fields rather than properties, so Clone must copy fields.
        /// </summary>
        public class Pozycja
        {
            public string Nazwa;
            public decimal Kwota;
        }

        public class Dokument
        {
            public string Numer;
            public List<Pozycja> Pozycje = new List<Pozycja>();
            public Dictionary<string, Pozycja> Slownik = new Dictionary<string, Pozycja>();
        }

        /// <summary>
        /// The copy must hold the same elements, each array and list copied once and not doubled.
        /// </summary>
        public class Tablice
        {
            public int[] Liczby;
            public ArrayList Lista;
        }

        /// <summary>
        /// These use properties and a derived type, for the JSON copy.
        /// </summary>
        public class Zrodlo
        {
            public string Nazwa { get; set; }
        }

        public class ZrodloPochodne : Zrodlo
        {
            public int Dodatek { get; set; }
        }

        public class Pojemnik
        {
            public Zrodlo Element { get; set; }
        }

        private static Dokument NowyDokument()
        {
            var dokument = new Dokument { Numer = "FV/1" };
            dokument.Pozycje.Add(new Pozycja { Nazwa = "a", Kwota = 1.5m });
            dokument.Slownik.Add("k", new Pozycja { Nazwa = "b", Kwota = 2m });
            return dokument;
        }

        [Fact]
        public void DeepCopyGivesNewListItemsAndDictionaryValues()
        {
            var zrodlo = NowyDokument();

            // The copy is deep: new list, new items and new dictionary values, all with the same
            // contents.
            var kopia = zrodlo.Clone();

            Assert.Equal("FV/1", kopia.Numer);
            Assert.NotSame(zrodlo.Pozycje, kopia.Pozycje);
            Assert.NotSame(zrodlo.Pozycje[0], kopia.Pozycje[0]);
            Assert.Equal(1.5m, kopia.Pozycje[0].Kwota);
            Assert.NotSame(zrodlo.Slownik["k"], kopia.Slownik["k"]);
            Assert.Equal("b", kopia.Slownik["k"].Nazwa);
        }

        [Fact]
        public void ArrayAndArrayListFieldsAreCopiedOnce()
        {
            var kopia = new Tablice { Liczby = new[] { 1, 2 }, Lista = new ArrayList { "a" } }.Clone();

            Assert.Equal(new[] { 1, 2 }, kopia.Liczby);
            Assert.Equal(new object[] { "a" }, kopia.Lista.ToArray());
        }

        [Fact]
        public void NullListItemAndDictionaryValueAreCopiedAsNull()
        {
            var zrodlo = NowyDokument();
            zrodlo.Pozycje.Add(null);
            zrodlo.Slownik.Add("n", null);

            var kopia = zrodlo.Clone();

            Assert.Null(kopia.Pozycje[1]);
            Assert.Null(kopia.Slownik["n"]);
        }

        [Fact]
        public void CopyWithChangeCheckReportsChangeOrNull()
        {
            var zrodlo = NowyDokument();
            var cel = new Dokument { Numer = "FV/2" };

            // Copying into an existing object with checking on returns true when the target
            // changed.
            Assert.True(zrodlo.Clone(cel, true));
            Assert.Equal("FV/1", cel.Numer);

            var pozycja = new Pozycja { Nazwa = "x", Kwota = 3m };
            var taSama = new Pozycja { Nazwa = "x", Kwota = 3m };
            // Equal values give null, meaning no change. With checking off the result is null even
            // though the target changed.
            Assert.Null(pozycja.Clone(taSama, true));
            Assert.Null(pozycja.Clone(new Pozycja(), false));
        }

        [Fact]
        public void JsonCopyKeepsDerivedTypeAndNullGivesDefault()
        {
            var pojemnik = new Pojemnik { Element = new ZrodloPochodne { Nazwa = "n", Dodatek = 7 } };

            // The property is declared as Zrodlo, yet the copy keeps the runtime type
            // ZrodloPochodne and its extra field.
            var kopia = pojemnik.CloneJson();

            var element = Assert.IsType<ZrodloPochodne>(kopia.Element);
            Assert.NotSame(pojemnik.Element, element);
            Assert.Equal(7, element.Dodatek);
            // A null source gives null, the default for a reference type.
            Assert.Null(((Pojemnik)null).CloneJson());
        }
    }
}
