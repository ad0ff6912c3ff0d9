/*
 * Adds lookup and insertion helpers for BraneTorCloseableTabItem tabs to the scrollable tab
 * control. Lookups cast every item to BraneTorCloseableTabItem and filter by IdentyfikatorDruku or
 * RodzajZakladki, returning null when Items is null.
 */
using System.Collections.Generic;
using System.Linq;
using WpfScrollableTabControl;
using BraneTor.Enums;

namespace BraneTor.Kontrolki.TabPages
{
    public class BraneTorScrollableTabControl : WpfScrollableTabControl.WpfScrollableTabControl
    {
        public int GetTabPageIndex(BraneTorCloseableTabItem tabPage)
        {
            // Finds the ItemsControl that owns this container, then asks its generator for the
            // index, which is -1 if the generator does not know the container.
            return ItemsControlFromItemContainer(tabPage).ItemContainerGenerator.IndexFromContainer(tabPage);
        }

        public BraneTorCloseableTabItem GetTabPage(System.Guid formId)
        {
            if (this.Items == null)
            {
                return null;
            }
            return this.Items.Cast<BraneTorCloseableTabItem>().FirstOrDefault(x => x.IdentyfikatorDruku == formId);
        }

        public IEnumerable<BraneTorCloseableTabItem> GetTabPagesByKind(RodzajZakladki tabPageKind)
        {
            if (this.Items != null)
            {
                // The query is deferred, so filtering and casting happen on enumeration and
                // reflect tabs added afterwards.
                return this.Items.Cast<BraneTorCloseableTabItem>().Where(x => x.RodzajZakladki == tabPageKind);
            }
            return null;
        }

        public BraneTorCloseableTabItem GetStartTabPage()
        {
            if (this.Items == null)
            {
                return null;
            }
            return this.Items.Cast<BraneTorCloseableTabItem>().FirstOrDefault(x => x.RodzajZakladki == RodzajZakladki.STRONA_STARTOWA);
        }

        public void AddTab(BraneTorCloseableTabItem tabPage)
        {
            this.Items.Add(tabPage);
        }

        public void AddTab(int index, BraneTorCloseableTabItem tabPage)
        {
            // Only indices 0 to Count-1 insert. Any other index appends, so index 5 with 3 tabs
            // puts the tab at position 3.
            if (index < (Items.Count) && index >= 0)
            {
                this.Items.Insert(index, tabPage);
            }
            else
            {
                this.Items.Add(tabPage);
            }
        }
    }
}
