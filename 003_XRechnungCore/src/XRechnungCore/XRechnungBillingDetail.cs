namespace XRechnungCore
{
    using System;

    /// <summary>
    /// Entität Rechnungsmetadaten
    /// </summary>
    public class XRechnungBillingDetail
    {
        /// <summary>
        /// Rechnungsnummer
        /// Rechnungsnummer (deutsch: Rechnungsnummer), eine eindeutige Kennung, die dieser 
        /// Transaktion durch den Verkäufer (Rechnungssteller) zugewiesen wird.
        /// </summary>
        public string InvoiceNumber { get; set; }

        /// <summary>
        /// Rechnungsdatum
        /// Datum, an dem die Rechnung ausgestellt wird. Beachten Sie, dass das Rechnungsdatum nicht
        /// vor dem Ausstellungsdatum der als referenziert beschriebenen Dokumente liegen dürfen (z.B.
        /// BT-XX, Bestellung)
        /// </summary>
        public string InvoiceDate { get; set; }

        /// <summary>
        /// Rechnungsart
        /// Code, der die funktionale Art der Rechnung spezifiziert. Beachten Sie, dass die UN/CEFACT-
        /// Codeliste 1001 vom Untercode unterstützt wird, zB im Format 326 / 82.
        /// </summary>
        public string InvoiceType { get; set; }

        /// <summary>
        /// Währung / Kürzel (B) z.B. EUR
        /// </summary>
        public string Currency { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="XRechnungBillingDetail"/> class.
        /// </summary>
        /// <param name="invoiceNumber">The invoice number.</param>
        /// <param name="invoiceDate">The invoice date.</param>
        /// <param name="invoiceType">Type of the invoice.</param>
        /// <param name="currency">The currency.</param>
        public XRechnungBillingDetail(string invoiceNumber, string invoiceDate, string invoiceType, string currency)
        {
            // InvoiceDate is kept as a string, so no date parsing or format check happens here.
            InvoiceNumber = invoiceNumber;
            InvoiceDate = invoiceDate;
            InvoiceType = invoiceType;
            Currency = currency;
        }

        /// <summary>
        /// Returns a <see cref="System.String" /> that represents this instance.
        /// </summary>
        /// <returns>
        /// A <see cref="System.String" /> that represents this instance.
        /// </returns>
        public override string ToString()
        {
            // Unlike the other summaries, this one starts with its own heading line
            // "Rechnungsdaten".
            string info = string.Empty;

            info += "Rechnungsdaten" + Environment.NewLine;
            // Each value is followed by a space before the line break.
            info += "Rechnungsnummer: " + this.InvoiceNumber + " " + Environment.NewLine;
            info += "Rechnungsdatum: " + this.InvoiceDate + " " + Environment.NewLine;
            info += "Rechnungsart: " + this.InvoiceType + " " + Environment.NewLine;
            info += "Währung: " + this.Currency + " " + Environment.NewLine;

            return info;
        }
    }
}
