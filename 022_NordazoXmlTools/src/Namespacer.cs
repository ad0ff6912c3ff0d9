/*
 * Finds the XML namespaces declared through XmlRoot and XmlType attributes on a type and on the
 * types reachable from it, and turns them into numbered prefixes for XmlSerializer. GetNamespaces
 * walks the type graph breadth-first, GeneratePrefixes pairs each namespace with a counter-based
 * prefix, and the GetNamespacesForXmlSerializer overloads chain the two into an
 * XmlSerializerNamespaces. GetRootNamespace reads only the given type's own attributes. No state
 * is kept between calls.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Xml.Serialization;

namespace Nordazo.XmlTools
{
    public static class Namespacer
    {
        /// <summary>
        /// Returns an empty string when the type has no XmlRoot attribute with a non-blank
        /// namespace; inherited attributes are included because of the true argument.
        /// </summary>
        public static string GetRootNamespace(Type sourceType)
        {
            string ns = string.Empty;
            object[] attrs = sourceType.GetCustomAttributes(true);
            if (attrs != null)
            {
                foreach (object attr in attrs)
                {
                    XmlRootAttribute rootAttr = attr as XmlRootAttribute;
                    // Blank namespaces are skipped, and if several attributes match, the last one
                    // in iteration order wins.
                    if (rootAttr != null && !string.IsNullOrWhiteSpace(rootAttr.Namespace))
                    {
                        ns = rootAttr.Namespace;
                    }
                }
            }
            return ns;
        }

        /// <summary>
        /// Collects namespaces only from XmlRoot and XmlType attributes on types, in discovery
        /// order; element-level namespaces are not gathered, only the Type of each XmlElement
        /// attribute is followed.
        /// </summary>
        public static IEnumerable<string> GetNamespaces(Type sourceType)
        {
            List<string> namespaces = new List<string>();
            List<Type> seenClasses = new List<Type>();
            Queue<Type> processQueue = new Queue<Type>();
            processQueue.Enqueue(sourceType);

            while (processQueue.Any())
            {
                Type itemType = processQueue.Dequeue();
                // A type is marked seen when dequeued, not when enqueued, so a type can be queued
                // twice before it is processed; the seen check still stops cycles such as A having
                // a B property and B having an A property.
                seenClasses.Add(itemType);

                object[] customAttributes = itemType.GetCustomAttributes(true);
                if (customAttributes != null)
                {
                    foreach (object customAttribute in customAttributes)
                    {
                        XmlRootAttribute rootAttr = customAttribute as XmlRootAttribute;
                        if (rootAttr != null)
                        {
                            if (!string.IsNullOrWhiteSpace(rootAttr.Namespace))
                            {
                                namespaces.Add(rootAttr.Namespace);
                            }
                            continue;
                        }
                        XmlTypeAttribute typeAttr = customAttribute as XmlTypeAttribute;
                        if (typeAttr != null)
                        {
                            if (!string.IsNullOrWhiteSpace(typeAttr.Namespace))
                            {
                                namespaces.Add(typeAttr.Namespace);
                            }
                            continue;
                        }
                        XmlElementAttribute elementAttr = customAttribute as XmlElementAttribute;
                        if (elementAttr != null)
                        {
                            if (elementAttr.Type != null && !seenClasses.Contains(elementAttr.Type))
                            {
                                processQueue.Enqueue(elementAttr.Type);
                            }
                            continue;
                        }
                    }
                }

                PropertyInfo[] properties = itemType.GetProperties();
                if (properties != null && properties.Any())
                {
                    foreach (PropertyInfo property in properties)
                    {
                        // Collections are reduced to the type they hold so their item classes get
                        // walked; types that are neither arrays nor generic, including primitives
                        // such as string, are queued as they are.
                        Type propertyType = null;
                        if (property.PropertyType.IsArray)
                        {
                            propertyType = property.PropertyType.GetElementType();
                        }
                        else if (property.PropertyType.IsGenericType)
                        {
                            // Only the first generic argument is followed, so for Dictionary<K,V>
                            // just K is walked.
                            propertyType = property.PropertyType.GetGenericArguments()[0];
                        }
                        else
                        {
                            propertyType = property.PropertyType;
                        }

                        if (propertyType != null && !seenClasses.Contains(propertyType))
                        {
                            processQueue.Enqueue(propertyType);
                        }

                        // An XmlElement attribute naming a Type on a property, such as one for a
                        // derived class, adds that type to the walk even when the property's
                        // declared type differs.
                        object[] propertyAttrs = property.GetCustomAttributes(typeof(XmlElementAttribute), true);
                        if (propertyAttrs != null && propertyAttrs.Any())
                        {
                            foreach (XmlElementAttribute elementAttr in propertyAttrs)
                            {
                                if (elementAttr.Type != null && !seenClasses.Contains(elementAttr.Type))
                                {
                                    processQueue.Enqueue(elementAttr.Type);
                                }
                            }
                        }
                    }
                }
            }

            if (namespaces == null)
            {
                return null;
            }
            // Removes repeats, both from types processed twice and from classes sharing a
            // namespace; the result is evaluated lazily on each enumeration.
            return namespaces.Distinct();
        }

        /// <summary>
        /// Numbers from 1 in enumeration order: with prefix "ns" and namespaces a and b the result
        /// maps ns1 to a and ns2 to b. Keys stay unique because the counter always increases, but a
        /// repeated namespace in the input gets its own prefix.
        /// </summary>
        public static Dictionary<string, string> GeneratePrefixes(string generalPrefix, IEnumerable<string> namespaces)
        {
            Dictionary<string, string> prefixes = new Dictionary<string, string>();
            if (namespaces != null && namespaces.Any())
            {
                int nextIndex = 1;
                foreach (string ns in namespaces)
                {
                    prefixes.Add(string.Format("{0}{1}", generalPrefix, nextIndex), ns);
                    nextIndex++;
                }
            }
            return prefixes;
        }

        public static XmlSerializerNamespaces GetNamespacesForXmlSerializer(string generalPrefix, Type sourceType)
        {
            IEnumerable<string> namespaces = GetNamespaces(sourceType);
            return GetNamespacesForXmlSerializer(generalPrefix, namespaces);
        }

        public static XmlSerializerNamespaces GetNamespacesForXmlSerializer(string generalPrefix, IEnumerable<string> namespaces)
        {
            // Stays null rather than an empty instance when there are no namespaces, so callers
            // must handle a null result.
            XmlSerializerNamespaces xmlNamespaces = null;
            if (namespaces != null && namespaces.Any())
            {
                Dictionary<string, string> prefixes = GeneratePrefixes(generalPrefix, namespaces);

                xmlNamespaces = new XmlSerializerNamespaces();
                foreach (KeyValuePair<string, string> prefix in prefixes)
                {
                    xmlNamespaces.Add(prefix.Key, prefix.Value);
                }
            }
            return xmlNamespaces;
        }
    }
}
