namespace XRechnungCore
{
    using System;

    /// <summary>
    /// Entität Rechnungsempfänger
    /// </summary>
    public class XRechnungBuyerInfo
    {
        /// <summary>
        /// Buyer Reference/Leitweg-ID
        /// </summary>
        public string BuyerReferenceID { get; set; }

        /// <summary>
        /// Buyer (Recipient) / Rechnungsempfänger / Name 
        /// </summary>
        public string CompanyName { get; set; }

        /// <summary>
        /// Invoicee / Rechnungsempfänger / Anschrift
        /// </summary>
        public string Adress { get; set; }

        /// <summary>
        /// Buyer - Recipient / Purchaser / Recipient's Address / Address Line 1
        /// </summary>
        public string AdresslineOne { get; set; }

        /// <summary>
        /// Buyer - Recipient / Purchaser / Recipient's Address / Address Line 2
        /// </summary>
        public string AdresslineTwo { get; set; }

        /// <summary>
        /// Buyer - Recipient / Purchaser / Recipient's Address /  Address Line 3
        /// </summary>
        public string AdresslineThree { get; set; }

        /// <summary>
        /// Buyer (Recipient) / Rechnungsempfänger / Anschrift /  PLZ
        /// </summary>
        public string Postcode { get; set; }

        /// <summary>
        /// Buyer (Recipient) / Rechnungsempfänger / Anschrift /  Ort
        /// </summary>
        public string Place { get; set; }

        /// <summary>
        /// Buyer (Recipient) / Rechnungsempfänger / Anschrift /  Länder Kürzel
        /// </summary>
        public string Country { get; set; }

        /// <summary>
        /// Kennung des Zahlungsempfängers
        /// </summary>
        public string Identifier { get; set; }

        /// <summary>
        /// Buyer (Recipient) / Rechnungsempfänger / Umsatzsteuer Identifier
        /// </summary>
        public string TaxID { get; set; }

        /// <summary>
        /// Contact / Email /
        /// </summary>
        public string Email { get; set; }

        /// <summary>
        /// Contact / Telefonnummer /
        /// </summary>
        public string Phone { get; set; }

        /// <summary>
        /// Contact / Name /
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="XRechnungBuyerInfo"/> class.
        /// </summary>
        /// <param name="buyerReferenceID">The buyer reference ID.</param>
        /// <param name="companyName">Name of the company.</param>
        /// <param name="adressline1">The adressline1.</param>
        /// <param name="adressline2">The adressline2.</param>
        /// <param name="adressline3">The adressline3.</param>
        /// <param name="postcode">The postcode.</param>
        /// <param name="place">The place.</param>
        /// <param name="country">The country.</param>
        /// <param name="identifier">The identifier.</param>
        /// <param name="taxID">The tax identifier.</param>
        /// <param name="email">The email.</param>
        /// <param name="phone">The phone number</param>
        /// <param name="name">The name.</param>
        public XRechnungBuyerInfo(string buyerReferenceID, string companyName, string adressline1, string adressline2, string adressline3, string postcode, string place, string country, string identifier, string taxID, string email, string phone, string name)
        {
            // The constructor stores the values as given. It neither validates nor trims them, so
            // null and empty strings come through unchanged.
            BuyerReferenceID = buyerReferenceID;
            CompanyName = companyName;
            AdresslineOne = adressline1;
            AdresslineTwo = adressline2;
            AdresslineThree = adressline3;
            Postcode = postcode;
            Place = place;
            Country = country;
            Identifier = identifier;
            TaxID = taxID;
            Email = email;
            Phone = phone;
            Name = name;
        }

        /// <summary>
        /// Returns a <see cref="System.String" /> that represents this instance.
        /// </summary>
        /// <returns>
        /// A <see cref="System.String" /> that represents this instance.
        /// </returns>
        public override string ToString()
        {
            // Builds the buyer summary as German label/value lines. A null property adds an empty
            // value and does not throw, because string concatenation treats null as empty.
            string info = string.Empty;

            // The Leitweg-ID and company name lines end with a space before the line break. The
            // other lines do not.
            info += "Leitweg-ID: " + this.BuyerReferenceID + " " + Environment.NewLine;
            // The label "Name:" appears twice, once for CompanyName and again for the contact Name
            // on the last line. Readers tell them apart only by position.
            info += "Name: " + this.CompanyName + " " + Environment.NewLine;
            info += "Adresszeile1: " + this.AdresslineOne + Environment.NewLine;
            info += "Adresszeile2: " + this.AdresslineTwo + Environment.NewLine;
            info += "Adresszeile3: " + this.AdresslineThree + Environment.NewLine;
            info += "Postleitzahl: " + this.Postcode + Environment.NewLine;
            info += "Ort: " + this.Place + Environment.NewLine;
            info += "Land: " + this.Country + Environment.NewLine;
            // Identifier is listed after the address lines and before the tax ID. Changing this
            // order changes the text shown in HeaderDataBuyerInfo.
            info += "Kennung: " + this.Identifier + Environment.NewLine;
            info += "UmsatzsteuerID: " + this.TaxID + Environment.NewLine;
            info += "Email: " + this.Email + Environment.NewLine;
            info += "Telefon: " + this.Phone + Environment.NewLine;
            info += "Name: " + this.Name + Environment.NewLine;

            // Every line, including the last, ends with Environment.NewLine. Callers add one more
            // line break before appending the shipping block.
            return info;
        }
    }
}
