/*
 * Keeps the main window's form tabs in step with the current package's forms and their child
 * forms. One method marks each child form as first or last in its branch and copies the package's
 * attachment autosort setting onto it. Another gives sibling child forms ordinal numbers. Tab
 * reloading reuses an open tab found by form id. Otherwise it builds a new tab, but only after the
 * form's files exist and the form passes the minimum version check; any exception in the two
 * child-form passes is swallowed.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Markup;
using ApplicationUpdateChecker;
using ApplicationUpdateChecker.Interfaces;
using ClassExtensionProject;
using DostawcaDrukowProject.FormsManager.Reload;
using DostawcaDrukowProject.Interfaces;
using BraneTor.Enums;
using BraneTor.Kontrolki.TabPages;
using DrukProject;
using DrukProject.Entities.Package;
using DrukProject.Entities.Package.Helpers;
using DrukProject.Enums;
using DrukProject.Helpers;
using Nordazo.AktywacjaAplikacji;

namespace BraneTor.Okna
{
    public partial class OknoGlowneAplikacja : Window, IPackageFormReloader, IPackageStoreDeclarationId, IAktualizacjaCheckWindow, IActivationProcessWatcher, IPackageFormsProvider, INotifyPropertyChanged, IComponentConnector, IStyleConnector
    {
        private void UstawPozycjeDrukowPodrzednych()
        {
            try
            {
                foreach (PackageForm packageForm in AktualnyPakiet.PackageForms)
                {
                    // Each pair links a child form to its parent; forms without children yield
                    // null or an empty set and are skipped.
                    IEnumerable<ParentChildPackageFormPair> pary = packageForm.GetAllChildrenWithParent();
                    if (pary == null || !pary.Any())
                    {
                        continue;
                    }

                    foreach (ParentChildPackageFormPair para in pary)
                    {
                        bool pierwszy = false;
                        bool ostatni = false;
                        // A pair with no parent has no branch to place it in, so its flags are
                        // left untouched.
                        if (para.ParentForm == null)
                        {
                            continue;
                        }

                        // Siblings are all pairs except those whose child is this pair's parent,
                        // so the parent's own pair never counts as a sibling.
                        IEnumerable<ParentChildPackageFormPair> rodzenstwo = pary.Where(p => p.ChildForm.Id != para.ParentForm.Id);
                        // With zero or one sibling the child is alone in its branch and is both
                        // first and last. For example, a single child gets pierwszy = true and
                        // ostatni = true.
                        if (rodzenstwo == null || !rodzenstwo.Any() || rodzenstwo.Count() <= 1)
                        {
                            pierwszy = true;
                            ostatni = true;
                        }
                        else if (rodzenstwo.First().ChildForm.Id == para.ChildForm.Id)
                        {
                            pierwszy = true;
                        }
                        else if (rodzenstwo.Last().ChildForm.Id == para.ChildForm.Id)
                        {
                            ostatni = true;
                        }

                        SetIsFirstInBranch(para.ChildForm, pierwszy);
                        SetIsLastInBranch(para.ChildForm, ostatni);
                        // The autosort value is read from the whole package, so every child form
                        // ends up with the same setting.
                        SetFormAutosortowanieZalacznikow(para.ChildForm, GetPackageAutosortowanieZalacznikow(AktualnyPakiet));
                    }
                }
            }
            catch
            {
            }
        }

        private void NumerujDrukiPodrzedne()
        {
            try
            {
                foreach (PackageForm packageForm in AktualnyPakiet.PackageForms)
                {
                    IEnumerable<ParentChildPackageFormPair> pary = packageForm.GetAllChildrenWithParent();
                    if (pary == null || !pary.Any())
                    {
                        continue;
                    }

                    foreach (ParentChildPackageFormPair para in pary)
                    {
                        int? numer = null;
                        // Uses the same sibling rule as the position pass, so numbering and
                        // first/last flags agree on which forms share a branch.
                        IEnumerable<ParentChildPackageFormPair> rodzenstwo = pary.Where(p => p.ChildForm.Id != para.ParentForm.Id);
                        if (rodzenstwo == null || !rodzenstwo.Any())
                        {
                            continue;
                        }

                        // Several siblings are numbered from 1 in enumeration order, so three
                        // siblings get "1", "2" and "3". The numbering is repeated for each pair,
                        // which gives the same result each time for an unchanged sequence.
                        if (rodzenstwo.Count() > 1)
                        {
                            foreach (ParentChildPackageFormPair element in rodzenstwo)
                            {
                                numer = numer.HasValue ? numer + 1 : 1;
                                SetOrdinalNumber(element.ChildForm, numer.ToString());
                            }
                        }
                        else
                        {
                            // A lone sibling gets a null ordinal, so no number is shown when there
                            // is nothing to tell apart.
                            SetOrdinalNumber(rodzenstwo.FirstOrDefault().ChildForm, null);
                        }
                    }
                }
            }
            catch
            {
            }
        }

        private void PrzeladujZakladkeDruku(PackageForm packageForm, bool wybierz)
        {
            // An index of -1 is passed to AddTab when the caller gives no position.
            PrzeladujZakladkeDruku(packageForm, wybierz, -1);
        }

        private void PrzeladujZakladkeDruku(PackageForm packageForm, bool wybierz, int indeksZakladki)
        {
            if (packageForm == null)
            {
                return;
            }

            // Tabs are matched by form id, so reloading an already open form only selects it and
            // never opens a duplicate.
            BraneTorCloseableTabItem zakladka = zakladki.GetTabPage(packageForm.Id);
            if (zakladka == null)
            {
                // Creation can return null after showing an error, in which case no tab is added
                // or selected.
                zakladka = UtworzZakladkeDruku(packageForm);
                if (zakladka != null)
                {
                    zakladki.AddTab(indeksZakladki, zakladka);
                }
            }

            if (zakladka != null & wybierz)
            {
                SetSelectedItem(zakladki, zakladka);
            }
        }

        private BraneTorCloseableTabItem UtworzZakladkeDruku(PackageForm packageForm)
        {
            BraneTorCloseableTabItem zakladka = null;
            string folderDruku = AktualnyPakiet.GetPathToExtractedFormFolder(packageForm.Id);
            string sciezkaDruku = Path.Combine(folderDruku, WzoryDrukowUstawienia.Ustawienia.PlikKonfiguracyjny);
            // The form's settings file must exist in its extracted folder; without it the tab
            // cannot be built, so the user is warned and null is returned.
            if (!File.Exists(sciezkaDruku))
            {
                WPFMessages.Error.Show(Teksty.PackageForms.ErrorMissingPackageFormFiles, this);
                return zakladka;
            }

            // Forms that declare a higher minimum app version than the running one are refused
            // with a prompt to update.
            if (!MinAppVersionHelper.MinAppVersionCheck<Druk>(sciezkaDruku, AktualizacjaAplikacji.AktualnaWersja, AplikacjeWykorzystujaceDruki.BRANETOR))
            {
                PokazKomunikatOKoniecznosciAktualizacji();
                return zakladka;
            }

            BraneTorCloseableTabItem nowaZakladka = new BraneTorCloseableTabItem
            {
                IdentyfikatorDruku = packageForm.Id
            };
            nowaZakladka.RodzajZakladki = RodzajZakladki.DRUK;
            nowaZakladka.IsMainTab = AktualnyPakiet != null && AktualnyPakiet.IsMainForm(packageForm);
            zakladka = nowaZakladka;

            // The header is bound to the form's NameToDisplay rather than copied, so the tab title
            // follows later changes to the form's name.
            Binding naglowek = new Binding(MembersOf<PackageForm>.GetName<string>(f => f.NameToDisplay));
            naglowek.Source = packageForm;
            zakladka.SetBinding(HeaderedContentControl.HeaderProperty, naglowek);
            // Closing the tab is routed to ZamknijZakladkeSubekranow, which owns the cleanup for
            // this tab.
            zakladka.CloseTab += new RoutedEventHandler(ZamknijZakladkeSubekranow);
            return zakladka;
        }

        /// <summary>
        /// Tells the user that the form needs a newer version of the program.
        /// </summary>
        private void PokazKomunikatOKoniecznosciAktualizacji()
        {
            WPFMessages.Error.Show(DrukProject.Teksty.Bledy.Druk.BladDrukWymaganaNowszaWersjaAplikacji, this);
        }
    }
}
