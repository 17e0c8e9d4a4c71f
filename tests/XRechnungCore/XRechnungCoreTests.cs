/*
 * Tests that read a sample invoice through XRechnungXmlReader and check the parsed document, write
 * attachments back with XRechnungXmlWriter and read them again, and check the validation config
 * selector and the attachment media type lookups. Every test that touches the sample works on its
 * own temporary copy, so no test changes the file that the others read.
 */
using System;
using System.IO;
using System.Linq;
using XRechnung.Core;
using XRechnungCore;
using Xunit;

namespace Tests.XRechnungCore
{
    public class XRechnungCoreTests
    {
        /// <summary>
        /// Copies Data/invoice.xml into a new GUID-named temp file, replacing every occurrence of
        /// the replace text when one is given, and returns the path. The copies are not deleted
        /// afterwards.
        /// </summary>
        private static string CopyOfInvoice( string replace = null, string by = null )
        {
            var file = Path.Combine( Path.GetTempPath(), Guid.NewGuid() + ".xml" );
            var text = File.ReadAllText( Path.Combine( AppDomain.CurrentDomain.BaseDirectory, "Data", "invoice.xml" ) );
            File.WriteAllText( file, replace == null ? text : text.Replace( replace, by ) );
            return file;
        }

        [Fact]
        public void InvoiceIsReadIntoDocument()
        {
            var doc = new XRechnungXmlReader( CopyOfInvoice() ).ReadXRechnungFromXML();
            Assert.Equal( XRechnungValidationSelector.ValidationConfigVersion.V2_2_0, doc.DocumentValidationVersion() );
            // Assert.Equal on sequences compares element by element, so the positions must also
            // come back in document order.
            Assert.Equal( new[] { "Schrauben M6", "Montage" }, doc.PositionsLst().Select( p => p.Name ) );
            Assert.Equal( 10m, doc.DiscountsLst().Single().ActualAmount );
            Assert.Equal( 36.10m, doc.VATSLst().Single().VatAmount );
            var attachment = doc.AttachmentsLst().Single();
            Assert.Equal( "Lieferschein.pdf", attachment.AttachmentFileName );
            Assert.Equal( "application/pdf", attachment.AttachmentFormat );

            var buyer = doc.HeaderDataBuyerInfo();
            Assert.Contains( "Stadtverwaltung Musterstadt", buyer );
            Assert.Contains( "Bauhof Musterstadt", buyer );
            Assert.Contains( "Metallbau Beispiel GmbH", doc.HeaderDataSellerInfo() );
            // This is only a substring check, so any formatting of the total that contains "226"
            // passes.
            Assert.Contains( "226", doc.HeaderDataTotalAmounts() );
            var additionals = doc.HeaderDataAdditionals();
            foreach( var text in new[] { "Bestellnummer: BEST-2026-17", "Vertragsnummer: VERTRAG-2025-9", "Neubau Bauhof", "RE-2026-0815", "01.12.2026", "Zahlbar innerhalb 30 Tagen netto", "DE02120300000000202051", "Lieferung wie vereinbart" } )
                Assert.Contains( text, additionals );
        }

        [Fact]
        public void VersionWithoutConfigurationIsNamedInError()
        {
            // Changing the version marker in the text gives the reader a version that has no
            // validation config.
            var file = CopyOfInvoice( "xrechnung_2.2", "xrechnung_3.0" );
            // Assert.Throws matches the exact type, so a subclass of Exception would fail this
            // test.
            var error = Assert.Throws<Exception>( () => new XRechnungXmlReader( file ).ReadXRechnungFromXML() );
            Assert.Equal( "Validation Version: 3.0 not found", error.Message );
        }

        [Fact]
        public void AttachmentsAreWrittenBackAndReadAgain()
        {
            var file = CopyOfInvoice();
            var attachments = new XRechnungXmlReader( file ).ReadXRechnungFromXML().AttachmentsLst();
            // The bytes 1, 2, 3 encode to "AQID" in Base64, which is the value asserted below.
            attachments.Add( new XRechnungAttachment( "Foto", "Foto.png", "image/png", Convert.ToBase64String( new byte[] { 1, 2, 3 } ) ) );
            // Writes into the same file that was read, so the next read sees the result of this
            // update.
            XRechnungXmlWriter.UpdateAttachments( file, attachments );

            var doc = new XRechnungXmlReader( file ).ReadXRechnungFromXML();
            Assert.Equal( new[] { "Lieferschein", "Foto" }, doc.AttachmentsLst().Select( a => a.AttachmentName ) );
            Assert.Equal( "AQID", doc.AttachmentsLst()[1].Base64Content );
            // Checks that header data outside the attachments survives the rewrite.
            Assert.Contains( "Neubau Bauhof", doc.HeaderDataAdditionals() );

            // Take(0) gives an empty list, so this write should remove every attachment.
            XRechnungXmlWriter.UpdateAttachments( file, attachments.Take( 0 ).ToList() );
            Assert.Empty( new XRechnungXmlReader( file ).ReadXRechnungFromXML().AttachmentsLst() );
        }

        [Fact]
        public void ValidationConfigPaths()
        {
            var selector = new XRechnungValidationSelector();
            Assert.Equal( 5, selector.GetAvailableValidationVersions().Count );
            Assert.Equal( @"validateXRechnungScript\config_2.1.1\scenarios.xml",
                selector.GetValidationVersionPath( XRechnungValidationSelector.ValidationConfigVersion.V2_1_1 ) );
            // The test expects the path lookup to also set SelectedValidationVersion.
            Assert.Equal( new Version( 2, 1, 1 ), selector.SelectedValidationVersion );
            Assert.Equal( XRechnungValidationSelector.ValidationConfigVersion.V2_0_1, selector.GetEnumBasedOnVersion( new Version( 2, 0, 1 ) ) );
        }

        [Fact]
        public void AttachmentMediaTypes()
        {
            // The lookups are expected to ignore case, so ".PDF" and ".JPE" match.
            Assert.True( XRechnungAttachmentMediaType.IsFileExtensionSupported( ".PDF" ) );
            Assert.False( XRechnungAttachmentMediaType.IsFileExtensionSupported( ".docx" ) );
            Assert.Equal( "image/jpeg", XRechnungAttachmentMediaType.GetMimeTypeOfFileExtension( ".JPE" ) );
            Assert.Contains( ".png", XRechnungAttachmentMediaType.GetSupportedExtensions() );
            // An unsupported extension throws here instead of returning a value.
            Assert.Throws<InvalidOperationException>( () => XRechnungAttachmentMediaType.GetMimeTypeOfFileExtension( ".txt" ) );
        }
    }
}
