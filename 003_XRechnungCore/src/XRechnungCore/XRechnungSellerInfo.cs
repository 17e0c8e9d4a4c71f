namespace XRechnungCore
{
    using System;

    /// <summary>
    /// Entität Rechnungssteller
    /// </summary>
    public class XRechnungSellerInfo
    {
        /// <summary>
        /// Seller (Supplier) / Rechnungssteller / Name 
        /// </summary>
        public string CompanyName { get; set; }

        /// <summary>
        /// Seller (Supplier) Address / Rechnungsausstellende Stelle / Anschrift / Adresszeile 1
        /// </summary>
        public string AdressLine1 { get; set; }

        /// <summary>
        /// Seller (Supplier) Address / Rechnungsausstellende Stelle / Anschrift / Adresszeile 2
        /// </summary>
        public string AdressLine2 { get; set; }

        /// <summary>
        /// Seller (Supplier) Address / Rechnungsausstellende Stelle / Anschrift / Adresszeile 3
        /// </summary>
        public string AdressLine3 { get; set; }

        /// <summary>
        /// Seller (Supplier) Address / Rechnungsausstellende Stelle / Anschrift / PLZ
        /// </summary>
        public string PostCode { get; set; }

        /// <summary>
        /// Seller (Supplier) Address / Rechnungsausstellende Stelle / Anschrift / Ort
        /// </summary>
        public string Place { get; set; }

        /// <summary>
        /// Seller (Supplier) Address / Rechnungsausstellende Stelle / Anschrift / Länderkürzel
        /// </summary>
        public string CountryCode { get; set; }

        /// <summary>
        /// Kennung des Zahlungsempfängers
        /// </summary>
        public string Identifier { get; set; }

        /// <summary>
        /// Contact (Seller) Rechnungsausstellende Stelle / Ansprechpartner /Name
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Rechnungsausstellende Stelle / Ansprechpartner / Telefonnummer
        /// </summary>
        public string PhoneNumber { get; set; }

        /// <summary>
        /// Rechnungsausstellende Stelle / Ansprechpartner / Email
        /// </summary>
        public string Email { get; set; }
        
        /// <summary>
        /// Seller (Supplier) / Umsatzsteuer Identifier
        /// </summary>
        public string TaxID { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="XRechnungSellerInfo"/> class.
        /// </summary>
        /// <param name="companyName">Name of the company.</param>
        /// <param name="adressLine1">The adress line1.</param>
        /// <param name="adressLine2">The adress line2.</param>
        /// <param name="adressLine3">The adress line3.</param>
        /// <param name="postCode">The post code.</param>
        /// <param name="place">The place.</param>
        /// <param name="countryCode">The country code.</param>
        /// <param name="identifier">The identifier.</param>
        /// <param name="name">The name.</param>
        /// <param name="phoneNumber">The phone number.</param>
        /// <param name="email">The email.</param>
        /// <param name="taxID">The tax identifier.</param>
        public XRechnungSellerInfo(string companyName, string adressLine1, string adressLine2, string adressLine3, string postCode, string place, string countryCode, string identifier, string name, string phoneNumber, string email, string taxID)
        {
            // The values are stored unchanged with no null checks. ToString still works on null
            // values because they concatenate as empty.
            CompanyName = companyName;
            AdressLine1 = adressLine1;
            AdressLine2 = adressLine2;
            AdressLine3 = adressLine3;
            PostCode = postCode;
            Place = place;
            CountryCode = countryCode;
            Identifier = identifier;
            Name = name;
            PhoneNumber = phoneNumber;
            Email = email;
            TaxID = taxID;
        }

        /// <summary>
        /// Returns a <see cref="System.String" /> that represents this instance.
        /// </summary>
        /// <returns>
        /// A <see cref="System.String" /> that represents this instance.
        /// </returns>
        public override string ToString()
        {
            // The line order here is what HeaderDataSellerInfo returns. The contact name comes
            // after the identifier, so it is not confused with CompanyName, which is labelled
            // "Firmenname".
            string info = string.Empty;

            info += "Firmenname: " + this.CompanyName + Environment.NewLine;
            info += "Adresszeile1: " + this.AdressLine1 + Environment.NewLine;
            info += "Adresszeile2: " + this.AdressLine2 + Environment.NewLine;
            info += "Adresszeile3: " + this.AdressLine3 + Environment.NewLine;
            info += "Postleitzahl: " + this.PostCode + Environment.NewLine;
            info += "Ort: " + this.Place + Environment.NewLine;
            info += "Länderkürzel: " + this.CountryCode + Environment.NewLine;
            info += "Kennung: " + this.Identifier + Environment.NewLine;
            info += "Name: " + this.Name + Environment.NewLine;
            info += "Telefonnummer: " + this.PhoneNumber + Environment.NewLine;
            info += "Email: " + this.Email + Environment.NewLine;
            // The last line also ends with a line break.
            info += "UmsatzsteuerID: " + this.TaxID + Environment.NewLine;

            return info;
        }
    }
}
