using System;

namespace vCloud.Utils
{
    /// <summary>
    /// The QR code id that a deep link (vcloudscheme://…?qrcode=ID) or a scanned code carries, for the web view.
    /// </summary>
    public class QRCodeData
    {
        public static QRCodeData Instance { get; } = new QRCodeData();

        public string Id { get; set; }

        /// <summary>
        /// Takes the value of the qrcode parameter from a query or URL; false when there is none.
        /// </summary>
        public bool Parse(string text)
        {
            foreach (var part in text.Substring(text.IndexOf('?') + 1).Split('&'))
            {
                var pair = part.Split(new[] { '=' }, 2);
                if (pair.Length == 2 && pair[0] == "qrcode" && pair[1].Length > 0)
                {
                    Id = Uri.UnescapeDataString(pair[1]);
                    return true;
                }
            }
            return false;
        }
    }
}
