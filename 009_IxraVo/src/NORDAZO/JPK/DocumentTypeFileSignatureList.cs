namespace NORDAZO.JPK
{
    using System.Xml.Serialization;
    using System.Xml.Schema;
    using System.Xml;
    using System;
    using System.ComponentModel;


    [System.CodeDom.Compiler.GeneratedCodeAttribute("Xsd2Code", "3.4.0.32990")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [XmlType(AnonymousType=true, Namespace="http://e-dokumenty.mf.gov.pl")]
    public class DocumentTypeFileSignatureList : ArrayOfFileSignatureType {
        
        private int filesNumberField;
        
        private static XmlSerializer Serializer;
        
        [XmlAttributeAttribute()]
        public int filesNumber {
            get {
                return this.filesNumberField;
            }
            set {
                this.filesNumberField = value;
            }
        }
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static System.Xml.Serialization.XmlSerializer get_Serializer() {
            if ((Serializer == null)) {
                Serializer = new System.Xml.Serialization.XmlSerializer(typeof(DocumentTypeFileSignatureList));
            }
            return Serializer;
        }
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual string Serialize() {
            System.IO.MemoryStream memoryStream = null;
            try {
                memoryStream = new System.IO.MemoryStream();
                get_Serializer().Serialize(memoryStream, this);
                memoryStream.Seek(0, System.IO.SeekOrigin.Begin);
                System.IO.StreamReader xmlReader = null;
                try {
                    xmlReader = new System.IO.StreamReader(memoryStream);
                    return xmlReader.ReadToEnd();
                }
                finally {
                    if ((xmlReader != null)) {
                        ((System.IO.TextReader)(xmlReader)).Dispose();
                    }
                }
            }
            finally {
                if ((memoryStream != null)) {
                    ((System.IO.Stream)(memoryStream)).Dispose();
                }
            }
        }
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static bool Deserialize(string xml, out NORDAZO.JPK.DocumentTypeFileSignatureList obj, out System.Exception exception) {
            exception = null;
            obj = null;
            try {
                obj = Deserialize(xml);
                return true;
            }
            catch (System.Exception ex) {
                exception = ex;
                return false;
            }
        }
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static bool Deserialize(string xml, out NORDAZO.JPK.DocumentTypeFileSignatureList obj) {
            System.Exception exception = null;
            return Deserialize(xml, out obj, out exception);
        }
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static NORDAZO.JPK.DocumentTypeFileSignatureList Deserialize(string xml) {
            System.IO.StringReader xmlReader = null;
            try {
                xmlReader = new System.IO.StringReader(xml);
                return ((NORDAZO.JPK.DocumentTypeFileSignatureList)(get_Serializer().Deserialize(System.Xml.XmlReader.Create(xmlReader))));
            }
            finally {
                if ((xmlReader != null)) {
                    ((System.IO.TextReader)(xmlReader)).Dispose();
                }
            }
        }
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual bool SaveToFile(string fileName, out System.Exception exception) {
            exception = null;
            try {
                this.SaveToFile(fileName);
                return true;
            }
            catch (System.Exception e) {
                exception = e;
                return false;
            }
        }
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual void SaveToFile(string fileName) {
            System.IO.StreamWriter streamWriter= null;
            string xmlString= this.Serialize();
            try {
                streamWriter = new System.IO.FileInfo(fileName).CreateText();
                streamWriter.WriteLine(xmlString);
                streamWriter.Close();
            }
            finally {
                if ((streamWriter != null)) {
                    ((System.IO.TextWriter)(streamWriter)).Dispose();
                }
            }
        }
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static bool LoadFromFile(string fileName, out NORDAZO.JPK.DocumentTypeFileSignatureList obj, out System.Exception exception) {
            exception = null;
            obj = default(DocumentTypeFileSignatureList);
            try {
                obj = LoadFromFile(fileName);
                return true;
            }
            catch (System.Exception ex) {
                exception = ex;
                return false;
            }
        }
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static bool LoadFromFile(string fileName, out NORDAZO.JPK.DocumentTypeFileSignatureList obj) {
            System.Exception exception = null;
            return LoadFromFile(fileName, out obj, out exception);
        }
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static NORDAZO.JPK.DocumentTypeFileSignatureList LoadFromFile(string fileName) {
            System.IO.FileStream file = null;
            System.IO.StreamReader sr = null;
            try {
                file = new System.IO.FileStream(fileName, System.IO.FileMode.Open, System.IO.FileAccess.Read);
                sr = new System.IO.StreamReader(file);
                string xmlString= sr.ReadToEnd();
                sr.Close();
                file.Close();
                return Deserialize(xmlString);
            }
            finally {
                if ((file != null)) {
                    ((System.IO.Stream)(file)).Dispose();
                }
                if ((sr != null)) {
                    ((System.IO.TextReader)(sr)).Dispose();
                }
            }
        }
    }
}
