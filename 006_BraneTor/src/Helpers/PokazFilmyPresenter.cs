using System.Windows.Controls;
using WzoryDrukowWebService.DrukiWebService;

namespace BraneTor.Helpers
{
    /// <summary>
    /// Fills the main window's films menu from the service's list: one item a film, its name shown and its
    /// link kept in Tag, which the menu's click handler opens.
    /// </summary>
    internal class PokazFilmyPresenter
    {
        private readonly ItemsControl _menu;
        private readonly ListaFilmowInfo[] _filmy;

        public PokazFilmyPresenter(ItemsControl menu, ListaFilmowInfo[] filmy)
        {
            _menu = menu;
            _filmy = filmy;
        }

        public void DodajPozycjeWMenu()
        {
            _menu.Items.Clear();
            foreach (var film in _filmy)
                _menu.Items.Add(new MenuItem { Header = film.Nazwa, Tag = film.Link });
        }
    }
}
