namespace XRechnung.Core.Models
{
    using System.Collections.Generic;
    using XRechnung.Core;
    using XRechnungCore;

    /// <summary>
    /// XRechnung document holding all data of an invoice
    /// </summary>
    public class XRechnungDocument
    {
        /// <summary>
        /// Gets or sets the positions.
        /// </summary>
        /// <value>
        /// The positions.
        /// </value>
        private List<XRechnungPosition> Positions { get; set; }

        /// <summary>
        /// Gets or sets the discounts.
        /// </summary>
        /// <value>
        /// The discounts.
        /// </value>
        private List<XRechnungDiscounts> Discounts { get; set; }

        /// <summary>
        /// Gets or sets the buyer information.
        /// </summary>
        /// <value>
        /// The buyer information.
        /// </value>
        private XRechnungBuyerInfo BuyerInfo { get; set; }

        /// <summary>
        /// Gets or sets the seller information.
        /// </summary>
        /// <value>
        /// The seller information.
        /// </value>
        private XRechnungSellerInfo SellerInfo { get; set; }

        /// <summary>
        /// Gets or sets the billing details.
        /// </summary>
        /// <value>
        /// The billing details.
        /// </value>
        private XRechnungBillingDetail BillingDetails { get; set; }

        /// <summary>
        /// Gets or sets the payment detail.
        /// </summary>
        /// <value>
        /// The payment detail.
        /// </value>
        private XRechnungPaymentDetail PaymentDetail { get; set; }

        /// <summary>
        /// Gets or sets the total amount.
        /// </summary>
        /// <value>
        /// The total amount.
        /// </value>
        private XRechnungTotalAmount TotalAmount { get; set; }

        /// <summary>
        /// Gets or sets the vat at level.
        /// </summary>
        /// <value>
        /// The vat at level.
        /// </value>
        private List<XRechnungVAT> VatAtLevel { get; set; }

        /// <summary>
        /// Gets or sets the attachments.
        /// </summary>
        /// <value>
        /// The attachments.
        /// </value>
        private List<XRechnungAttachment> Attachments { get; set; }

        /// <summary>
        /// Gets or sets the shipping information.
        /// </summary>
        /// <value>
        /// The shipping information.
        /// </value>
        private XRechnungShippingInfo ShippingInfo { get; set; }

        /// <summary>
        /// Gets or sets the project information.
        /// </summary>
        /// <value>
        /// The project information.
        /// </value>
        private XRechnungProjectInfo ProjectInfo { get; set; }

        /// <summary>
        /// Gets or sets the additionals.
        /// </summary>
        /// <value>
        /// The additionals.
        /// </value>
        private XRechnungAdditionals Additionals { get; set; }

        /// <summary>
        /// Gets or sets the invoice notes.
        /// </summary>
        /// <value>
        /// The invoice notes.
        /// </value>
        private List<XRechnungInvoiceNotes> InvoiceNotes { get; set; }

        /// <summary>
        /// Gets or sets the x rechnung validation version.
        /// </summary>
        /// <value>
        /// The x rechnung validation version.
        /// </value>
        private XRechnungValidationSelector.ValidationConfigVersion XRechnungValidationVersion { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="XRechnungDocument" /> class.
        /// </summary>
        /// <param name="positions">The positions.</param>
        /// <param name="discounts">The discounts.</param>
        /// <param name="buyerInfo">The buyer information.</param>
        /// <param name="sellerInfo">The seller information.</param>
        /// <param name="billingDetails">The billing details.</param>
        /// <param name="paymentDetail">The payment detail.</param>
        /// <param name="totalAmount">The total amount.</param>
        /// <param name="vatAtLevel">The vat at level.</param>
        /// <param name="attachments">The attachments.</param>
        /// <param name="shippingInfo">The shipping information.</param>
        /// <param name="projectInfo">The project information.</param>
        /// <param name="additionals">The additionals.</param>
        /// <param name="invoiceNotes">The invoice notes.</param>
        /// <param name="xRechnungValidationVersion">The x rechnung validation version.</param>
        public XRechnungDocument(
            List<XRechnungPosition> positions,
            List<XRechnungDiscounts> discounts,
            XRechnungBuyerInfo buyerInfo,
            XRechnungSellerInfo sellerInfo,
            XRechnungBillingDetail billingDetails,
            XRechnungPaymentDetail paymentDetail,
            XRechnungTotalAmount totalAmount,
            List<XRechnungVAT> vatAtLevel,
            List<XRechnungAttachment> attachments,
            XRechnungShippingInfo shippingInfo,
            XRechnungProjectInfo projectInfo,
            XRechnungAdditionals additionals,
            List<XRechnungInvoiceNotes> invoiceNotes,
            XRechnungValidationSelector.ValidationConfigVersion xRechnungValidationVersion)
        {
            // The lists are stored by reference, not copied. The accessor methods return the same
            // instances, so changes made by callers are visible to this document.
            this.Positions = positions;

            this.Discounts = discounts;

            this.BuyerInfo = buyerInfo;
            this.SellerInfo = sellerInfo;
            this.BillingDetails = billingDetails;
            this.PaymentDetail = paymentDetail;
            this.TotalAmount = totalAmount;
            this.VatAtLevel = vatAtLevel;

            this.Attachments = attachments;
            this.ShippingInfo = shippingInfo;

            this.ProjectInfo = projectInfo;
            this.Additionals = additionals;
            this.InvoiceNotes = invoiceNotes;
            this.XRechnungValidationVersion = xRechnungValidationVersion;
        }

        /// <summary>
        /// Documents the validation version.
        /// </summary>
        public XRechnungValidationSelector.ValidationConfigVersion DocumentValidationVersion()
        {
            // Returns the version chosen at construction. Pass it to
            // XRechnungValidationSelector.GetValidationVersionPath to get the scenarios file.
            return this.XRechnungValidationVersion;
        }

        /// <summary>
        /// Positionses the LST.
        /// </summary>
        public List<XRechnungPosition> PositionsLst()
        {
            // Returns the stored list itself, which may be null if null was passed in.
            return this.Positions;
        }

        /// <summary>
        /// Discountses the LST.
        /// </summary>
        public List<XRechnungDiscounts> DiscountsLst()
        {
            return this.Discounts;
        }

        /// <summary>
        /// VATSs the LST.
        /// </summary>
        public List<XRechnungVAT> VATSLst()
        {
            return this.VatAtLevel;
        }

        /// <summary>
        /// Attachmentses the LST.
        /// </summary>
        public List<XRechnungAttachment> AttachmentsLst()
        {
            return this.Attachments;
        }

        /// <summary>
        /// Headers the data information.
        /// </summary>
        public string HeaderDataBuyerInfo()
        {
            // A null buyer or shipping block contributes an empty string, and the separating line
            // break is still added.
            return this.BuyerInfo?.ToString() + System.Environment.NewLine + this.ShippingInfo?.ToString();
        }

        /// <summary>
        /// Headers the data seller information.
        /// </summary>
        public string HeaderDataSellerInfo()
        {
            return this.SellerInfo?.ToString();
        }

        /// <summary>
        /// Headers the data total amounts.
        /// </summary>
        public string HeaderDataTotalAmounts()
        {
            return this.TotalAmount?.ToString();
        }

        /// <summary>
        /// Invoices the notes as string.
        /// </summary>
        private string InvoiceNotesAsString()
        {
            // InvoiceNotes must not be null, because the foreach throws on null. An empty list
            // still produces the heading.
            string info = System.Environment.NewLine + System.Environment.NewLine;
            info += "Bermerkungen";
            info += System.Environment.NewLine + System.Environment.NewLine;
            foreach (XRechnungInvoiceNotes note in this.InvoiceNotes)
            {
                info += note.ToString();
            }

            return info;
        }

        /// <summary>
        /// Headers the data additionals.
        /// </summary>
        public string HeaderDataAdditionals()
        {
            // BillingDetails is called without ?. so it must not be null. The other parts may be
            // null and print as empty. The blocks are joined by line breaks in a fixed order, with
            // the notes last.
            return this.Additionals?.ToString() + System.Environment.NewLine + this.ProjectInfo?.ToString() + System.Environment.NewLine + this.BillingDetails.ToString() + System.Environment.NewLine + this.PaymentDetail?.ToString() + System.Environment.NewLine + this.InvoiceNotesAsString();
        }
    }
}
