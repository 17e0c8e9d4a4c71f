/*
 * Turns a Cross Industry Invoice XML file into an XRechnungDocument. ReadXRechnungFromXML loads
 * the file into an XmlDocument and gets a namespace manager that resolves the rsm, ram and udt
 * prefixes used in every query. It then calls one private reader per invoice section, each taking
 * the same document and manager and pulling values out by XPath. The IsEmpty helpers are the
 * shared lookup step: they turn missing nodes or empty text into a default chosen by the caller,
 * and numeric fields are then parsed with the invariant culture. Single-valued sections come back
 * null when their anchor node is absent, and repeated sections come back as lists that are empty
 * when nothing matches.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Xml;
using XRechnung.Core;
using XRechnung.Core.Models;

namespace XRechnungCore
{
    public class XRechnungXmlReader
    {
        /// <summary>
        /// Path of the XML file and the only state a reader holds; LoadXmlDocument reads it on each
        /// call, so every call reloads the file.
        /// </summary>
        private readonly string _xmlFilePath;
        public XRechnungXmlReader(string xmlFilePath)
        {
            _xmlFilePath = xmlFilePath;
        }

        /// <summary>
        /// Runs a relative XPath from itemNodeOrLayer, then takes the first child element whose
        /// qualified name equals singleInnerNodeName and returns its text. Returns defaultValue if
        /// the start node is null, the XPath finds nothing, the child is missing or its text is
        /// empty; whitespace-only text is returned unchanged. The child lookup uses the XmlNode
        /// string indexer, which matches the prefixed name as written in the file rather than the
        /// namespace, so ram:Name only hits when the file uses the ram prefix.
        /// </summary>
        private static string IsEmptyDefaultValue(XmlNode itemNodeOrLayer, string singleNodePath, string singleInnerNodeName, string defaultValue, XmlNamespaceManager manager)
        {
            var itemNodeOrLayerNode = itemNodeOrLayer?.SelectSingleNode(singleNodePath, manager);
            if (itemNodeOrLayerNode != null)
            {
                // A missing child makes the left side null, and null > 0 is false, so the code
                // falls through to the default instead of throwing.
                if (itemNodeOrLayerNode[singleInnerNodeName]?.InnerText.Length > 0)
                {
                    return itemNodeOrLayerNode[singleInnerNodeName].InnerText;
                }
            }
            return defaultValue;
        }

        /// <summary>
        /// Same default rule without an XPath step: reads the direct child singleInnerNodeName of
        /// layerName. Callers pass it nodes from IsEmptyXMLNodeSelect that may be null, and a null
        /// node simply yields defaultValue.
        /// </summary>
        private static string IsEmptyDefaultValue(XmlNode layerName, string singleInnerNodeName, string defaultValue)
        {
            if (layerName != null)
            {
                if (layerName[singleInnerNodeName]?.InnerText.Length > 0)
                {
                    return layerName[singleInnerNodeName].InnerText;
                }
            }
            return defaultValue;
        }

        /// <summary>
        /// Reads an attribute instead of a child element, such as the unitCode of BilledQuantity or
        /// the mimeCode of AttachmentBinaryObject. itemNode itself is not null-checked, so it is
        /// only called with nodes taken from a node list; a missing target node, a missing
        /// attribute or an empty value gives defaultValue.
        /// </summary>
        private static string IsEmptyDefaultValueAttribute(XmlNode itemNode, string singleNodePath, string singleInnerNodeName, string defaultValue, XmlNamespaceManager manager)
        {
            var itemNodeOrLayerNode = itemNode.SelectSingleNode(singleNodePath, manager);
            if (itemNodeOrLayerNode != null && itemNodeOrLayerNode.Attributes?[singleInnerNodeName]?.InnerText.Length > 0)
            {
                return itemNodeOrLayerNode.Attributes[singleInnerNodeName].InnerText;
            }
            return defaultValue;
        }

        /// <summary>
        /// SelectSingleNode with null propagation, so optional sections can be walked and the
        /// result fed straight into the two-argument IsEmptyDefaultValue without separate null
        /// checks.
        /// </summary>
        private static XmlNode IsEmptyXMLNodeSelect(XmlNode itemNode, string singleNodePath, XmlNamespaceManager manager)
        {
            return itemNode?.SelectSingleNode(singleNodePath, manager);
        }

        /// <summary>
        /// Parses dateString exactly against datePattern (current culture, no style flags) and
        /// rewrites it as day.month.year with literal dots. With the pattern yyyyMMdd, eight digits
        /// in year, month, day order come out in dd.MM.yyyy form. Any parse failure returns
        /// "Unknown Format: " followed by the raw input, so a bad date gives a string and does not
        /// throw.
        /// </summary>
        private string FormatDateTime(string dateString, string datePattern)
        {
            DateTime date;
            // The length check skips the parse for the empty default that a missing date node
            // produces, which then becomes "Unknown Format: " with nothing after it.
            if (dateString.Length != 0 && DateTime.TryParseExact(dateString, datePattern, null, DateTimeStyles.None, out date))
            {
                return date.ToString("dd.MM.yyyy");
            }
            return "Unknown Format: " + dateString;
        }

        /// <summary>
        /// Loads the file at _xmlFilePath from scratch; exceptions for a missing file or malformed
        /// XML propagate to the caller.
        /// </summary>
        public XmlDocument LoadXmlDocument()
        {
            var doc = new XmlDocument();
            doc.Load(_xmlFilePath);
            return doc;
        }

        /// <summary>
        /// Maps the guideline ID in ExchangedDocumentContext to a validation configuration enum.
        /// The node is required: if it is absent, reading InnerText on null throws before the try
        /// block is reached.
        /// </summary>
        private XRechnungValidationSelector.ValidationConfigVersion GetXRechnungDocumentVersion(XmlDocument doc, XmlNamespaceManager manager)
        {
            var identifierRaw = doc.SelectSingleNode("/rsm:CrossIndustryInvoice/rsm:ExchangedDocumentContext/ram:GuidelineSpecifiedDocumentContextParameter/ram:ID", manager)
                .InnerText;
            // The lazy pattern matches everything up to and including the first "xrechnung_", with
            // at least one character before it, so any match starts at index 0 and its Length is
            // the cut point. For an ID ending in "xrechnung_2.3" the remainder is "2.3". If
            // nothing matches, Length is 0 and the whole ID goes to Version.Parse, which then
            // fails outside the try.
            var xrechnungIdMatcher = new Regex(@".+?(xrechnung_)").Match(identifierRaw);
            // Version.Parse of "2.3" gives Major 2, Minor 3 and Build -1, while "2.3.1" gives
            // Build 1; this difference drives the filter below.
            var xrechnungDocumentVersion = Version.Parse(identifierRaw.Substring(xrechnungIdMatcher.Length, identifierRaw.Length - xrechnungIdMatcher.Length));
            try
            {
                var validationSelector = new XRechnungValidationSelector();
                // Keeps configurations with the same major and minor version and a build at least
                // the document's, then takes the highest. For document version 2.3 (Build -1)
                // every 2.3.x configuration qualifies and the newest wins; for 2.3.1 only builds 1
                // and above count. An empty candidate set makes Max throw, and the catch wraps
                // that error with the requested version in its message.
                var maxVersion = validationSelector.GetAvailableValidationVersions()
                    .Where(x => validationSelector.GetVersionOfValidationConfigEnum(x).Minor == xrechnungDocumentVersion.Minor
                        && validationSelector.GetVersionOfValidationConfigEnum(x).Major == xrechnungDocumentVersion.Major
                        && validationSelector.GetVersionOfValidationConfigEnum(x).Build >= xrechnungDocumentVersion.Build)
                    .Max(x => validationSelector.GetVersionOfValidationConfigEnum(x));
                return validationSelector.GetEnumBasedOnVersion(maxVersion);
            }
            catch (Exception e)
            {
                throw new Exception($"Validation Version: {xrechnungDocumentVersion} not found", e);
            }
        }

        /// <summary>
        /// Reads each header-level SpecifiedTradeAllowanceCharge in document order into an
        /// XRechnungDiscounts, numbered from 1. Missing amounts and rates become 0, missing text
        /// fields become empty and a missing charge indicator becomes false. The list is empty when
        /// the invoice has no such entries.
        /// </summary>
        private List<XRechnungDiscounts> ReadXRechnungDiscounts(XmlDocument doc, XmlNamespaceManager manager)
        {
            var discountNodes = doc.SelectNodes("//rsm:CrossIndustryInvoice/rsm:SupplyChainTradeTransaction/ram:ApplicableHeaderTradeSettlement/ram:SpecifiedTradeAllowanceCharge",
                manager);
            var discountNumberCount = 1;
            var discounts = new List<XRechnungDiscounts>();
            if (discountNodes != null)
            {
                foreach (XmlNode node in discountNodes)
                {
                    var discountNumber = discountNumberCount;
                    // bool.Parse accepts only true or false in any letter case, so an indicator
                    // written as 1 or 0 throws FormatException.
                    var chargeIndicator = bool.Parse(IsEmptyDefaultValue(node, "./ram:ChargeIndicator", "udt:Indicator", "false", manager));
                    // The invariant culture makes the dot the decimal separator regardless of
                    // machine locale, so 19.50 parses as nineteen and a half; text that is present
                    // but not numeric throws.
                    var basisAmount = decimal.Parse(IsEmptyDefaultValue(node, "ram:BasisAmount", "0"), CultureInfo.InvariantCulture);
                    var actualAmount = decimal.Parse(IsEmptyDefaultValue(node, "ram:ActualAmount", "0"), CultureInfo.InvariantCulture);
                    var reason = IsEmptyDefaultValue(node, "ram:Reason", string.Empty);
                    // Null when the charge has no tax category; the two-argument lookups below
                    // then fall back to their defaults.
                    var categoryTradeTaxNode = IsEmptyXMLNodeSelect(node, "./ram:CategoryTradeTax", manager);

                    var typeCode = IsEmptyDefaultValue(categoryTradeTaxNode, "ram:TypeCode", string.Empty);
                    var categoryCode = IsEmptyDefaultValue(categoryTradeTaxNode, "ram:CategoryCode", string.Empty);
                    var rateApplicablePercent = decimal.Parse(IsEmptyDefaultValue(categoryTradeTaxNode, "ram:RateApplicablePercent", "0"), CultureInfo.InvariantCulture);

                    var discount = new XRechnungDiscounts(discountNumber, chargeIndicator, basisAmount, actualAmount,
                        reason, typeCode, categoryCode, rateApplicablePercent);
                    discounts.Add(discount);
                    discountNumberCount++;
                }
            }
            return discounts;
        }

        /// <summary>
        /// Builds one XRechnungPosition per IncludedSupplyChainTradeLineItem in document order.
        /// Each field comes from a different sub-branch of the line item and falls back to 0 or
        /// empty, so a sparse line still yields a position; only non-numeric text in a numeric
        /// field throws.
        /// </summary>
        private List<XRechnungPosition> ReadXRechnungPositions(XmlDocument doc, XmlNamespaceManager manager)
        {
            var positionNodes = doc.SelectNodes("//rsm:CrossIndustryInvoice/rsm:SupplyChainTradeTransaction/ram:IncludedSupplyChainTradeLineItem",
                manager);
            var positions = new List<XRechnungPosition>();
            XRechnungPosition position = null;
            if (positionNodes != null)
                foreach (XmlNode node in positionNodes)
                {
                    var name = IsEmptyDefaultValue(node, "./ram:SpecifiedTradeProduct", "ram:Name", string.Empty, manager);
                    var billedQuantity = decimal.Parse(IsEmptyDefaultValue(node, "./ram:SpecifiedLineTradeDelivery", "ram:BilledQuantity", "0", manager), CultureInfo.InvariantCulture);
                    var grossPriceProductTradePrice = decimal.Parse(IsEmptyDefaultValue(node, "./ram:SpecifiedLineTradeAgreement/ram:GrossPriceProductTradePrice", "ram:ChargeAmount", "0", manager), CultureInfo.InvariantCulture);
                    // The unit code is the unitCode attribute of BilledQuantity, not a child
                    // element, hence the attribute helper.
                    var unitCode = IsEmptyDefaultValueAttribute(node, "./ram:SpecifiedLineTradeDelivery/ram:BilledQuantity", "unitCode", string.Empty, manager);
                    var lineTotalAmount = decimal.Parse(IsEmptyDefaultValue(node, "ram:SpecifiedLineTradeSettlement/ram:SpecifiedTradeSettlementLineMonetarySummation",
                        "ram:LineTotalAmount", "0", manager), CultureInfo.InvariantCulture);
                    var netPriceProductTradePrice = decimal.Parse(IsEmptyDefaultValue(node, "ram:SpecifiedLineTradeAgreement/ram:NetPriceProductTradePrice", "ram:ChargeAmount", "0", manager), CultureInfo.InvariantCulture);
                    var rateApplicablePercent = decimal.Parse(IsEmptyDefaultValue(node, "ram:SpecifiedLineTradeSettlement/ram:ApplicableTradeTax", "ram:RateApplicablePercent", "0", manager), CultureInfo.InvariantCulture);
                    var categoryCode = IsEmptyDefaultValue(node, "ram:SpecifiedLineTradeSettlement/ram:ApplicableTradeTax", "ram:CategoryCode", string.Empty, manager);
                    // LineID stays a string and defaults to "0" when absent.
                    var lineId = IsEmptyDefaultValue(node, "ram:AssociatedDocumentLineDocument", "ram:LineID", "0", manager);
                    // Only the first AppliedTradeAllowanceCharge under the gross price is read,
                    // and its amount is parsed as double while the other prices are decimal.
                    var allowance = double.Parse(IsEmptyDefaultValue(node, "./ram:SpecifiedLineTradeAgreement/ram:GrossPriceProductTradePrice/ram:AppliedTradeAllowanceCharge",
                        "ram:ActualAmount", "0", manager), CultureInfo.InvariantCulture);

                    position = new XRechnungPosition(lineId, name, billedQuantity, unitCode, grossPriceProductTradePrice, allowance, netPriceProductTradePrice, lineTotalAmount, rateApplicablePercent, categoryCode);
                    positions.Add(position);
                }
            return positions;
        }

        /// <summary>
        /// Reads the buyer via ApplicableHeaderTradeAgreement; returns null only when that
        /// agreement node is missing, otherwise a buyer with empty fallbacks even if
        /// BuyerTradeParty is absent.
        /// </summary>
        private XRechnungBuyerInfo ReadXRechnungBuyerInfo(XmlDocument doc, XmlNamespaceManager manager)
        {
            XRechnungBuyerInfo buyerInfo = null;
            var buyerNode = doc.SelectSingleNode("//rsm:CrossIndustryInvoice/rsm:SupplyChainTradeTransaction/ram:ApplicableHeaderTradeAgreement", manager);

            if (buyerNode != null)
            {
                var buyerPartyNode = IsEmptyXMLNodeSelect(buyerNode, "./ram:BuyerTradeParty", manager);

                // BuyerReference is a direct child of the agreement node, not of the buyer party.
                var reference = IsEmptyDefaultValue(buyerNode, "ram:BuyerReference", string.Empty);
                var name = IsEmptyDefaultValue(buyerPartyNode, "ram:Name", string.Empty);
                var id = IsEmptyDefaultValue(buyerPartyNode, "ram:ID", string.Empty);

                var buyerPostalAddressNode = IsEmptyXMLNodeSelect(buyerNode, "./ram:BuyerTradeParty/ram:PostalTradeAddress", manager);
                // The buyer postcode defaults to "0", whereas the seller postcode defaults to
                // empty.
                var zipCode = IsEmptyDefaultValue(buyerPostalAddressNode, "ram:PostcodeCode", "0");
                var addressLineOne = IsEmptyDefaultValue(buyerPostalAddressNode, "ram:LineOne", string.Empty);
                var addressLineTwo = IsEmptyDefaultValue(buyerPostalAddressNode, "ram:LineTwo", string.Empty);
                var addressLineThree = IsEmptyDefaultValue(buyerPostalAddressNode, "ram:LineThree", string.Empty);
                var city = IsEmptyDefaultValue(buyerPostalAddressNode, "ram:CityName", string.Empty);
                var countryId = IsEmptyDefaultValue(buyerPostalAddressNode, "ram:CountryID", string.Empty);
                // These paths start with a slash, so XPath resolves them from the document root
                // and buyerNode only provides the evaluation context; each returns the first
                // matching node in the document.
                var vatRegistrationId = IsEmptyDefaultValue(buyerNode, "/rsm:CrossIndustryInvoice/rsm:SupplyChainTradeTransaction/ram:ApplicableHeaderTradeAgreement/ram:BuyerTradeParty/ram:SpecifiedTaxRegistration",
                    "ram:ID", string.Empty, manager);
                var email = IsEmptyDefaultValue(buyerNode, "/rsm:CrossIndustryInvoice/rsm:SupplyChainTradeTransaction/ram:ApplicableHeaderTradeAgreement/ram:BuyerTradeParty/ram:DefinedTradeContact/ram:EmailURIUniversalCommunication"
                    , "ram:URIID", string.Empty, manager);
                var phone = IsEmptyDefaultValue(buyerNode, "/rsm:CrossIndustryInvoice/rsm:SupplyChainTradeTransaction/ram:ApplicableHeaderTradeAgreement/ram:BuyerTradeParty/ram:DefinedTradeContact/ram:TelephoneUniversalCommunication",
                    "ram:CompleteNumber", string.Empty, manager);
                var contactName = IsEmptyDefaultValue(buyerNode, "/rsm:CrossIndustryInvoice/rsm:SupplyChainTradeTransaction/ram:ApplicableHeaderTradeAgreement/ram:BuyerTradeParty/ram:DefinedTradeContact",
                    "ram:PersonName", string.Empty, manager);
                buyerInfo = new XRechnungBuyerInfo(reference, name, addressLineOne, addressLineTwo, addressLineThree,
                    zipCode, city, countryId, id, vatRegistrationId, email, phone, contactName);
            }
            return buyerInfo;
        }

        /// <summary>
        /// Reads the first SellerTradeParty under the header agreement, or returns null when there
        /// is none. Unlike the buyer's, the seller's contact values are looked up relative to the
        /// party node.
        /// </summary>
        private XRechnungSellerInfo ReadXRechnungSellerInfo(XmlDocument doc, XmlNamespaceManager manager)
        {
            XRechnungSellerInfo sellerInfo = null;
            var sellerNode = doc.SelectSingleNode("//rsm:CrossIndustryInvoice/rsm:SupplyChainTradeTransaction/ram:ApplicableHeaderTradeAgreement/ram:SellerTradeParty", manager);

            if (sellerNode != null)
            {
                var id = IsEmptyDefaultValue(sellerNode, "ram:ID", string.Empty);
                var name = IsEmptyDefaultValue(sellerNode, "ram:Name", string.Empty);
                var contactName = IsEmptyDefaultValue(sellerNode, "./ram:DefinedTradeContact", "ram:PersonName", string.Empty, manager);
                var phone = IsEmptyDefaultValue(sellerNode, "./ram:DefinedTradeContact/ram:TelephoneUniversalCommunication"
                                                     , "ram:CompleteNumber", string.Empty, manager);
                var email = IsEmptyDefaultValue(sellerNode, "./ram:DefinedTradeContact/ram:EmailURIUniversalCommunication"
                                                     , "ram:URIID", string.Empty, manager);

                var sellerPostalAddressNode = IsEmptyXMLNodeSelect(sellerNode, "./ram:PostalTradeAddress", manager);
                var zipCode = IsEmptyDefaultValue(sellerPostalAddressNode, "ram:PostcodeCode", string.Empty);
                var addressLineOne = IsEmptyDefaultValue(sellerPostalAddressNode, "ram:LineOne", string.Empty);
                var addressLineTwo = IsEmptyDefaultValue(sellerPostalAddressNode, "ram:LineTwo", string.Empty);
                var addressLineThree = IsEmptyDefaultValue(sellerPostalAddressNode, "ram:LineThree", string.Empty);
                var city = IsEmptyDefaultValue(sellerPostalAddressNode, "ram:CityName", string.Empty);
                var countryID = IsEmptyDefaultValue(sellerPostalAddressNode, "ram:CountryID", string.Empty);
                var stateTaxRegistration = IsEmptyDefaultValue(sellerNode, "./ ram:SpecifiedTaxRegistration", "ram:ID", string.Empty, manager);

                sellerInfo = new XRechnungSellerInfo(name, addressLineOne, addressLineTwo, addressLineThree,
                    zipCode, city, countryID, id, contactName, phone, email, stateTaxRegistration);
            }
            return sellerInfo;
        }

        /// <summary>
        /// Reads invoice number, type code and issue date from ExchangedDocument and the currency
        /// from the settlement section; the result is null only when ExchangedDocument is missing.
        /// </summary>
        private XRechnungBillingDetail ReadXRechnungBillingDetail(XmlDocument doc, XmlNamespaceManager manager)
        {
            XRechnungBillingDetail billingDetail = null;
            var billingDetailNode = doc.SelectSingleNode("/rsm:CrossIndustryInvoice/rsm:ExchangedDocument", manager);

            if (billingDetailNode != null)
            {
                var billNumber = IsEmptyDefaultValue(billingDetailNode, "ram:ID", string.Empty);
                var invoiceCode = IsEmptyDefaultValue(billingDetailNode, "ram:TypeCode", string.Empty);
                // Absolute path: the currency lives in ApplicableHeaderTradeSettlement, outside
                // ExchangedDocument, so it is looked up from the root.
                var currencyCode = IsEmptyDefaultValue(billingDetailNode, "/rsm:CrossIndustryInvoice/rsm:SupplyChainTradeTransaction/ram:ApplicableHeaderTradeSettlement",
                    "ram:InvoiceCurrencyCode", string.Empty, manager);
                var dateCreated = FormatDateTime(IsEmptyDefaultValue(billingDetailNode,
                    "./ram:IssueDateTime", "udt:DateTimeString", string.Empty, manager), "yyyyMMdd");
                billingDetail = new XRechnungBillingDetail(billNumber, dateCreated, invoiceCode, currencyCode);
            }
            return billingDetail;
        }

        /// <summary>
        /// Collects payment terms, due date and bank account data from the header settlement of the
        /// first SupplyChainTradeTransaction, returning null only when that node is missing. Where
        /// several payment terms or payment means exist, SelectSingleNode takes the first of each.
        /// </summary>
        private XRechnungPaymentDetail ReadXRechnungPaymentDetails(XmlDocument doc, XmlNamespaceManager manager)
        {
            XRechnungPaymentDetail paymentDetail = null;
            var paymentDetailNode = doc.SelectSingleNode("/rsm:CrossIndustryInvoice/rsm:SupplyChainTradeTransaction", manager);

            if (paymentDetailNode != null)
            {
                var paymentDescription = IsEmptyDefaultValue(paymentDetailNode, "ram:ApplicableHeaderTradeSettlement/ram:SpecifiedTradePaymentTerms", "ram:Description", string.Empty, manager);
                var dateDue = FormatDateTime(IsEmptyDefaultValue(
                    paymentDetailNode, "ram:ApplicableHeaderTradeSettlement/ram:SpecifiedTradePaymentTerms/ram:DueDateDateTime",
                    "udt:DateTimeString", string.Empty, manager), "yyyyMMdd");

                var paymentMeansSelect = IsEmptyXMLNodeSelect(paymentDetailNode,
                    "./ram:ApplicableHeaderTradeSettlement/ram:SpecifiedTradeSettlementPaymentMeans", manager);
                // The "." path selects the payment means node itself, so TypeCode is read as its
                // direct child; a null payment means node yields the default through the
                // null-conditional call.
                var accountType = IsEmptyDefaultValue(paymentMeansSelect, ".", "ram:TypeCode", string.Empty, manager);
                var accountInformation = IsEmptyDefaultValue(paymentMeansSelect, "ram:Information", string.Empty);

                var accountPayeeSelect = IsEmptyXMLNodeSelect(paymentDetailNode,
                  "./ram:ApplicableHeaderTradeSettlement/ram:SpecifiedTradeSettlementPaymentMeans/ram:PayeePartyCreditorFinancialAccount", manager);
                var accountName = IsEmptyDefaultValue(accountPayeeSelect, "ram:AccountName", string.Empty);

                var accountId =
                    IsEmptyDefaultValue(accountPayeeSelect, "ram:IBANID",
                        string.Empty);
                // The BIC sits under the payment means node beside the payee account, so it is
                // resolved from paymentMeansSelect rather than accountPayeeSelect.
                var financialInstitutionId =
                    IsEmptyDefaultValue(paymentMeansSelect, "./ram:PayeeSpecifiedCreditorFinancialInstitution",
                        "ram:BICID", string.Empty, manager);

                // The XmlDocument itself is the start node; this reads the same guideline ID that
                // GetXRechnungDocumentVersion parses, kept here as raw text.
                var businessProcessId = IsEmptyDefaultValue(doc, "/rsm:CrossIndustryInvoice/rsm:ExchangedDocumentContext/ram:GuidelineSpecifiedDocumentContextParameter",
                    "ram:ID", string.Empty, manager);
                paymentDetail = new XRechnungPaymentDetail(paymentDescription, dateDue, accountType,
                    accountInformation, accountName, accountId, financialInstitutionId, businessProcessId);
            }
            return paymentDetail;
        }

        /// <summary>
        /// Anchored on BuyerOrderReferencedDocument, with the contract reference reached through
        /// the parent axis, so when there is no purchase order reference the whole result is null
        /// even if a contract reference exists.
        /// </summary>
        private XRechnungAdditionals ReadXRechnungAdditionals(XmlDocument doc, XmlNamespaceManager manager)
        {
            XRechnungAdditionals xRechnungAdditionals = null;
            var additionalsNode = doc.SelectSingleNode("/rsm:CrossIndustryInvoice/rsm:SupplyChainTradeTransaction/ram:ApplicableHeaderTradeAgreement/ram:BuyerOrderReferencedDocument", manager);
            if (additionalsNode != null)
            {
                var contractReferenced = IsEmptyDefaultValue(additionalsNode, "../ram:ContractReferencedDocument", "ram:IssuerAssignedID", string.Empty, manager);
                var purchaseOrderReferenced = IsEmptyDefaultValue(additionalsNode, "ram:IssuerAssignedID", string.Empty);
                xRechnungAdditionals = new XRechnungAdditionals(purchaseOrderReferenced, contractReferenced);
            }
            return xRechnungAdditionals;
        }
        /// <summary>
        /// Reads the header monetary summation as written, without recomputing it from positions or
        /// VAT rows; each missing amount becomes 0, and the result is null only when the summation
        /// node itself is absent.
        /// </summary>
        private XRechnungTotalAmount ReadXRechnungTotalAmounts(XmlDocument doc, XmlNamespaceManager manager)
        {
            XRechnungTotalAmount totalAmount = null;
            var monetarySummaryNode = doc.SelectSingleNode("//rsm:CrossIndustryInvoice/rsm:SupplyChainTradeTransaction/ram:ApplicableHeaderTradeSettlement/ram:SpecifiedTradeSettlementHeaderMonetarySummation", manager);
            if (monetarySummaryNode != null)
            {
                var lineTotalAmount = decimal.Parse(IsEmptyDefaultValue(monetarySummaryNode, "ram:LineTotalAmount", "0"), CultureInfo.InvariantCulture);
                var allowanceTotalAmount = decimal.Parse(IsEmptyDefaultValue(monetarySummaryNode, "ram:AllowanceTotalAmount", "0"), CultureInfo.InvariantCulture);
                var chargeTotalAmount = decimal.Parse(IsEmptyDefaultValue(monetarySummaryNode, "ram:ChargeTotalAmount", "0"), CultureInfo.InvariantCulture);
                var taxBasisTotalAmount = decimal.Parse(IsEmptyDefaultValue(monetarySummaryNode, "ram:TaxBasisTotalAmount", "0"), CultureInfo.InvariantCulture);
                var taxTotalAmount = decimal.Parse(IsEmptyDefaultValue(monetarySummaryNode, "ram:TaxTotalAmount", "0"), CultureInfo.InvariantCulture);
                var grandTotalAmount = decimal.Parse(IsEmptyDefaultValue(monetarySummaryNode, "ram:GrandTotalAmount", "0"), CultureInfo.InvariantCulture);
                var totalPrepaidAmount = decimal.Parse(IsEmptyDefaultValue(monetarySummaryNode, "ram:TotalPrepaidAmount", "0"), CultureInfo.InvariantCulture);
                var duePayableAmount = decimal.Parse(IsEmptyDefaultValue(monetarySummaryNode, "ram:DuePayableAmount", "0"), CultureInfo.InvariantCulture);
                totalAmount = new XRechnungTotalAmount(lineTotalAmount, allowanceTotalAmount, chargeTotalAmount, taxBasisTotalAmount, taxTotalAmount, grandTotalAmount, totalPrepaidAmount, duePayableAmount);
            }
            return totalAmount;
        }

        /// <summary>
        /// Creates one XRechnungAttachment per AdditionalReferencedDocument. The Base64 text is the
        /// inner text of AttachmentBinaryObject, kept encoded, and is empty when the reference
        /// carries no embedded object.
        /// </summary>
        private List<XRechnungAttachment> ReadXRechnungAttachments(XmlDocument doc, XmlNamespaceManager manager)
        {
            var attachments = new List<XRechnungAttachment>();
            var additionalReferencesNodes = doc.SelectNodes("//rsm:CrossIndustryInvoice/rsm:SupplyChainTradeTransaction/ram:ApplicableHeaderTradeAgreement/ram:AdditionalReferencedDocument",
                manager);
            if (additionalReferencesNodes != null)
                foreach (XmlNode node in additionalReferencesNodes)
                {
                    var attachmentName = IsEmptyDefaultValue(node, "ram:IssuerAssignedID", string.Empty);
                    var attachmentFormat = IsEmptyDefaultValueAttribute(node, "ram:AttachmentBinaryObject",
                        "mimeCode", "Unknown Format", manager);
                    var mimeCodeParts = IsEmptyDefaultValueAttribute(node, "ram:AttachmentBinaryObject", "mimeCode", "Unknown Format", manager).Split('/');
                    // The file extension is the MIME subtype: a mimeCode of application/pdf turns
                    // IssuerAssignedID into that ID plus ".pdf". Without a slash the whole code is
                    // used, so the default gives the name plus ".Unknown Format".
                    var attachmentFileName = attachmentName + "." + (mimeCodeParts.Length > 1 ? mimeCodeParts[1] : mimeCodeParts[0]);
                    var attachmentBase64Content = IsEmptyDefaultValue(node, "ram:AttachmentBinaryObject", string.Empty);
                    var attachment = new XRechnungAttachment(attachmentName, attachmentFileName, attachmentFormat, attachmentBase64Content);
                    attachments.Add(attachment);
                }

            return attachments;
        }

        /// <summary>
        /// One XRechnungVAT per header-level ApplicableTradeTax, in document order; BasisAmount
        /// goes into the second constructor argument and CalculatedAmount into the last, each
        /// defaulting to 0.
        /// </summary>
        private List<XRechnungVAT> ReadXRechnungVATS(XmlDocument doc, XmlNamespaceManager manager)
        {
            var vatList = new List<XRechnungVAT>();
            var vatNodes = doc.SelectNodes("//rsm:CrossIndustryInvoice/rsm:SupplyChainTradeTransaction/ram:ApplicableHeaderTradeSettlement/ram:ApplicableTradeTax",
                manager);

            if (vatNodes != null)
                foreach (XmlNode node in vatNodes)
                {
                    var vatCategoryCode = IsEmptyDefaultValue(node, "ram:CategoryCode", string.Empty);
                    var vatAmount = decimal.Parse(IsEmptyDefaultValue(node, "ram:BasisAmount", "0"), CultureInfo.InvariantCulture);
                    var vatPercent = decimal.Parse(IsEmptyDefaultValue(node, "ram:RateApplicablePercent", "0"), CultureInfo.InvariantCulture);
                    var vatCalculatedAmount = decimal.Parse(IsEmptyDefaultValue(node, "ram:CalculatedAmount", "0"), CultureInfo.InvariantCulture);
                    var vat = new XRechnungVAT(vatCategoryCode, vatAmount, vatPercent, vatCalculatedAmount);
                    vatList.Add(vat);
                }
            return vatList;
        }

        /// <summary>
        /// Reads the ShipToTradeParty of the header delivery, or returns null when there is none. A
        /// missing PostalTradeAddress makes shippingAddressNode null, which the two-argument
        /// lookups turn into empty strings.
        /// </summary>
        private XRechnungShippingInfo ReadXRechnungShippingInfos(XmlDocument doc, XmlNamespaceManager manager)
        {
            XRechnungShippingInfo shippingInfo = null;
            var shippingNode = doc.SelectSingleNode("/rsm:CrossIndustryInvoice/rsm:SupplyChainTradeTransaction/ram:ApplicableHeaderTradeDelivery/ram:ShipToTradeParty",
                manager);
            if (shippingNode != null)
            {
                var shippingName = IsEmptyDefaultValue(shippingNode, "ram:Name", string.Empty);

                var shippingAddressNode = shippingNode.SelectSingleNode("./ram:PostalTradeAddress", manager);
                // The constructor receives, in order, the postcode, LineOne, LineTwo, city and
                // country; LineThree is not read.
                var shippingAddressLineOne = IsEmptyDefaultValue(shippingAddressNode, "ram:PostcodeCode",
                    string.Empty);
                var shippingAddressLineTwo = IsEmptyDefaultValue(shippingAddressNode, "ram:LineOne", string.Empty);
                var shippingAddressLineThree = IsEmptyDefaultValue(shippingAddressNode, "ram:LineTwo", string.Empty);
                var shippingAddressLineCity = IsEmptyDefaultValue(shippingAddressNode, "ram:CityName", string.Empty);
                var shippingAddressLineCountry = IsEmptyDefaultValue(shippingAddressNode, "ram:CountryID", string.Empty);
                shippingInfo = new XRechnungShippingInfo(shippingName,
                    shippingAddressLineOne, shippingAddressLineTwo, shippingAddressLineThree, shippingAddressLineCity,
                    shippingAddressLineCountry);
            }
            return shippingInfo;
        }

        /// <summary>
        /// Returns the procuring project's ID and name, or null when SpecifiedProcuringProject is
        /// absent.
        /// </summary>
        private XRechnungProjectInfo ReadXRechnungProjectInfo(XmlDocument doc, XmlNamespaceManager manager)
        {
            XRechnungProjectInfo projectInfo = null;
            var projectNode = doc.SelectSingleNode("/rsm:CrossIndustryInvoice/rsm:SupplyChainTradeTransaction/ram:ApplicableHeaderTradeAgreement/ram:SpecifiedProcuringProject", manager);
            if (projectNode != null)
            {
                var projectId = IsEmptyDefaultValue(projectNode, "ram:ID", string.Empty);
                var projectName = IsEmptyDefaultValue(projectNode, "ram:Name", string.Empty);
                projectInfo = new XRechnungProjectInfo(projectId, projectName);
            }
            return projectInfo;
        }
        /// <summary>
        /// One XRechnungInvoiceNotes per IncludedNote of ExchangedDocument, keeping content and
        /// subject code as text; the list is empty when there are no notes.
        /// </summary>
        private List<XRechnungInvoiceNotes> ReadXRechnungInvoiceNotes(XmlDocument doc, XmlNamespaceManager manager)
        {
            var invoiceNotesList = new List<XRechnungInvoiceNotes>();
            var invoiceNotesNodes = doc.SelectNodes("/rsm:CrossIndustryInvoice/rsm:ExchangedDocument/ram:IncludedNote",
                manager);
            if (invoiceNotesNodes != null)
                foreach (XmlNode node in invoiceNotesNodes)
                {
                    var invoiceNoteText = IsEmptyDefaultValue(node, "ram:Content", string.Empty);
                    var invoiceNoteTextCode = IsEmptyDefaultValue(node, "ram:SubjectCode", string.Empty);
                    var invoiceNote = new XRechnungInvoiceNotes(invoiceNoteText, invoiceNoteTextCode);
                    invoiceNotesList.Add(invoiceNote);
                }
            return invoiceNotesList;
        }

        /// <summary>
        /// Entry point: sets up logging, loads and parses the file once, then hands the same
        /// XmlDocument and namespace manager to every section reader.
        /// </summary>
        public XRechnungDocument ReadXRechnungFromXML()
        {
            // The logger is assigned to Log.LoggerInstance before the first Info call and is
            // assigned again on every call of this method.
            Bite.Diagnostics.Log.LoggerInstance = Bite.Diagnostics.LoggerFactory.GetLogger(null, null, default(Bite.Diagnostics.LoggerFactory.Logger), null, null);
            Bite.Diagnostics.Log.Info("Reading XML File... \n");
            // Loading and section reading run on a second reader built from the same path; since
            // the path is a reader's only state, the result is the same as reading through this
            // instance.
            var reader = new XRechnungXmlReader(_xmlFilePath);
            var doc = reader.LoadXmlDocument();
            var manager = XRechnungXmlCommon.CreateNamespaceManager(doc);
            Bite.Diagnostics.Log.Info("reading XML Nodes");

            // The version is resolved first, so a document whose version has no matching
            // validation configuration throws here before any section is read.
            var xrechnungDocumentVersion = reader.GetXRechnungDocumentVersion(doc, manager);
            var positions = reader.ReadXRechnungPositions(doc, manager);
            var discounts = reader.ReadXRechnungDiscounts(doc, manager);
            var buyerInfo = reader.ReadXRechnungBuyerInfo(doc, manager);
            var sellerInfo = reader.ReadXRechnungSellerInfo(doc, manager);
            var billingDetail = reader.ReadXRechnungBillingDetail(doc, manager);
            var paymentDetail = reader.ReadXRechnungPaymentDetails(doc, manager);
            var totalAmount = reader.ReadXRechnungTotalAmounts(doc, manager);
            var vatList = reader.ReadXRechnungVATS(doc, manager);
            var attachments = reader.ReadXRechnungAttachments(doc, manager);
            var shippingInfo = reader.ReadXRechnungShippingInfos(doc, manager);
            var projectInfo = reader.ReadXRechnungProjectInfo(doc, manager);
            var xRechnungAdditionals = reader.ReadXRechnungAdditionals(doc, manager);
            var xRechnungInvoiceNotesList = reader.ReadXRechnungInvoiceNotes(doc, manager);

            // Single-valued sections may arrive null and list sections empty; the constructor
            // receives them unchanged along with the resolved validation version.
            var xrechnungDocument = new XRechnungDocument(positions, discounts, buyerInfo, sellerInfo,
                 billingDetail, paymentDetail, totalAmount, vatList, attachments, shippingInfo, projectInfo, xRechnungAdditionals, xRechnungInvoiceNotesList, xrechnungDocumentVersion);
            return xrechnungDocument;
        }
    }
}
