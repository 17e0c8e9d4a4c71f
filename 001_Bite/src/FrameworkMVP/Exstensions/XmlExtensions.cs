using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml;
using System.Xml.Serialization;

namespace Bite.FrameworkMVP.Exstensions
{
    /// <summary>
    /// Helpers that read and write objects as XML through XmlSerializer.
    /// </summary>
    public static class XmlExtensions
    {
        /// <summary>
        /// Serializers built with extra types, by type and extra types: the framework caches only
        /// those built from the type alone, and each new one builds an assembly of its own.
        /// </summary>
        private static readonly System.Collections.Generic.Dictionary<string, XmlSerializer> _serializers = new System.Collections.Generic.Dictionary<string, XmlSerializer>();

        /// <summary>
        /// Deserialize a XML from file to an Object 
        /// </summary>
        /// <typeparam name="T">Object Type</typeparam>
        /// <param name="XmlFilename">string serialized object</param>
        /// <returns>Instance of type </returns>
        public static T DeserializeXMLFileToObject<T>( string XmlFilename ) {
            // A null or empty file name yields default(T) instead of an exception.
            T returnObject = default(T);
            if( string.IsNullOrEmpty( XmlFilename ) )
                return default(T);

            // The file is always read as Windows-1250, whatever the XML declaration says, so files
            // must be written in that code page.
            using( StreamReader s = new StreamReader( XmlFilename, Encoding.GetEncoding( "WINDOWS-1250" ) ) ) {
                XmlSerializer xmlSerializer = new XmlSerializer( typeof( T ) );
                returnObject = (T) xmlSerializer.Deserialize( s );
            }
            return returnObject;
        }

        /// <summary>
        /// Serializes an object to a xml string.
        /// </summary>
        /// <typeparam name="T">The type of the object.</typeparam>
        /// <param name="value">The serialized object.</param>
        /// <param name="types">Additional types known to the serializer.</param>
        /// <param name="namespacesDic">Namespace prefixes and their namespaces.</param>
        /// <returns></returns>
        public static string Serialize<T>( this T value, Type[] types = null, System.Collections.Generic.Dictionary<string, string> namespacesDic = null ) {
            // A null value gives an empty string, not an XML document.
            if( value == null )
                return string.Empty;


            // Extra types let the serializer handle derived types that are only known at run time.
            System.Xml.Serialization.XmlSerializer lxmlSerializer = types == null ? new System.Xml.Serialization.XmlSerializer(typeof(T)) : null;
            if( lxmlSerializer == null ) {
                string key = string.Join( "|", new[] { typeof(T) }.Concat( types ).Select( t => t.AssemblyQualifiedName ) );
                lock( _serializers ) {
                    if( !_serializers.TryGetValue( key, out lxmlSerializer ) )
                        _serializers.Add( key, lxmlSerializer = new System.Xml.Serialization.XmlSerializer(typeof(T), types) );
                }
            }

            // Only the prefixes in namespacesDic are written; with no dictionary the serializer
            // adds its default prefixes.
            XmlSerializerNamespaces ns = new XmlSerializerNamespaces();
            
            if( namespacesDic != null ) {
                foreach( System.Collections.Generic.KeyValuePair<string, string> kvp in namespacesDic ) {
                    ns.Add( kvp.Key, kvp.Value );
                }
            }
            
            using( StringWriter swriter = new StringWriter() ) {
                using( XmlWriter writer = XmlWriter.Create( swriter ) ) {
                    lxmlSerializer.Serialize( writer, value, ns );

                    // StringWriter is UTF-16, so the XML declaration written into it names utf-16
                    // although the text is handed on as UTF-8.
                    var utf16 = swriter.ToString();

                    //workaround for fidutil.exe
                    //replace utf-16 encoding with utf-8 as it is sometimes asking to add encoding 
                    //and adding encoding afterwards isn't working when encoding is already there
                    //only the declaration is changed, not the values behind it
                    var declarationEnd = utf16.IndexOf("?>") + 1;
                    var encoded = utf16.Substring(0, declarationEnd).Replace("utf-16", "UTF-8") + utf16.Substring(declarationEnd);

                    return encoded;
                }
            }
        }
    }
}
