/*
 * Holds an invoice's buyer order number and contract number, both set once through the
 * constructor. It renders them as two labelled German lines for display.
 */
namespace XRechnung.Core.Models
{
    using System;

    public class XRechnungAdditionals
    {
        /// <summary>
        /// Bestellnummer: Buyer's order reference.
        /// </summary>
        public string BuyerOrderReferencedDocument { get; set; }

        /// <summary>
        /// Vertragsnummer: contract reference
        /// </summary>
        public string ContractReferencedDocument { get; set; }

        public XRechnungAdditionals(string buyerOrderReferencedDocument, string contractReferencedDocument)
        {
            BuyerOrderReferencedDocument = buyerOrderReferencedDocument;
            ContractReferencedDocument = contractReferencedDocument;
        }

        public override string ToString()
        {
            // A null field concatenates as empty text, so the label line still appears. The
            // trailing newline lets a caller append the next block on a fresh line.
            return "Bestellnummer: " + this.BuyerOrderReferencedDocument + Environment.NewLine +
                    "Vertragsnummer: " + this.ContractReferencedDocument + Environment.NewLine;
        }
    }
}
