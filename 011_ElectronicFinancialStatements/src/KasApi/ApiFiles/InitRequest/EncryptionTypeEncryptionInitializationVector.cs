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
                    serializer = new System.Xml.Serialization.XmlSerializer(typeof(EncryptionTypeEncryptionInitializationVector));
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
                Serializer.Serialize(memoryStream, this);
                memoryStream.Seek(0, System.IO.SeekOrigin.Begin);
                reader = new System.IO.StreamReader(memoryStream);
                return reader.ReadToEnd();
            }
            finally   
            {
                if ((reader != null))
                {
                    reader.Dispose();
                }
                if ((memoryStream != null))
                {
                    memoryStream.Dispose();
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
                return ((EncryptionTypeEncryptionInitializationVector)(Serializer.Deserialize(System.Xml.XmlReader.Create(stringReader))));
            }
            finally   
            {
                if ((stringReader != null))
                {
                    stringReader.Dispose();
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
                stw = new System.IO.FileInfo(fileName).CreateText();
                stw.WriteLine(xmlString);
                stw.Close();
            }
            finally   
            {
                if ((stw != null))
                {
                    stw.Dispose();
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
                file.Close();
                return Deserialize(xmlString);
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
    }
}
