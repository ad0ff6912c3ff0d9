using System;
using System.Linq;
using System.Reflection;
using System.Xml.Serialization;

namespace DrukProject.Entities
{
    /// <summary>
    /// Klasa powstała na potrzeby przypisywania do konkretnej paczki elektronicznej konkretnego dokumentu elektronicznego - nie zakłada dla dokumentu elektronicznego jego załadowania, zależy nam tylko na przypisaniu ID dokumentu w danej paczce
    /// </summary>
    [Serializable()]
    public class DeclarationDocumentIdPackageFormIdPair : ICloneable
    {
        /// <summary>
        /// Numer ID deklaracji
        /// </summary>
        public string DeclarationDocumentId { get; set; }

        /// <summary>
        /// Numer ID dokumentu elektronicznego
        /// </summary>
        public Guid PackageFormId { get; set; }

        /// <summary>
        /// Shallow copy through reflection: every public property with both a public getter and a
        /// public setter is copied, so properties added later are included automatically.
        /// </summary>
        public object Clone()
        {
            var cloned = new DeclarationDocumentIdPackageFormIdPair();
            var properties = GetType().GetProperties();

            if (properties != null && properties.Any())
            {
                var props = properties;
                for (int i = 0; i < props.Length; i++)
                {
                    PropertyInfo prop = props[i];

                    if (prop.CanRead && prop.CanWrite)
                    {
                        // CanRead and CanWrite also cover non-public accessors; this check keeps
                        // only properties whose getter and setter are both public.
                        if (prop.GetGetMethod() != null && prop.GetSetMethod() != null)
                        {
                            Object retrievedValue = prop.GetValue(this, null); //wyciągnij wartość z właściwości
                            prop.SetValue(cloned, retrievedValue, null); //aktualizuj obiekt cloned wartością właściwości naszego obiektu
                        }
                    }
                }
            }

            return cloned;
        }
    }
}
