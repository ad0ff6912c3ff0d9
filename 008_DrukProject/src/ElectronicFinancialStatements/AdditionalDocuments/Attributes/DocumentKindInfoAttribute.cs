/*
 * Attribute that marks a member as allowed or not allowed to be chosen as a document kind, read
 * back by reflection. GetDocumentKindInfoAttribute looks only at attributes declared directly on
 * the member, not inherited ones.
 */
using System;
using System.Reflection;

namespace DrukProject.ElectronicFinancialStatements.AdditionalDocuments.Attributes
{
    public class DocumentKindInfoAttribute : Attribute
    {
        private bool allowToChoose;

        public bool AllowToChoose
        {
            get
            {
                return allowToChoose;
            }
            set
            {
                allowToChoose = value;
            }
        }

        public DocumentKindInfoAttribute()
        {

        }

        public DocumentKindInfoAttribute(bool allowToChoose)
        {
            AllowToChoose = allowToChoose;
        }

        public static DocumentKindInfoAttribute GetDocumentKindInfoAttribute(MemberInfo info)
        {
            DocumentKindInfoAttribute[] attributes = (DocumentKindInfoAttribute[])info.GetCustomAttributes(typeof(DocumentKindInfoAttribute), false);
            // With no attribute present, it returns a default instance whose AllowToChoose is
            // false.
            if (attributes == null || attributes.Length == 0) return new DocumentKindInfoAttribute();
            return attributes[0];
        }
    }
}
