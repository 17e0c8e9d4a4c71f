/*
 * Holds the name and postal address of the recipient of the goods or services for an invoice. It
 * renders them as a German text block, with a heading line followed by one labelled field per
 * line.
 */
namespace XRechnung.Core.Models
{
    using System;

    public class XRechnungShippingInfo
    {
        /// <summary>
        /// Ship-To(Recipient) / Leistungsempfänger/Name
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Ship-To(Recipient) / Leistungsempfänger / Anschrift / PLZ
        /// </summary>
        public string PostcodeCode { get; set; }

        /// <summary>
        /// Ship-To(Recipient) / Leistungsempfänger / Anschrift / Adresszeile1
        /// </summary>
        public string LineOne { get; set; }

        /// <summary>
        /// Ship-To(Recipient) / Leistungsempfänger / Anschrift / Adresszeile2
        /// </summary>
        public string LineTwo { get; set; }

        /// <summary>
        /// Ship-To(Recipient) / Leistungsempfänger / Anschrift / Ort
        /// </summary>
        public string CityName { get; set; }

        /// <summary>
        /// Ship-To(Recipient) / Leistungsempfänger / Anschrift / Ländercode
        /// </summary>
        public string CountryID { get; set; }

        /// <summary>
        /// Stores each argument exactly as given, with no checks. Null or empty values are kept and
        /// only show up later as blank values in the text output.
        /// </summary>
        public XRechnungShippingInfo(string name, string postcodeCode, string lineOne, string lineTwo, string cityName, string countryID)
        {
            Name = name;
            PostcodeCode = postcodeCode;
            LineOne = lineOne;
            LineTwo = lineTwo;
            CityName = cityName;
            CountryID = countryID;
        }

        /// <summary>
        /// The output covers five of the six fields. CountryID is stored but never printed, so a
        /// change to it leaves this text unchanged.
        /// </summary>
        public override string ToString()
        {
            // Each line ends with a newline, so the block can be appended to other text, such as
            // the buyer block.
            string info = "Leistungsempfänger" + Environment.NewLine;
            info += "Name: " + this.Name + Environment.NewLine;
            info += "Postleitzahl: " + this.PostcodeCode + Environment.NewLine;
            info += "Adresszeile1: " + this.LineOne + Environment.NewLine;
            info += "Adresszeile2: " + this.LineTwo + Environment.NewLine;
            info += "Ort: " + this.CityName + Environment.NewLine;
            return info;
        }
    }
}
