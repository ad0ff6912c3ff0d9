/*
 * Describes one reference inside an XML signature (its id, URI, digest value and a list of
 * transforms) and raises PropertyChanged when any of these changes. Each string setter raises only
 * when String.Compare finds the new value different, treating two nulls as equal. The transform
 * list is watched the same way the parent watches its reference list. Transforms_CollectionChanged
 * hooks added transforms and unhooks removed ones. Transform_PropertyChanged then forwards each
 * transform change with the transform as sender and follows it with a Transforms event from this
 * reference.
 */
using System;
using System.ComponentModel;
using System.Collections.ObjectModel;
using System.Collections.Specialized;

namespace Nordazo.XmlTools.Signatures
{
    public class XmlSignatureReference : INotifyPropertyChanged
    {
        string id;
        public string Id
        {
            get { return id; }
            set
            {
                if (String.Compare(id, value) != 0)
                {
                    id = value;
                    NotifyPropertyChanged(this, "Id");
                }
            }
        }


        string uri;
        public string Uri
        {
            get { return uri; }
            set
            {
                if (String.Compare(uri, value) != 0)
                {
                    uri = value;
                    NotifyPropertyChanged(this, "Uri");
                }
            }
        }


        string digestValue;
        public string DigestValue
        {
            get { return digestValue; }
            set
            {
                if (String.Compare(digestValue, value) != 0)
                {
                    digestValue = value;
                    NotifyPropertyChanged(this, "DigestValue");
                }
            }
        }


        ObservableCollection<XmlSignatureReferenceTransform> transforms;
        public ObservableCollection<XmlSignatureReferenceTransform> Transforms
        {
            get { return transforms ; }
            set {
                // Unhooking the outgoing collection stops its edits from reaching this reference.
                if( transforms != null)
                    transforms.CollectionChanged -= new NotifyCollectionChangedEventHandler(Transforms_CollectionChanged);
                transforms = value;
                NotifyPropertyChanged(this, "Transforms");

                if (transforms != null)
                {
                    // Removing before adding keeps a reassigned collection from being hooked
                    // twice. Existing transforms raise no Add event, so the loop hooks them here.
                    transforms.CollectionChanged -= new NotifyCollectionChangedEventHandler(Transforms_CollectionChanged);
                    transforms.CollectionChanged += new NotifyCollectionChangedEventHandler(Transforms_CollectionChanged);
                    foreach (XmlSignatureReferenceTransform item in transforms)
                    {
                        item.PropertyChanged -= new PropertyChangedEventHandler(Transform_PropertyChanged);
                        item.PropertyChanged += new PropertyChangedEventHandler(Transform_PropertyChanged);
                    }
                }
            }
        }

        public XmlSignatureReference()
        {
            // Using the setter rather than the field hooks the new collection, so transforms added
            // later get watched.
            Transforms = new ObservableCollection<XmlSignatureReferenceTransform>();
        }

        #region INotifyPropertyChanged Members

        public event PropertyChangedEventHandler PropertyChanged;

        #endregion

        /// <summary>
        /// Unlike the parent's collection handler, this raises nothing itself. Adding or removing a
        /// transform only changes which transforms are watched, and listeners hear nothing until a
        /// transform property changes.
        /// </summary>
        void Transforms_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // NewItems covers adds and replaces, and OldItems covers removes and replaces.
            if (e.NewItems != null)
                foreach (XmlSignatureReferenceTransform item in e.NewItems)
                {
                    item.PropertyChanged -= new PropertyChangedEventHandler(Transform_PropertyChanged);
                    item.PropertyChanged += new PropertyChangedEventHandler(Transform_PropertyChanged);
                }
            if (e.OldItems != null)
                foreach (var item in e.OldItems)
                {
                    ((XmlSignatureReferenceTransform)item).PropertyChanged -= new PropertyChangedEventHandler(Transform_PropertyChanged);
                }
        }

        void Transform_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // For an Algorithm change this raises two events: Algorithm with the transform as
            // sender, then Transforms with this reference as sender.
            NotifyPropertyChanged(sender, e.PropertyName);
            NotifyPropertyChanged(this, "Transforms");
        }

        private void NotifyPropertyChanged( Object sender, string propertyName)
        {
            if (PropertyChanged != null) PropertyChanged( sender, new PropertyChangedEventArgs(propertyName));
        }

    }
}
