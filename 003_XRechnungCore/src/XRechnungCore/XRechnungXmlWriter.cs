/*
 * Rewrites an invoice XML file in place so that its header trade agreement lists exactly the given
 * attachments. It loads the file, strips every existing attachment reference, appends one new
 * reference per list entry, moves any procuring project element to the end, and saves over the
 * same file. An empty list simply removes all references.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using XRechnung.Core;

namespace XRechnungCore
{
    public class XRechnungXmlWriter
    {
        public static void UpdateAttachments(string xRechnungFileName, IList<XRechnungAttachment> xRechnungAttachments)
        {
            var document = new XmlDocument();
            document.Load(xRechnungFileName);

            var nsmgr = XRechnungXmlCommon.CreateNamespaceManager(document);

            var headerTradeElement = document.SelectSingleNode("/rsm:CrossIndustryInvoice/rsm:SupplyChainTradeTransaction/ram:ApplicableHeaderTradeAgreement", nsmgr);

            // Walks the children backwards so that each removal does not shift the indices still
            // to be visited.
            for (int i = headerTradeElement.ChildNodes.Count - 1; i >= 0; i--)
            {
                var node = headerTradeElement.ChildNodes[i];
                if (node.Name == "ram:AdditionalReferencedDocument")
                {
                    headerTradeElement.RemoveChild(node);
                }
            }

            // Found before the attachments are appended, so it can be moved behind them below.
            var procuringProjectElement = document.SelectSingleNode("/rsm:CrossIndustryInvoice/rsm:SupplyChainTradeTransaction/ram:ApplicableHeaderTradeAgreement/ram:SpecifiedProcuringProject", nsmgr);

            foreach (var attachment in xRechnungAttachments)
            {
                // Each attachment becomes one element with IssuerAssignedID, TypeCode and
                // AttachmentBinaryObject children in that order; the binary object carries the
                // MIME type and file name as attributes and the Base64 text as content.
                var additionalReferencedDocElement = document.CreateElement("ram", "AdditionalReferencedDocument", nsmgr.LookupNamespace("ram"));
                var attachmentBinaryObjectElement = document.CreateElement("ram", "AttachmentBinaryObject", nsmgr.LookupNamespace("ram"));
                attachmentBinaryObjectElement.Attributes.Append(document.CreateAttribute("mimeCode"));
                attachmentBinaryObjectElement.Attributes.Append(document.CreateAttribute("filename"));
                attachmentBinaryObjectElement.Attributes["mimeCode"].Value = attachment.AttachmentFormat;
                attachmentBinaryObjectElement.Attributes["filename"].Value = attachment.AttachmentFileName;
                attachmentBinaryObjectElement.InnerText = attachment.Base64Content;
                var typeCodeElement = document.CreateElement("ram", "TypeCode", nsmgr.LookupNamespace("ram"));
                typeCodeElement.InnerText = "916";

                var issuerAssignedIdElement = document.CreateElement("ram", "IssuerAssignedID", nsmgr.LookupNamespace("ram"));
                issuerAssignedIdElement.InnerText = attachment.AttachmentName;

                additionalReferencedDocElement.AppendChild(issuerAssignedIdElement);
                additionalReferencedDocElement.AppendChild(typeCodeElement);
                additionalReferencedDocElement.AppendChild(attachmentBinaryObjectElement);

                headerTradeElement.AppendChild(additionalReferencedDocElement);
            }

            if (procuringProjectElement != null)
            {
                // The project element is already a child here, so inserting it after the last
                // child moves it to the end, behind the new attachment elements.
                var lastChild = headerTradeElement.ChildNodes[headerTradeElement.ChildNodes.Count - 1];
                headerTradeElement.InsertAfter(procuringProjectElement, lastChild);
            }
            // Overwrites the file that was loaded.
            document.Save(xRechnungFileName);
        }

    }
}
