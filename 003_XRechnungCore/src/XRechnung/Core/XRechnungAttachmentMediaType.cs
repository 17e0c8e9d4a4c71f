namespace XRechnung.Core
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    /// <summary>
    /// Technische Angaben zu Anlagen.
    /// https://www.mediaevent.de/xml/mime-types-full.html
    /// </summary>
    public class XRechnungAttachmentMediaType
    {
        /// <summary>
        /// Gets or sets the file extensions.
        /// </summary>
        public List<string> FileExtensions { get; set; }

        /// <summary>
        /// Gets or sets the type of the MIME.
        /// </summary>
        public string MimeType { get; set; }

        /// <summary>
        /// The supported media types
        /// </summary>
        public static IEnumerable<XRechnungAttachmentMediaType> SupportedMediaTypes =
                                                                new List<XRechnungAttachmentMediaType>
                                    {
                                        new XRechnungAttachmentMediaType
                                        {
                                            // These are the only attachment types accepted. An
                                            // extension maps to a type only if it is listed here
                                            // with its leading dot and in lower case.
                                            MimeType = "application/pdf",
                                            FileExtensions = new List<string> { ".pdf" }
                                        },
                                        new XRechnungAttachmentMediaType
                                        {
                                            MimeType = "image/jpeg",
                                            FileExtensions = new List<string> { ".jpg", ".jpeg", ".jpe" }
                                        },
                                        new XRechnungAttachmentMediaType
                                        {
                                            MimeType = "image/png",
                                            FileExtensions = new List<string> { ".png" }
                                        }
                                    };

        /// <summary>
        /// Determines whether the specified file extension is supported.
        /// </summary>
        /// <param name="fileExtension">The file extension.</param>
        /// <returns>
        ///   <see langword="true" /> if the specified file extension is supported; otherwise, <see langword="false" />.
        /// </returns>
        public static bool IsFileExtensionSupported(string fileExtension)
        {
            // The input is lower-cased before the comparison, so ".PDF" matches while "pdf"
            // without a dot does not. A null input throws NullReferenceException.
            return SupportedMediaTypes
                    .Any(o => o.FileExtensions
                    .Any(p=> p == fileExtension.ToLower()));
        }

        /// <summary>
        /// Gets the supported extensions.
        /// </summary>
        /// <returns>A list of all supported file extensions</returns>
        public static IEnumerable<string> GetSupportedExtensions()
        {
            // Returns the extensions flattened across all types, in list order, with the leading
            // dot.
            return SupportedMediaTypes
                    .SelectMany(o => o.FileExtensions);                
        }

        /// <summary>
        /// Gets the MIME type of file extension.
        /// </summary>
        /// <param name="fileExtension">The file extension.</param>
        /// <returns>The appropriate attachment mime type</returns>
        public static string GetMimeTypeOfFileExtension(string fileExtension)
        {
            // First throws InvalidOperationException for an unsupported extension, so call
            // IsFileExtensionSupported before this. A null input throws NullReferenceException.
            return SupportedMediaTypes.First(o => o.FileExtensions.Contains(fileExtension.ToLower())).MimeType;
        }

    }
}
