/*
 * Contract for a control proxy's layout and display state: size, position, tab order, focus,
 * visibility, content alignment and tooltip. Position is given by Left and Top doubles alongside
 * Width and Height. Alignment uses the WPF VerticalAlignment and HorizontalAlignment enums, and
 * visibility uses the WPF Visibility enum.
 */
using System.Windows;
using System.Windows.Automation;
using System.Xml.Serialization;

namespace DrukProject.Proxy {
  #region Interface: IKontrolkaProxy
  public interface IKontrolkaProxy {
    // UWAGA!!! 
    //
    //
    // Jesli dodajesz nowaą property, to pamiętaj aby dodać ją również w metodzie: 
    //       Prezenter.UserControl.GenerujObiektKontrolkaProxyOsadzonyNaHtmlContainer()
    //
    //
    double Height { get; set; }
    bool Focusable { get; set; }
    double Left { get; set; }
    int TabIndex { get; set; }
    double Top { get; set; }
    Visibility Visibility { get; set; }
    double Width { get; set; }
    VerticalAlignment VerticalContentAlignment { get; set; }
    HorizontalAlignment HorizontalContentAlignment { get; set; }
    object ToolTip { get; set; }
  }
  #endregion
}
