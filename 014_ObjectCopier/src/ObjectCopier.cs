/*
 * Copies objects either by a Json.NET round trip or by reflection. The reflection copy walks the
 * properties of an interface type or the instance fields of the runtime type. Members that
 * implement ICloneable are cloned, collections are rebuilt item by item, and everything else is
 * assigned directly, so plain reference members end up shared with the source. List items and
 * dictionary values are copied by recursing through the one-argument Clone.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

using Newtonsoft.Json;

namespace ObjectCopier
{
    public static class ObjectCopier
    {
        /// <summary>
        /// Deep copies through a serialize and deserialize round trip, so only what Json.NET
        /// serializes survives; a null source yields default(T) without serializing.
        /// </summary>
        public static T CloneJson<T>(this T source)
        {
            if (source == null)
            {
                return default(T);
            }

            // Replace makes the deserializer build fresh collections and objects instead of adding
            // into ones a constructor already created, and TypeNameHandling.Objects writes type
            // names so derived runtime types come back as themselves rather than as the declared
            // type.
            var serializerSettings = new JsonSerializerSettings
            {
                ObjectCreationHandling = ObjectCreationHandling.Replace,
                TypeNameHandling = TypeNameHandling.Objects
            };

            return JsonConvert.DeserializeObject<T>(JsonConvert.SerializeObject(source, serializerSettings), serializerSettings);
        }

        /// <summary>
        /// Copies without change detection; the result of the three-argument overload is discarded.
        /// </summary>
        public static void Clone<T>(this T source, T destination)
        {
            Clone(source, destination, false);
        }

        /// <summary>
        /// Overwrites destination's members with copies of source's and, when checkForChanges is
        /// set, reports whether any member differed before being overwritten. The branch is chosen
        /// by the compile-time T: an interface T walks its properties, any other T walks the fields
        /// of source's runtime type.
        /// </summary>
        public static bool? Clone<T>(this T source, T destination, bool checkForChanges)
        {
            // Stays null unless a difference is found, so the result is true or null, never false;
            // null means checking was off or every compared member was equal.
            bool? changesDetected = null;

            var type = typeof(T);

            if (type.IsInterface)
            {
                var pis = type.GetProperties();

                foreach (var pi in pis)
                {
                    // Comparison happens before the copy and stops at the first difference: with
                    // X=5 in source and X=3 in destination the result becomes true and later
                    // members are not compared. Read-only properties are still compared even
                    // though they are skipped just below.
                    if (checkForChanges && !changesDetected.HasValue)
                    {
                        if (!object.Equals(pi.GetValue(source, null), pi.GetValue(destination, null)))
                            changesDetected = true;
                    }

                    if (!pi.CanWrite)
                        continue;

                    // ICloneable is tested first, so strings and arrays, which implement it, take
                    // this path rather than the collection path.
                    if (pi.PropertyType.GetInterface("ICloneable", true) != null)
                    {
                        var cl = (ICloneable)pi.GetValue(source, null);
                        if (cl != null)
                        {
                            pi.SetValue(destination, cl.Clone(), null);
                        }
                        else
                        {
                            pi.SetValue(destination, null, null);
                        }
                    }
                    else if (pi.PropertyType.GetInterface("IEnumerable", true) != null)
                    {
                        // Needs a public parameterless constructor on the property type; the new
                        // empty instance is filled below.
                        pi.SetValue(destination, Activator.CreateInstance(pi.PropertyType), null);
                    }
                    else
                    {
                        // Value types are copied, reference types are shared with source.
                        pi.SetValue(destination, pi.GetValue(source, null), null);
                    }

                    if (pi.PropertyType.GetInterface("ICloneable", true) == null && pi.PropertyType.GetInterface("IEnumerable", true) != null)
                    {
                        var l = (IEnumerable)pi.GetValue(source, null);

                        if (l != null)
                        {
                            // A type implementing both IList and IDictionary is filled as a list;
                            // an enumerable that is neither stays as the empty instance created
                            // above.
                            var islist = pi.PropertyType.GetInterface("IList", true);
                            var isdictionary = pi.PropertyType.GetInterface("IDictionary", true);

                            if (islist != null)
                            {
                                var m = (IList)pi.GetValue(destination, null);

                                foreach (var v in l)
                                {
                                    if (v == null)
                                    {
                                        m.Add(null);
                                    }
                                    else if (v.GetType().GetInterface("ICloneable", true) != null)
                                    {
                                        ICloneable cl = (ICloneable)v;
                                        m.Add(cl.Clone());
                                    }
                                    else
                                    {
                                        // Recurses through the one-argument Clone with T as
                                        // object, so the element's runtime type gets a new
                                        // instance filled field by field; for a List<int> holding
                                        // 1 and 2, each boxed int is copied and the new list ends
                                        // with 1 and 2.
                                        m.Add(v.Clone());
                                    }
                                }
                            }
                            else if (isdictionary != null)
                            {
                                var m = (IDictionary)pi.GetValue(destination, null);
                                var n = (IDictionary)pi.GetValue(source, null);

                                // Keys are reused as they are; only values are copied.
                                foreach (var k in n.Keys)
                                {
                                    if (n[k] == null)
                                    {
                                        m.Add(k, null);
                                    }
                                    else if (n[k].GetType().GetInterface("ICloneable", true) != null)
                                    {
                                        ICloneable cl = (ICloneable)n[k];
                                        m.Add(k, cl.Clone());
                                    }
                                    else
                                    {
                                        m.Add(k, n[k].Clone());
                                    }
                                }
                            }
                        }
                    }

                }
            }
            else
            {
                // Public and non-public instance fields of the runtime type include auto-property
                // backing fields; private fields declared on base classes are not returned by
                // GetFields.
                var fis = source.GetType().GetFields(BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);


                foreach (var fi in fis)
                {
                    if (checkForChanges && !changesDetected.HasValue)
                    {
                        if (!object.Equals(fi.GetValue(source), fi.GetValue(destination)))
                            changesDetected = true;
                    }

                    if (fi.FieldType.GetInterface("ICloneable", true) != null)
                    {
                        var cl = (ICloneable)fi.GetValue(source);
                        if (cl != null)
                        {
                            fi.SetValue(destination, cl.Clone());
                        }
                        else
                        {
                            fi.SetValue(destination, null);
                        }
                    }
                    else if (fi.FieldType.GetInterface("IEnumerable", true) != null)
                    {
                        fi.SetValue(destination, Activator.CreateInstance(fi.FieldType));
                    }
                    else
                    {
                        // Non-collection reference fields are shared, so only collection items are
                        // copied recursively.
                        fi.SetValue(destination, fi.GetValue(source));
                    }

                    // A collection that is also ICloneable was already replaced by its own Clone
                    // above, so its items are not added again.
                    if (fi.FieldType.GetInterface("ICloneable", true) == null && fi.FieldType.GetInterface("IEnumerable", true) != null)
                    {
                        var l = (IEnumerable)fi.GetValue(source);

                        if (l != null)
                        {
                            var islist = fi.FieldType.GetInterface("IList", true);
                            var isdictionary = fi.FieldType.GetInterface("IDictionary", true);

                            if (islist != null)
                            {
                                var m = (IList)fi.GetValue(destination);

                                foreach (var v in l)
                                {
                                    if (v == null)
                                    {
                                        m.Add(null);
                                    }
                                    else if (v.GetType().GetInterface("ICloneable", true) != null)
                                    {
                                        ICloneable cl = (ICloneable)v;
                                        m.Add(cl.Clone());
                                    }
                                    else
                                    {
                                        m.Add(v.Clone());
                                    }
                                }
                            }
                            else if (isdictionary != null)
                            {
                                var m = (IDictionary)fi.GetValue(destination);
                                var n = (IDictionary)fi.GetValue(source);

                                foreach (var k in n.Keys)
                                {
                                    if (n[k] == null)
                                    {
                                        m.Add(k, null);
                                    }
                                    else if (n[k].GetType().GetInterface("ICloneable", true) != null)
                                    {
                                        ICloneable cl = (ICloneable)n[k];
                                        m.Add(k, cl.Clone());
                                    }
                                    else
                                    {
                                        m.Add(k, n[k].Clone());
                                    }
                                }
                            }
                        }
                    }
                }
            }

            return changesDetected;
        }

        /// <summary>
        /// Creates a new instance of source's runtime type and fills it; source must not be null,
        /// and the runtime type needs a parameterless constructor.
        /// </summary>
        public static T Clone<T>(this T source)
        {
            T item = (T)Activator.CreateInstance(source.GetType());
            // Passes the compile-time T on, so calling this through an interface-typed variable
            // copies only that interface's writable properties.
            source.Clone(item);
            return item;
        }
    }
}
