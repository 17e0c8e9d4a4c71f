/*
 * Holds one invoice attachment as read from the XML: a display name, a file name derived from it,
 * a MIME format string and the still-encoded Base64 content. The constructor fills all four, and
 * the public setters leave them changeable.
 */
namespace XRechnungCore
{
    public class XRechnungAttachment
    {
        public string AttachmentName { get; set; }
        public string AttachmentFileName { get; set; }
        public string AttachmentFormat { get; set; }
        public string Base64Content { get; set; }

        public XRechnungAttachment(string attachmentName, string attachmentFileName, string attachmentFormat, string base64Content)
        {
            this.AttachmentName = attachmentName;
            AttachmentFileName = attachmentFileName;
            AttachmentFormat = attachmentFormat;
            Base64Content = base64Content;
        }
    }

}
