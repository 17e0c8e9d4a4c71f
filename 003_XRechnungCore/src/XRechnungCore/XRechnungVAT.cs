namespace XRechnungCore
{
    /// <summary>
    /// Entität MWSt Details
    /// </summary>
    public class XRechnungVAT
    {
        /// <summary>
        /// Umsatzsteuer Kategorie Code
        /// </summary>
        public string VATCategory { get; set; }

        /// <summary>
        /// Gesamtsumme ohne Umsatzsteuer -> Rechnungsart (Umsatzsteuer oder Reverse Charge)
        /// </summary>
        public decimal TotalAmount_Netto { get; set; }

        /// <summary>
        /// Umsatzsteuersatz
        /// </summary>
        public decimal SalesTaxRate { get; set; }

        /// <summary>
        /// Umsatzsteuer
        /// </summary>
        public decimal VatAmount { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="XRechnungVAT"/> class.
        /// </summary>
        /// <param name="vatCategory">The vat category.</param>
        /// <param name="totalAmount_Netto">The total amount netto.</param>
        /// <param name="salesTaxRate">The sales tax rate.</param>
        /// <param name="vatAmount">The vat amount.</param>
        public XRechnungVAT(string vatCategory, decimal totalAmount_Netto, decimal salesTaxRate, decimal vatAmount)
        {
            // One entry per VAT breakdown line. VatAmount is stored as given rather than derived
            // from TotalAmount_Netto and SalesTaxRate. For example, 100 at 19 would give 19.
            VATCategory = vatCategory;
            TotalAmount_Netto = totalAmount_Netto;
            SalesTaxRate = salesTaxRate;
            VatAmount = vatAmount;
        }
    }
}
