/*
 * Stores an application identifier and a minimum version kept as four integer components, raising
 * PropertyChanged when any of them changes. MinimalnaWersja is a computed view: it builds a
 * Version from the components, and it splits an assigned Version back into them through the
 * component setters. Every component change therefore notifies both that component and
 * MinimalnaWersja. Clone copies state by reflection over the public read-write properties.
 */
namespace DrukProject.Kontrolki
{
    using ClassExtensionProject;
    using System;
    using System.ComponentModel;
    using System.Linq;
    using System.Reflection;
    using System.Xml.Serialization;

    [Serializable]
    public class MinimalnaWersjaAplikacji : INotifyPropertyChanged, ICloneable
    {
        private int _aplikacja;
        private int _minAppMajor;
        private int _minAppMinor;
        private int _minAppBuild;
        private int _minAppRevision;
        public event PropertyChangedEventHandler PropertyChanged;

        public MinimalnaWersjaAplikacji() {
        }

        [XmlElement("Aplikacja"), Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        public int Aplikacja
        {
            get { return this._aplikacja; }
            set
            {
                // Listeners are notified only when the value actually changes, so assigning the
                // same identifier again raises nothing.
                if(this._aplikacja != value)
                {
                    this._aplikacja = value;
                    OnPropertyChanged(MembersOf<MinimalnaWersjaAplikacji>.GetName(obj => obj.Aplikacja));
                }
            }
        }

        /// <summary>
        /// Excluded from XML, so the version is saved and loaded through the four public component
        /// properties instead.
        /// </summary>
        [XmlIgnore]
        public Version MinimalnaWersja
        {
            // Each component must be non-negative, or the Version constructor rejects it;
            // components 3, 1, 0, 0 give 3.1.0.0.
            get { return new Version(this.MinAppMajor, this.MinAppMinor, this.MinAppBuild, this.MinAppRevision); }
            set
            {
                if(value != null)
                {
                    // Assigning through the property setters means each component that differs
                    // raises its own event plus MinimalnaWersja, up to eight events for one
                    // assignment.
                    this.MinAppMajor = value.Major;
                    this.MinAppMinor = value.Minor;
                    // Version reports -1 for an unspecified build or revision, so new Version(2,
                    // 5) is stored as 2, 5, 0, 0 and read back as 2.5.0.0.
                    this.MinAppBuild = Math.Max(0, value.Build);
                    this.MinAppRevision = Math.Max(0, value.Revision);
                }
                else
                {
                    this.MinAppMajor = 0;
                    this.MinAppMinor = 0;
                    this.MinAppBuild = 0;
                    this.MinAppRevision = 0;
                }
            }
        }

        public int MinAppMajor
        {
            get { return this._minAppMajor; }
            set
            {
                if(this._minAppMajor != value)
                {
                    this._minAppMajor = value;
                    OnPropertyChanged(MembersOf<MinimalnaWersjaAplikacji>.GetName(obj => obj.MinAppMajor));
                    // The composite version depends on this component, so listeners of
                    // MinimalnaWersja are told as well.
                    OnPropertyChanged(MembersOf<MinimalnaWersjaAplikacji>.GetName(obj => obj.MinimalnaWersja));
                }
            }
        }

        public int MinAppMinor
        {
            get { return this._minAppMinor; }
            set
            {
                if(this._minAppMinor != value)
                {
                    this._minAppMinor = value;
                    OnPropertyChanged(MembersOf<MinimalnaWersjaAplikacji>.GetName(obj => obj.MinAppMinor));
                    OnPropertyChanged(MembersOf<MinimalnaWersjaAplikacji>.GetName(obj => obj.MinimalnaWersja));
                }
            }
        }

        public int MinAppBuild
        {
            get { return this._minAppBuild; }
            set
            {
                if(this._minAppBuild != value)
                {
                    this._minAppBuild = value;
                    OnPropertyChanged(MembersOf<MinimalnaWersjaAplikacji>.GetName(obj => obj.MinAppBuild));
                    OnPropertyChanged(MembersOf<MinimalnaWersjaAplikacji>.GetName(obj => obj.MinimalnaWersja));
                }
            }
        }

        public int MinAppRevision
        {
            get { return this._minAppRevision; }
            set
            {
                if(this._minAppRevision != value)
                {
                    this._minAppRevision = value;
                    OnPropertyChanged(MembersOf<MinimalnaWersjaAplikacji>.GetName(obj => obj.MinAppRevision));
                    OnPropertyChanged(MembersOf<MinimalnaWersjaAplikacji>.GetName(obj => obj.MinimalnaWersja));
                }
            }
        }

        private void OnPropertyChanged(string propertyName)
        {
            if(this.PropertyChanged != null)
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }

        public object Clone()
        {
            // GetProperties returns only public instance properties, so the event is not copied
            // and the clone starts with no subscribers.
            PropertyInfo[] props = this.GetType().GetProperties();
            var result = new MinimalnaWersjaAplikacji();

            if(props != null && props.Any())
            {
                foreach(PropertyInfo info in props)
                {
                    // The parameterless GetGetMethod and GetSetMethod return only public
                    // accessors, so this keeps the five public read-write properties.
                    // MinimalnaWersja is among them and rewrites the components with the same
                    // values.
                    if(info.CanRead && info.CanWrite && (info.GetGetMethod() != null) && (info.GetSetMethod() != null))
                        info.SetValue(result, info.GetValue(this, null), null);
                }
            }

            return result;
        }
    }
}
