namespace DrukProject.Enums {
  /// <summary>
  /// The values rise with scope, from one page to one form to all forms.
  /// </summary>
  public enum WhatToClean {
    
    /// <summary>
    /// Current visible page
    /// </summary>
    CURRENT_PAGE = 0,
    
    /// <summary>
    /// Current Druk or Załącznik
    /// </summary>
    CURRENT_FORM = 1,

    
    /// <summary>
    /// All forms (All Druk or Załącznik)
    /// </summary>
    ALL_FORMS = 2
  }
}
