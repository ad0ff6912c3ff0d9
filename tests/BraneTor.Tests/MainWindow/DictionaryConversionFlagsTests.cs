/*
 * Checks that the contractor database's settings row keeps the dictionary-conversion flag, its
 * status flag and the database version separate, and that the version SettingsHelper writes is the
 * one DatabaseVersionFromDatabaseGetter reads back.
 */
using System;
using BazaKontrahentowProject.DatabaseUpdater;
using BazaKontrahentowProject.Entities.Helpers;
using KonfiguracjaUzytkownikaProjekt;
using BraneTor.Tests.Database;
using Xunit;

namespace BraneTor.Tests.MainWindow
{
    /// <summary>
    /// At start-up the main window reads and records in the contractor database whether the contractors'
    /// dictionary values were converted, and the database updater records the database version there.
    /// </summary>
    public class DictionaryConversionFlagsTests : DatabaseTestBase
    {
        [Fact]
        public void ConversionFlagsAndDatabaseVersionAreRecordedInTheSettingsRow()
        {
            // A new test database starts with the conversion flag at 0.
            Assert.Equal(0, SettingsHelper.ConvertedToNewDictionaryValuesV1Get());

            Assert.True(SettingsHelper.ConvertedToNewDictionaryValuesV1Set(1).Success);
            Assert.True(SettingsHelper.ConvertedToNewDictionaryValuesV1StatusSet(0).Success);
            Assert.True(SettingsHelper.DatabaseVersionUpdate(new Version(2, 5, 0, 0)).Success);

            Assert.Equal(1, SettingsHelper.ConvertedToNewDictionaryValuesV1Get());
            Assert.Equal(0, SettingsHelper.ConvertedToNewDictionaryValuesV1StatusGet());
            // Setting the status to 1 leaves the conversion flag at 1, so the two setters write
            // separate values.
            Assert.True(SettingsHelper.ConvertedToNewDictionaryValuesV1StatusSet(1).Success);
            Assert.Equal(1, SettingsHelper.ConvertedToNewDictionaryValuesV1StatusGet());
            Assert.Equal(1, SettingsHelper.ConvertedToNewDictionaryValuesV1Get());

            // This reads through the user configuration's database settings rather than
            // SettingsHelper, and its returned status is not checked.
            new DatabaseVersionFromDatabaseGetter(KonfiguracjaUzytkownika.Instancja.KonfiguracjaBazyDanych).GetVersion(out Version zapisana);
            Assert.Equal(new Version(2, 5, 0, 0), zapisana);
        }
    }
}
