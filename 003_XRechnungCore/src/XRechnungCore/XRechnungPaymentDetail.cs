namespace XRechnungCore
{
    using System;

    /// <summary>
    /// Entität Zahlungsdetails
    /// </summary>
    public class XRechnungPaymentDetail
    {
        /// <summary>
        /// Text Skonto weitere Zahlungsbedingungen
        /// </summary>
        public string DiscountOtherTermsOfPayment { get; set; }

        /// <summary>
        /// Text "Fälligkeitsdatum"
        /// </summary>
        public string DueDate { get; set; }

        /// <summary>
        /// Zahlungsmittel Code
        /// Zahlungsmittelart: Coded identifizierung der Art der Zahlung (z.B. ’Kreditkarte’), entsprechend
        /// der zugrundeliegenden Vereinbarung. Die Cods entsprechen dem UN/CEFACT-Subset van
        /// UNTDID 4439.
        /// </summary>
        public string MeansOfPaymentCode { get; set; }

        /// <summary>
        /// Zahlungsmittel ( entsprechender Text zu Code )
        /// Die Cods entsprechen dem UN/CEFACT-Subset van UNTDID 4439.
        /// </summary>
        public string MeansOfPayment { get; set; }

        /// <summary>
        /// Kontoinhaber
        /// Bank Account
        /// </summary>
        public string AccountOwner { get; set; }

        /// <summary>
        ///  IBAN / Bank Account / Account Number /
        ///  Kontonummer
        /// </summary>
        public string IBAN { get; set; }

        /// <summary>
        /// Bank Account / BIC
        /// </summary>
        public string BIC { get; set; }

        /// <summary>
        /// Spezifikationskennung
        /// </summary>
        public string SpecificationIdentifier { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="XRechnungPaymentDetail"/> class.
        /// Entität Zahlungsdetails
        /// </summary>
        /// <param name="discountOtherTermsOfPayment">The discount other terms of payment.</param>
        /// <param name="dueDate">The due date.</param>
        /// <param name="meansOfPaymentCode">The means of payment code.</param>
        /// <param name="meansOfPayment">The means of payment.</param>
        /// <param name="accountOwner">The account owner.</param>
        /// <param name="iban">The iban.</param>
        /// <param name="bic">The bic.</param>
        /// <param name="specificationIdentifier">The specification identifier.</param>
        public XRechnungPaymentDetail(string discountOtherTermsOfPayment, string dueDate, string meansOfPaymentCode, string meansOfPayment, string accountOwner, string iban, string bic, string specificationIdentifier)
        {
            // The values are stored unchanged. MeansOfPayment is held separately from its code and
            // is never derived from it here.
            DiscountOtherTermsOfPayment = discountOtherTermsOfPayment;
            DueDate = dueDate;
            MeansOfPaymentCode = meansOfPaymentCode;
            MeansOfPayment = meansOfPayment;
            AccountOwner = accountOwner;
            IBAN = iban;
            BIC = bic;
            SpecificationIdentifier = specificationIdentifier;
        }
        
        /// <summary>
        /// Returns a <see cref="System.String" /> that represents this instance.
        /// </summary>
        /// <returns>
        /// A <see cref="System.String" /> that represents this instance.
        /// </returns>
        public override string ToString()
        {
            // The payment terms text goes on its own indented line after the label, followed by a
            // blank line, because it may be a longer free text.
            string info = string.Empty;

            info += "Skonto weitere Zahlungsbedingungen:" + Environment.NewLine + " " +
                        this.DiscountOtherTermsOfPayment + Environment.NewLine + Environment.NewLine;
            info += "Fälligkeitsdatum: " + this.DueDate + Environment.NewLine;
            info += "ZahlungsmittelCode: " + this.MeansOfPaymentCode + Environment.NewLine;
            info += "Zahlungsmittel: " + this.MeansOfPayment + Environment.NewLine;
            info += "Kontoinhaber: " + this.AccountOwner + Environment.NewLine;
            info += "IBAN: " + this.IBAN + Environment.NewLine;
            info += "BIC: " + this.BIC + Environment.NewLine;
            // The specification identifier goes last, under a blank line and a heading. Unlike the
            // other lines, it has no trailing line break.
            info += Environment.NewLine + "Spezifikationskennung" + Environment.NewLine + this.SpecificationIdentifier;

            return info;
        }
    }
}
