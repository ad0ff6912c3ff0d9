/*
 * Validation kinds: none, package, or VAT status. NONE is zero, the default.
 */
namespace BraneTor.ContextValidation.Enums
{
    public enum ValidationTypes
    {
        NONE,
        PACKAGE_VALIDATION,
        VAT_STATUS_VALIDATION
    }
}
