namespace XRechnungCore
{
    using System;

    /// <summary>
    /// Entität Gesamtbeträge (Kopfdaten)
    /// </summary>
    public class XRechnungTotalAmount
    {
        /// <summary>
        /// Summe der Rechnungspositionen-Nettobeträgen
        /// </summary>
        /// <value>
        /// Summe Rechnungspositionen-Beträge (Netto)
        /// </value>
        public decimal TotalAmountOfAllPositions_Netto { get; set; }

        /// <summary>
        /// Gesamtsumme Nachlässe
        /// </summary>
        /// <value>
        /// Nachlässe
        /// </value>
        public decimal TotalDiscounts_Netto { get; set; }

        /// <summary>
        /// Gesamtsumme der Zuschläge
        /// </summary>
        /// <value>
        /// Zuschläge
        /// </value>
        public decimal SumOfSurcharges { get; set; }

        /// <summary>
        /// Gesamtsumme der Rechnung (ohne Umsatzsteuer)
        /// </summary>
        /// <value>
        /// Gesamtsumme / Netto
        /// </value>
        public decimal TotalAmount_Netto { get; set; }

        /// <summary>
        /// Gesamtsumme der Umsatzsteuern in Rechnungswährung
        /// </summary>
        /// <value>
        /// Umsatzsteuer in Rechnungswährung
        /// </value>
        public decimal TotalSalesTaxInBillingCurrency { get; set; }

        /// <summary>
        /// Gesamtsumme der Rechnung (inklusive Umsatzsteuer)
        /// </summary>
        /// <value>
        /// Gesamtsumme / Brutto
        /// </value>
        public decimal TotalSum_Brutto { get; set; }

        /// <summary>
        /// Vorausbezahlter Betrag (inklusive Umsatzsteuer)
        /// </summary>
        /// <value>
        /// Vorausbezahlt / Brutto
        /// </value>
        public decimal PaidAmount_Brutto { get; set; }

        /// <summary>
        /// Zahlungsbetrag (Summe - Anzahlung / inklusive Umsatzsteuer)
        /// </summary>
        /// <value>
        /// Summe der Anzahlung / Brutto
        /// </value>
        public decimal AmountDue_Brutto { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="XRechnungTotalAmount"/> class.
        /// </summary>
        public XRechnungTotalAmount(decimal totalAmountOfAllPositions_Netto, decimal totalDiscounts_Netto, decimal sumOfSurcharges, decimal totalAmount_Netto, decimal totalSalesTaxInBillingCurrency, decimal totalSum_Brutto, decimal paidAmount_Brutto, decimal amountDue_Brutto)
        {
            // The totals are taken as given and never checked against each other. For example,
            // positions 100 minus discounts 10 plus surcharges 5 gives 95 net, and with 18.05 tax
            // gives 113.05 gross. Inconsistent values are stored as they are.
            TotalAmountOfAllPositions_Netto = totalAmountOfAllPositions_Netto;
            TotalDiscounts_Netto = totalDiscounts_Netto;
            SumOfSurcharges = sumOfSurcharges;
            TotalAmount_Netto = totalAmount_Netto;
            TotalSalesTaxInBillingCurrency = totalSalesTaxInBillingCurrency;
            TotalSum_Brutto = totalSum_Brutto;
            PaidAmount_Brutto = paidAmount_Brutto;
            AmountDue_Brutto = amountDue_Brutto;
        }

        /// <summary>
        /// Returns a <see cref="System.String" /> that represents this instance.
        /// </summary>
        /// <returns>
        /// A <see cref="System.String" /> that represents this instance.
        /// </returns>
        public override string ToString()
        {
            // Decimal values are formatted with the current culture, so the decimal separator
            // follows the thread culture, for example 113,05 under German settings. The labels are
            // fixed German text.
            string info = $"Summe aller Positionen (Netto): {TotalAmountOfAllPositions_Netto}{Environment.NewLine}" +
                          $"Summe Nachlässe (Netto): {TotalDiscounts_Netto}{Environment.NewLine}" +
                          $"Summe Zuschläge (Netto): {SumOfSurcharges}{Environment.NewLine}" +
                          $"Gesamtsumme (Netto): {TotalAmount_Netto}{Environment.NewLine}" +
                          $"Summe Umsatzsteuer in Abrechnungswährung: {TotalSalesTaxInBillingCurrency}{Environment.NewLine}" +
                          $"Gesamtsumme (Brutto): {TotalSum_Brutto}{Environment.NewLine}" +
                          $"GezahlterBetrag (Brutto): {PaidAmount_Brutto}{Environment.NewLine}" +
                          $"FälligerBetrag (Brutto): {AmountDue_Brutto}{Environment.NewLine}";
            // The string ends with a trailing line break after the amount due.
            return info;
        }
    }
}
