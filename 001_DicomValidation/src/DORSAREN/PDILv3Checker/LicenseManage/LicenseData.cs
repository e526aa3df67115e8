/*
 * Holds license details and saves or loads them as XML through XmlSerializer, closing the file
 * stream in a finally block whichever way the call ends.
 */
using System.Xml.Serialization;
using System.Security.Cryptography;
using System.IO;

namespace DORSAREN.PDILv3Checker.LicenseManage
{
    public sealed class LicenseData
    {
        string _serialNo = string.Empty;
        /// <summary>
        /// Excluded from serialization, so Save never writes it and an object returned by Load
        /// keeps the empty string from the field initializer.
        /// </summary>
        [XmlIgnore]
        public string SerialNo
        {
            get { return this._serialNo; }
            set { this._serialNo = value; }
        }

        string _productKey = string.Empty;

        public string ProductKey
        {
            get { return this._productKey; }
            set { this._productKey = value; }
        }

        string _user = string.Empty;

        public string User
        {
            get { return this._user; }
            set { this._user = value; }
        }
        string _vendor = string.Empty;

        public string Vendor
        {
            get { return this._vendor; }
            set { this._vendor = value; }
        }

        public void Save(string filePath)
        {
            XmlSerializerNamespaces namespaces = new XmlSerializerNamespaces();
            // Mapping the empty prefix to the empty namespace keeps the serializer from adding the
            // default xsi and xsd namespace declarations to the root element.
            namespaces.Add(string.Empty, string.Empty);

            XmlSerializer serializer = null;
            FileStream file = null;
            try
            {
                serializer = new XmlSerializer(typeof(LicenseData));
                // FileMode.Create overwrites any existing file at filePath.
                file = new FileStream(filePath, FileMode.Create);
                serializer.Serialize(file, this, namespaces);
            }
            finally
            {
                if (file != null)
                {
                    file.Close();
                }
            }
        }

        public static LicenseData Load(string filePath)
        {
            XmlSerializer serializer = null;
            FileStream file = null;
            try
            {
                serializer = new XmlSerializer(typeof(LicenseData));
                // Read-only open; a missing file throws before deserialization, and malformed XML
                // makes Deserialize throw InvalidOperationException.
                file = new FileStream(filePath, FileMode.Open, FileAccess.Read);
                return serializer.Deserialize(file) as LicenseData;
            }
            finally
            {
                if (file != null)
                {
                    file.Close();
                }
            }
        }


    }
}
