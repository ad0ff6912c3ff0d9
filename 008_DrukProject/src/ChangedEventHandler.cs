using System;

namespace DrukProject
{
    /// <summary>
    /// Handler of a change event raised with plain event arguments (DrukNarzedziowy.JestZmianaDruku).
    /// </summary>
    public delegate void ChangedEventHandler(object sender, EventArgs e);
}
