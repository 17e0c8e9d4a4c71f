namespace XRechnungCore
{
    /// <summary>
    /// Entität Rechnungspositionen
    /// </summary>
    public class XRechnungPosition
    {
        /// <summary>
        /// Positionsnummer
        /// </summary>
        public string LineId { get; set; }

        /// <summary>
        /// Name
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Menge
        /// </summary>
        public decimal Quantity { get; set; }

        /// <summary>
        /// Einheit
        /// </summary>
        public string Unit { get; set; }

        /// <summary>
        /// PricePerUnit or single price
        /// </summary>
        public decimal PricePerUnit { get; set; }

        /// <summary>
        /// TotalPriceAmountNetto
        /// </summary>
        public decimal TotalPriceAmountNetto { get; set; }

        /// <summary>
        /// Gross single price
        /// </summary>
        public decimal ListPriceNetto { get; set; }

        /// <summary>
        /// SalesTaxRateInPercent
        /// </summary>
        public decimal SalesTaxRate { get; set; }

        /// <summary>
        /// ValueAddedTax
        /// </summary>
        public string ValueAddedTax { get; set; }

        /// <summary>
        /// Discounts on the single price of a position
        /// </summary>
        public double DiscountOnSinglePrice { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="XRechnungPosition"/> class.
        /// </summary>
        /// <param name="lineId">The line identifier.</param>
        /// <param name="name">The name.</param>
        /// <param name="quantity">The quantity.</param>
        /// <param name="unit">The unit.</param>
        /// <param name="pricePerUnit">The price per unit.</param>
        /// <param name="discountOnSinglePrice">Discounts on the single price of a position</param>
        /// <param name="listPriceNetto">The list price netto.</param>
        /// <param name="totalPriceAmountNetto">The total price amount in Netto.</param>
        /// <param name="salesTaxRate">The sales tax rate.</param>
        /// <param name="valueAddedTax">The value added tax.</param>
        public XRechnungPosition(string lineId, string name, decimal quantity, string unit, decimal pricePerUnit, double discountOnSinglePrice, decimal listPriceNetto, decimal totalPriceAmountNetto, decimal salesTaxRate, string valueAddedTax)
        {
            // The line values are stored unchanged. Nothing checks that TotalPriceAmountNetto
            // equals Quantity times PricePerUnit. For example, 3 × 12.50 would give 37.50, but any
            // total is kept.
            LineId = lineId;
            Name = name;
            Quantity = quantity;
            Unit = unit;
            PricePerUnit = pricePerUnit;
            // DiscountOnSinglePrice is a double while all other amounts are decimal. Any
            // arithmetic that mixes it with them needs an explicit conversion.
            DiscountOnSinglePrice = discountOnSinglePrice;
            ListPriceNetto = listPriceNetto;
            TotalPriceAmountNetto = totalPriceAmountNetto;
            SalesTaxRate = salesTaxRate;
            ValueAddedTax = valueAddedTax;
        }
    }
}
