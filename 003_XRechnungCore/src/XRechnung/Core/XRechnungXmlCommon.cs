namespace XRechnung.Core
{
    using System.Xml;

    /// <summary>
    /// Provides shared variables and methods used for UBL XML documents
    /// </summary>
    internal class XRechnungXmlCommon
    {
        /// <summary>
        /// Creates the namespace manager.
        /// </summary>
        /// <param name="doc">The document.</param>
        /// <returns>
        /// The namespace manager
        /// </returns>
        /// <remarks>
        /// https://support.microsoft.com/de-de/help/818724/how-to-choose-an-xmlnamespacemanager-object-to-resolve-namespaces-and
        /// </remarks>
        public static XmlNamespaceManager CreateNamespaceManager(XmlDocument doc)
        {
            // XPath queries must use these prefixes, bound to the same URIs. The prefixes in the
            // queried file do not matter, only the namespace URIs.
            XmlNamespaceManager xmlNamespaceManager = new XmlNamespaceManager(doc.NameTable);

            //all namespaces which can be found in an xml file has to be defined
            xmlNamespaceManager.AddNamespace("a", "urn:un:unece:uncefact:data:standard:QualifiedDataType:100");
            // rsm, ram and udt cover the root, aggregate and basic data types of a Cross Industry
            // Invoice document.
            xmlNamespaceManager.AddNamespace("rsm", "urn:un:unece:uncefact:data:standard:CrossIndustryInvoice:100");
            xmlNamespaceManager.AddNamespace("qdt", "urn:un:unece:uncefact:data:standard:QualifiedDataType:100");
            xmlNamespaceManager.AddNamespace("ram", "urn:un:unece:uncefact:data:standard:ReusableAggregateBusinessInformationEntity:100");
            xmlNamespaceManager.AddNamespace("xs", "http://www.w3.org/2001/XMLSchema");
            xmlNamespaceManager.AddNamespace("udt", "urn:un:unece:uncefact:data:standard:UnqualifiedDataType:100");
            return xmlNamespaceManager;
        }
    }
}
