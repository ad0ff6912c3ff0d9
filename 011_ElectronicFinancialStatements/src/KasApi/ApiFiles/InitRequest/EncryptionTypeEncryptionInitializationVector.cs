using System;
using System.IO;
using System.Xml;
using System.Xml.Serialization;



namespace ElectronicFinancialStatements.KasApi.ApiFiles.InitRequest
{
    /// <remarks/>
    [System.Serializable]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://types.svc.gtw.espr.apps.akmf.pl/2018/07/31/0001")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Xsd2Code", "3.4.0.32990")]
    public class EncryptionTypeEncryptionInitializationVector : EncryptionInitializationVectorType {
        private static System.Xml.Serialization.XmlSerializer serializer;
        /// <remarks/>
        private static System.Xml.Serialization.XmlSerializer Serializer
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                if ((serializer == null))
                {
                    serializer = new System.Xml.Serialization.XmlSerializer(GetTypeFromHandle(typeof(EncryptionTypeEncryptionInitializationVector).TypeHandle));
                }
                return serializer;
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual String Serialize() {
            System.IO.StreamReader reader = null;
            System.IO.MemoryStream memoryStream = null;
            try 
            {
                memoryStream = new System.IO.MemoryStream();
                ((System.Xml.Serialization.XmlSerializer)GetSerializer()).Serialize(memoryStream, this);
                memoryStream.Seek(0, System.IO.SeekOrigin.Begin);
                reader = new System.IO.StreamReader(memoryStream);
                return ((string)ReadToEnd(reader));
            }
            finally   
            {
                if ((reader != null))
                {
                    reader.Dispose();
                }
                if ((memoryStream != null))
                {
                    DisposeStream(memoryStream);
                }
            }
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        
        public static bool Deserialize(string xml, out EncryptionTypeEncryptionInitializationVector obj, out System.Exception exception) {
            exception = null;
            obj = null;
            try
            {
                obj = Deserialize(xml);
                return true;
            }
            catch (System.Exception ex)
            {
                exception = ex;
                return false;
            }
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        
        public static bool Deserialize(string xml, out EncryptionTypeEncryptionInitializationVector obj) 
        {
            System.Exception exception = null;
            return Deserialize(xml, out obj, out exception);
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        
        public static EncryptionTypeEncryptionInitializationVector Deserialize(string xml) {
            System.IO.StringReader stringReader = null;
            try 
            {
                stringReader = new System.IO.StringReader(xml);
                return ((EncryptionTypeEncryptionInitializationVector)(((System.Xml.Serialization.XmlSerializer)GetSerializer()).Deserialize((System.Xml.XmlReader)CreateXmlReader(stringReader))));
            }
            finally   
            {
                if ((stringReader != null))
                {
                    DisposeReader(stringReader);
                }
            }
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        
        public virtual bool SaveToFile(string fileName, out System.Exception exception) 
        {
            exception = null;
            try 
            {
                SaveToFile(fileName);
                return true;
            }
            catch (System.Exception e)
            {
                exception = e;
                return false;
            }
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        
        public virtual void SaveToFile(string fileName)
        {
            System.IO.StreamWriter stw = null;
            try 
            {
                string xmlString = this.Serialize();
                stw = ((System.IO.StreamWriter)CreateText(new System.IO.FileInfo(fileName)));
                stw.WriteLine(xmlString);
                CloseWriter(stw);
            }
            finally   
            {
                if ((stw != null))
                {
                    DisposeWriter(stw);
                }
            }
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        
        public static bool LoadFromFile(string fileName, out EncryptionTypeEncryptionInitializationVector obj, out System.Exception exception) 
        {
            exception = null;
            obj = null;
            try 
            {
                obj = LoadFromFile(fileName);
                return true;
            }
            catch (System.Exception ex)
            {
                exception = ex;
                return false;
            }
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        
        public static bool LoadFromFile(string fileName, out EncryptionTypeEncryptionInitializationVector obj) 
        {
            System.Exception exception = null;
            return LoadFromFile(fileName, out obj, out exception);
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        
        public static EncryptionTypeEncryptionInitializationVector LoadFromFile(string fileName) {
            System.IO.FileStream file = null;
            System.IO.StreamReader sr = null;
            try 
            {
                file = new System.IO.FileStream(fileName, FileMode.Open, FileAccess.Read);
                sr = new System.IO.StreamReader(file);
                string xmlString = sr.ReadToEnd();
                sr.Close();
                CloseStream(file);
                return ((EncryptionTypeEncryptionInitializationVector)(DeserializeObject(xmlString)));
            }
            finally   
            {
                if ((file != null))
                {
                    file.Dispose();
                }
                if ((sr != null))
                {
                    sr.Dispose();
                }
            }
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static Type GetTypeFromHandle(System.RuntimeTypeHandle o)
        {
            return Type.GetTypeFromHandle(o);
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetSerializer()
        {
            return Serializer;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object ReadToEnd(object o)
        {
            return ((System.IO.TextReader)(o)).ReadToEnd();
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void DisposeStream(object o)
        {
            ((System.IO.Stream)(o)).Dispose();
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object DeserializeObject(object o)
        {
            return EncryptionTypeEncryptionInitializationVector.Deserialize(((string)(o)));
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object CreateXmlReader(object o)
        {
            return System.Xml.XmlReader.Create(((System.IO.TextReader)(o)));
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void DisposeReader(object o)
        {
            ((System.IO.TextReader)(o)).Dispose();
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object CreateText(object o)
        {
            return ((System.IO.FileInfo)(o)).CreateText();
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void CloseWriter(object o)
        {
            ((System.IO.TextWriter)(o)).Close();
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void DisposeWriter(object o)
        {
            ((System.IO.TextWriter)(o)).Dispose();
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void CloseStream(object o)
        {
            ((System.IO.Stream)(o)).Close();
        }
    }
}
