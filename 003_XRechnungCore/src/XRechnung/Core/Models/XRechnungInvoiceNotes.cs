namespace XRechnung.Core.Models
{
    using System;

    /// <summary>
    /// One invoice note with an optional subject code.
    /// </summary>
    public class XRechnungInvoiceNotes
    {
        /// <summary>
        /// BT-22: Bemerkungen zur Rechnung
        /// </summary>
        public string Content { get; set; }

        /// <summary>
        /// BT-21 Besthemen  Code zur Rechnung
        /// </summary>
        public string SubjectCode { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="XRechnungInvoiceNotes"/> class.
        /// </summary>
        /// <param name="content">The content.</param>
        /// <param name="subjectCode">The subject code.</param>
        public XRechnungInvoiceNotes(string content, string subjectCode)
        {
            Content = content;
            SubjectCode = subjectCode;
        }

        public override string ToString()
        {
            string info = string.Empty;
            // SubjectCode and Content must not be null here, because .Length on null throws
            // NullReferenceException. An empty string skips its line.
            if (this.SubjectCode.Length != 0)
            {
                info += "Betreff Code: " + this.SubjectCode + Environment.NewLine;
            }

            if (this.Content.Length != 0)
            {
                info += "Bemerkung: " + this.Content + Environment.NewLine;
            }

            // Returns an empty string when both fields are empty.
            return info;
        }
    }
}
