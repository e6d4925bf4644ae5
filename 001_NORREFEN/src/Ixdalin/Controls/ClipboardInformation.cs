/*
 * Carries a pair of texts, a raw value and a formatted display form, through the Windows
 * clipboard. StoreDataInClipboard wraps both in one instance and puts it on the clipboard twice:
 * under a custom format named after this class's full type name, and under the plain string
 * format. ExtractClipboardObjectData reads only the custom format back and returns the raw text.
 * Binary serialization goes through the ISerializable constructor and GetObjectData, which must
 * use the same two keys. DetectIncaFormatType is independent of the rest and classifies pasted
 * text by a lowercase word prefix.
 */
using System;
using System.Runtime.Serialization;
using System.Text;
using System.Windows.Forms;
using System.Diagnostics.CodeAnalysis;
using System.Text.RegularExpressions;

#nullable enable

namespace NORREFEN.Ixdalin.Controls
{
    [Serializable()]
    public class ClipboardInformation : ISerializable
    {
        /// <summary>
        /// Key names shared by the serialization constructor and GetObjectData; renaming one side
        /// leaves stored instances unreadable by the other.
        /// </summary>
        static string mTextDataIdentifier = "textData";
        static string mTextDataFormattedIdentifier = "textDataFormatted";

        readonly string mTextDataFormatted;
        readonly string mTextData;

        public string TextData { get { return mTextData; } }

        public ClipboardInformation(string textData, string textDataFormatted)
        {
            mTextData = textData;
            mTextDataFormatted = textDataFormatted;
        }

        protected ClipboardInformation(SerializationInfo info, StreamingContext context)
        {
            mTextData = info.GetString(mTextDataIdentifier);
            mTextDataFormatted = info.GetString(mTextDataFormattedIdentifier);
        }

        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue(mTextDataIdentifier, mTextData, typeof(string));
            info.AddValue(mTextDataFormattedIdentifier, mTextDataFormatted, typeof(string));
        }

        public override string ToString()
        {
            // Anything that renders the object as text sees the formatted form, while TextData
            // exposes the raw form.
            return mTextDataFormatted;
        }

        public static void StoreDataInClipboard(string data, string dataFormatted)
        {
            // Daten im Format "ClipboardInformation" ablegen
            DataFormats.Format format = DataFormats.GetFormat(typeof(ClipboardInformation).FullName);
            DataObject dataObject = new DataObject();
            ClipboardInformation importInformation = new Controls.ClipboardInformation(data, dataFormatted);
            dataObject.SetData(format.Name, importInformation);

            // Auch im Format "String" ablegen (Für andere Anwendungen vorbereiten)
            dataObject.SetData(DataFormats.StringFormat, importInformation);
            Clipboard.SetDataObject(dataObject);
        }

        public static bool ExtractClipboardObjectData(out string cbObjectData)
        {
            // Set first so the out value is empty on every false return, including when an
            // exception is caught.
            cbObjectData = String.Empty;

            try
            {
                // Format: ClipboardInformation
                string clipboardFormatName = typeof(ClipboardInformation).FullName;
                IDataObject? data = Clipboard.GetDataObject();
                // An empty clipboard, or an object under this name that is not a
                // ClipboardInformation, yields null and so false.
                ClipboardInformation? cbi = data?.GetData(clipboardFormatName) as ClipboardInformation;

                if (cbi is not null)
                {
                    cbObjectData = cbi.TextData;
                    return true;
                }
                else
                    return false;
            }
            catch
            {
                // Any failure while reading the clipboard is reported as no data instead of being
                // thrown.
                return false;
            }
        }

        /// <summary>
        /// Recognizes a leading lowercase word followed by one whitespace character. For example,
        /// "hex 1A 2B" gives Hex and "1A2B", because the prefix is cut off and all spaces are
        /// removed. An unknown word, no match at all, or a non-space separator such as a tab (every
        /// case includes a trailing space) returns false with the text unchanged and Physical as
        /// the format.
        /// </summary>
        public static bool DetectIncaFormatType(string text, out string textWithoutPrefix, out ValueObjectTypes sourceFormat)
        {
            textWithoutPrefix = text;
            sourceFormat = ValueObjectTypes.Physical;

            // "binnibbles" "dec" "float" "hex"
            Regex regex = new Regex(@"^([a-z]+)\s");
            Match match = regex.Match(text);
            if (match.Success)
            {
                switch (match.Value)
                {
                    case "binnibbles ":
                        sourceFormat = ValueObjectTypes.Binary;
                        break;
                    case "dec ":
                        sourceFormat = ValueObjectTypes.Decimal;
                        break;
                    case "hex ":
                        sourceFormat = ValueObjectTypes.Hex;
                        break;
                    case "float ":
                        // The float prefix maps to the same Physical type that serves as the
                        // default.
                        sourceFormat = ValueObjectTypes.Physical;
                        break;
                    default:
                        return false;
                }

                textWithoutPrefix = text.Substring(match.Length);

                // Leerzeichen entfernen
                textWithoutPrefix = textWithoutPrefix.Replace(" ", "");

                return true;
            }

            return false;
        }
    }
}
