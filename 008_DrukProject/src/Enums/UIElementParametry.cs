namespace DrukProject.Enums {
  // pamietaj - na samym dole dodawaj nowe 
  //          - zawsze tworz tabele przejsc se stara wersja parametow
  public enum UIElementParametry {
    BRAK,
    Background,
    BorderThickness,
    ContextMenu,
    DataContext,
    Focusable,
    Height,
    MaxLength,
    Content,
    HorizontalContentAlignment,
    VerticalContentAlignment,
    IsChecked,
    Items,
    ItemsSource,
    Name,
    OverridesDefaultStyle,
    Printable,
    SelectedValue,
    Style,
    TabIndex,
    Template,
    Text,
    TextWrapping,
    ToolTip,
    Uid,
    Visibility,
    Width,
    TextAlignment,
    SelectedValuePath,
    Guid
  }
}
