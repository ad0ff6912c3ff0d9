using System.Web.Services;
using System.Web.Services.Protocols;
using System.Xml.Serialization;

namespace IxraVo.eDeklaracjeWebService
{
    /// <summary>
    /// The client of the e-declaration gateway (document/literal SOAP, schema namespace
    /// https://bramka.e-deklaracje.mf.gov.pl/xsd); the address comes from the setting
    /// IxraVo_eDedklaracjeWebService_GateService.
    /// </summary>
    [WebServiceBinding(Name = "GateServiceSOAP", Namespace = GateService.Xsd)]
    [System.ComponentModel.DesignerCategory("code")]
    public class GateService : SoapHttpClientProtocol
    {
        /// <summary>
        /// Shared by the binding, every request and response element and all the serialized types
        /// below, so a change here renames every element on the wire.
        /// </summary>
        internal const string Xsd = "https://bramka.e-deklaracje.mf.gov.pl/xsd";

        public GateService()
        {
            // Read once per instance from the application settings; setting Url afterwards
            // redirects only that instance.
            this.Url = global::IxraVo.Properties.Settings.Default.IxraVo_eDedklaracjeWebService_GateService;
        }

        /// <summary>
        /// Invoke finds these attributes by the method name it receives, so that string must stay
        /// equal to the C# method name, and the SOAPAction must match the gateway operation.
        /// </summary>
        [SoapDocumentMethod("urn:sendUnsignDocument", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Bare)]
        [return: XmlElement("sendUnsignDocumentResponse", Namespace = Xsd)]
        public sendUnsignDocumentResponse sendUnsignDocument([XmlElement(Namespace = Xsd)] sendUnsignDocument sendUnsignDocument)
        {
            // Bare style: the argument object itself is the body element, and the single object
            // returned sits at index 0.
            return (sendUnsignDocumentResponse)this.Invoke("sendUnsignDocument", new object[] { sendUnsignDocument })[0];
        }

        [SoapDocumentMethod("urn:sendDocument", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Bare)]
        [return: XmlElement("sendDocumentResponse", Namespace = Xsd)]
        public sendDocumentResponse sendDocument([XmlElement(Namespace = Xsd)] sendDocument sendDocument)
        {
            return (sendDocumentResponse)this.Invoke("sendDocument", new object[] { sendDocument })[0];
        }

        [SoapDocumentMethod("urn:sendDocumentWithAttachment", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Bare)]
        [return: XmlElement("sendDocumentWithAttachmentResponse", Namespace = Xsd)]
        public sendDocumentWithAttachmentResponse sendDocumentWithAttachment([XmlElement(Namespace = Xsd)] sendDocumentWithAttachment sendDocumentWithAttachment)
        {
            return (sendDocumentWithAttachmentResponse)this.Invoke("sendDocumentWithAttachment", new object[] { sendDocumentWithAttachment })[0];
        }

        [SoapDocumentMethod("urn:requestUPO", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Bare)]
        [return: XmlElement("requestUPOResponse", Namespace = Xsd)]
        public requestUPOResponse requestUPO([XmlElement(Namespace = Xsd)] requestUPO requestUPO)
        {
            return (requestUPOResponse)this.Invoke("requestUPO", new object[] { requestUPO })[0];
        }
    }

    [XmlType(AnonymousType = true, Namespace = GateService.Xsd)]
    public class sendUnsignDocument
    {
        /// <summary>
        /// Sent Base64-encoded inside the XML, so the message grows by about a third, e.g. a 3 MB
        /// document becomes about 4 MB of text.
        /// </summary>
        [XmlElement(DataType = "base64Binary")]
        public byte[] document { get; set; }
    }

    [XmlType(AnonymousType = true, Namespace = GateService.Xsd)]
    public class sendDocument
    {
        [XmlElement(DataType = "base64Binary")]
        public byte[] document { get; set; }
    }

    [XmlType(AnonymousType = true, Namespace = GateService.Xsd)]
    public class sendDocumentWithAttachment
    {
        [XmlElement(DataType = "base64Binary")]
        public byte[] document { get; set; }

        /// <summary>
        /// Encoded like the document; both arrays travel in the same message.
        /// </summary>
        [XmlElement(DataType = "base64Binary")]
        public byte[] attachment { get; set; }
    }

    [XmlType(AnonymousType = true, Namespace = GateService.Xsd)]
    public class requestUPO
    {
        public string refId { get; set; }
    }

    /// <summary>
    /// The gateway's answer to a send: the reference number of the document, a status code and its
    /// description.
    /// </summary>
    [XmlType(AnonymousType = true, Namespace = GateService.Xsd)]
    public class sendDocumentResponse
    {
        public string refId { get; set; }
        public int status { get; set; }
        public string statusOpis { get; set; }
    }

    [XmlType(AnonymousType = true, Namespace = GateService.Xsd)]
    public class sendUnsignDocumentResponse
    {
        public string refId { get; set; }
        public int status { get; set; }
        public string statusOpis { get; set; }
    }

    [XmlType(AnonymousType = true, Namespace = GateService.Xsd)]
    public class sendDocumentWithAttachmentResponse
    {
        public string refId { get; set; }
        public int status { get; set; }
        public string statusOpis { get; set; }
    }

    /// <summary>
    /// The gateway's answer to a receipt request: the receipt (UPO) XML once the document is
    /// processed, a status code and its description.
    /// </summary>
    [XmlType(AnonymousType = true, Namespace = GateService.Xsd)]
    public class requestUPOResponse
    {
        public string upo { get; set; }
        public int status { get; set; }
        public string statusOpis { get; set; }
    }
}
