/*
 * Holds the details of one XML signature (its id, signing time, signature value, issuer and
 * subject names, a trusted-profile record and a list of references) and raises PropertyChanged
 * when any of them changes. The string and date setters raise only when the new value compares
 * unequal to the stored one, while the trusted-profile setter raises on every assignment. The
 * reference list is watched at two levels: SignatureReferences_CollectionChanged hooks or unhooks
 * references as the list is edited, and XmlSignatureReference_PropertyChanged re-raises changes
 * made inside a reference. A listener on this object therefore also hears the transform changes
 * that each reference forwards up to it.
 */
using System;
using System.ComponentModel;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using Nordazo.XmlTools.Signatures.TrustedProfile;

namespace Nordazo.XmlTools.Signatures
{
    public class XmlSignatureProperties : INotifyPropertyChanged
    {
        string signatureId;
        public string SignatureId
        {
            get { return signatureId; }
            set
            {
                // String.Compare treats two nulls as equal and null as smaller than any string, so
                // assigning null over null raises nothing.
                if (String.Compare(signatureId, value) != 0)
                {
                    signatureId = value;
                    NotifyPropertyChanged(this, "SignatureId");
                }
            }
        }


        DateTime? signingTime = null;
        public DateTime? SigningTime
        {
            get { return signingTime; }
            set
            {
                // Nullable.Compare also counts two nulls as equal and null as smaller than any
                // date.
                if (Nullable.Compare(signingTime, value) != 0)
                {
                    signingTime = value;
                    NotifyPropertyChanged(this, "SigningTime");
                }
            }
        }

        string signatureValue;
        public string SignatureValue
        {
            get { return signatureValue; }
            set
            {
                if (String.Compare(signatureValue, value) != 0)
                {
                    signatureValue = value;
                    NotifyPropertyChanged(this, "SignatureValue");
                }
            }
        }

        ObservableCollection<XmlSignatureReference> signatureReferences;
        public ObservableCollection<XmlSignatureReference> SignatureReferences
        {
            get { return signatureReferences; }
            set
            {
                // Detaching from the outgoing collection stops its later edits from reaching this
                // object.
                if( signatureReferences != null)
                    signatureReferences.CollectionChanged -= new NotifyCollectionChangedEventHandler(SignatureReferences_CollectionChanged);
                signatureReferences = value;
                NotifyPropertyChanged(this, "SignatureReferences");

                if (signatureReferences != null)
                {
                    // Removing before adding keeps a collection from being hooked twice when it is
                    // assigned again. Delegate removal matches by target and method, so the fresh
                    // instance removes an earlier one.
                    signatureReferences.CollectionChanged -= new NotifyCollectionChangedEventHandler(SignatureReferences_CollectionChanged);
                    signatureReferences.CollectionChanged += new NotifyCollectionChangedEventHandler(SignatureReferences_CollectionChanged);
                    foreach (XmlSignatureReference item in signatureReferences)
                    {
                        // Items already in the assigned collection raise no Add event, so they are
                        // hooked here. The same remove-then-add step keeps each reference from
                        // being hooked more than once.
                        item.PropertyChanged -= new PropertyChangedEventHandler(XmlSignatureReference_PropertyChanged);
                        item.PropertyChanged += new PropertyChangedEventHandler(XmlSignatureReference_PropertyChanged);
                    }
                }
            }
        }


        string issuerName;
        public string IssuerName { 
            get { return issuerName; }
            set
            {
                // This compares through the getter, which returns the same field the other setters
                // use.
                if (String.Compare(IssuerName, value) != 0)
                {
                    issuerName = value;
                    NotifyPropertyChanged(this, "IssuerName");
                }
            }
        }


        string subjectName;
        public string SubjectName
        {
            get { return subjectName; }
            set
            {
                if (String.Compare(subjectName, value) != 0)
                {
                    subjectName = value;
                    NotifyPropertyChanged(this, "SubjectName");
                }
            }
        }


        PodpisZPTyp trustedProfileSignatureInfo;
        public PodpisZPTyp TrustedProfileSignatureInfo
        {
            get { return trustedProfileSignatureInfo; }
            set {
                // There is no equality check, so even assigning the same object raises a
                // notification.
                trustedProfileSignatureInfo = value;
                NotifyPropertyChanged(this, "TrustedProfileSignatureInfo");
            }
        }

        #region INotifyPropertyChanged Members

        public event PropertyChangedEventHandler PropertyChanged;

        #endregion

        public XmlSignatureProperties()
        {
            // Going through the setter attaches the collection handler. Assigning the field
            // directly would leave references added later unwatched.
            SignatureReferences = new ObservableCollection<XmlSignatureReference>();
        }


        private void NotifyPropertyChanged(Object sender, string propertyName)
        {
            // The separate sender lets forwarded events keep the object that actually changed as
            // their source. With no subscribers this does nothing.
            if (PropertyChanged != null) PropertyChanged(sender, new PropertyChangedEventArgs(propertyName));
        }


        private void SignatureReferences_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // NewItems is filled for adds and replaces. Each incoming reference is hooked once,
            // using the same remove-then-add guard.
            if (e.NewItems != null)
                foreach (XmlSignatureReference item in e.NewItems)
                {
                    item.PropertyChanged -= new PropertyChangedEventHandler(XmlSignatureReference_PropertyChanged);
                    item.PropertyChanged += new PropertyChangedEventHandler(XmlSignatureReference_PropertyChanged);
                }
            // OldItems is filled for removes and replaces, so a replaced reference stops
            // forwarding its changes here.
            if (e.OldItems != null)
                foreach (var item in e.OldItems)
                {
                    ((XmlSignatureReference)item).PropertyChanged -= new PropertyChangedEventHandler(XmlSignatureReference_PropertyChanged);
                }
            // Any edit to the list, including a move, is also reported as a change to
            // SignatureReferences.
            NotifyPropertyChanged(this, "SignatureReferences");
        }


        private void XmlSignatureReference_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // The child's event is passed on unchanged, with the reference as sender, and is then
            // followed by a SignatureReferences event from this object. A single transform
            // Algorithm change therefore arrives here twice, as Algorithm from the transform and
            // Transforms from the reference. Each of those is forwarded, so listeners see four
            // events.
            NotifyPropertyChanged(sender, e.PropertyName);
            NotifyPropertyChanged(this, "SignatureReferences");
        }





    }
}
