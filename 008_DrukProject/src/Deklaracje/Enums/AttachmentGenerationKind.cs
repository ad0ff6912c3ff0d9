/*
 * Choices for generating attachments, each with a Polish display label in its Description.
 */
using System.ComponentModel;

namespace DrukProject.Deklaracje.Enums {
  public enum AttachmentGenerationKind {
    [Description("nie generuj")]
    NONE = 0,
    [Description("generuj na podstawie wszystkich zewnętrznych załączników")]
    ALL = 1,
  }
}
