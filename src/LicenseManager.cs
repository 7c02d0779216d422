/*
 * Keeps a device-bound license in a file beside the executing assembly. The file is fetched over
 * HTTP, checked against an RSA signature, decrypted, and read as ';'-separated text whose first
 * field is an expiry date and whose second is a device id. ValidateLicense drives the flow: it
 * reads the file once and caches its text, downloads a fresh copy when the cached expiry has
 * passed, and then compares the device id with DeviceInfoReader. Every step returns a neutral
 * value on error, so a missing or unreadable file ends as an empty license and a false result.
 */
using System;
using System.Windows.Forms;
using System.IO;
using System.Security.Cryptography;
using System.Xml;
using System.Net;
using System.Text;
using System.Security.Cryptography.X509Certificates;
using System.Reflection;

public sealed class LicenseManager {
    private static LicenseManager instance;

    private String signatureKeyXml = StringTable.nl(-955849076);
    private String decryptionKeyXml = StringTable.nl(-955848826);
    private String licenseUrl = StringTable.nl(-955843816);
    private String licensePath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + StringTable.nl(-955843636);
    private String license;

    private LicenseManager() {
        license = string.Empty;
    }

    static LicenseManager() {
    }

    /// <summary>
    /// Creates the single instance on first call; every later call returns the same object together
    /// with its cached license.
    /// </summary>
    public static LicenseManager GetInstance() {
        if (instance == null) {
            instance = new LicenseManager();
        }
        return instance;
    }

    private void DownloadLicense() {
        // The request address is the license URL, a separator and this device's id.
        DownloadFile(licenseUrl + StringTable.nl(-955843622) + DeviceInfoReader.ReadDeviceId());
    }

    public void SendEvent(String eventName) {
        // Uses the DownloadLicense address with the event name appended, and goes through
        // DownloadFile, so its response is written to the license path as well.
        DownloadFile(licenseUrl + StringTable.nl(-955843622) + DeviceInfoReader.ReadDeviceId() + StringTable.nl(-955843659) + eventName);
    }

    private void DownloadFile(String url) {
        HttpWebRequest request;
        HttpWebResponse response = null;
        try {
            request = (HttpWebRequest)HttpWebRequest.Create(url);
            // Ten seconds, given in milliseconds.
            request.Timeout = 10000;
            request.KeepAlive = false;
            response = (HttpWebResponse)request.GetResponse();
            Stream stream = response.GetResponseStream();
            // FileMode.Create truncates any existing license file before the response body is
            // copied in 2048-byte chunks.
            FileStream file = new FileStream(licensePath, FileMode.Create, FileAccess.Write, FileShare.None);
            int count = 0;
            Byte[] buffer = new Byte[2048];
            while ((count = stream.Read(buffer, 0, buffer.Length)) > 0) {
                file.Write(buffer, 0, count);
            }
            file.Close();
            stream.Close();
            stream = null;
        }
        catch (Exception) {
        }
        finally {
            // The response is closed whether or not copying succeeded, and no error leaves this
            // method.
            if (response != null) {
                response.Close();
            }
            response = null;
            request = null;
        }
    }

    private DateTime ParseExpiry(String text) {
        // MaxValue is returned when the first field is not a valid year-month-day triple, so an
        // unparsable or empty license never counts as expired.
        DateTime expiry = DateTime.MaxValue;
        try {
            String[] fields = text.Split(';');
            String date = fields[0];
            String[] dateParts = date.Split('-');
            // Year, month and day come from the first three '-'-separated parts of the first ';'
            // field; any further parts are ignored.
            expiry = new DateTime(int.Parse(dateParts[0]), int.Parse(dateParts[1]), int.Parse(dateParts[2]));
        }
        catch {
        }
        return expiry;
    }

    private String ParseDeviceId(String text) {
        String deviceId = string.Empty;
        try {
            String[] fields = text.Split(';');
            // The second ';' field; text without a ';' leaves the id empty.
            deviceId = fields[1];
        }
        catch {
        }
        return deviceId;
    }

    /// <summary>
    /// The file holds a 128-byte signature, one block of a 1024-bit RSA key, followed by the
    /// encrypted body; any failure yields an empty string.
    /// </summary>
    private String ReadLicense() {
        String result = string.Empty;
        FileStream file = null;
        try {
            FileInfo info = new FileInfo(licensePath);
            int length = (int)info.Length;
            file = info.OpenRead();
            byte[] signature = new byte[128];
            file.Read(signature, 0, signature.Length);
            byte[] data = new byte[length - signature.Length];
            file.Read(data, 0, data.Length);
            RSACryptoServiceProvider rsa = new RSACryptoServiceProvider();
            SHA1Managed sha = new SHA1Managed();
            // The SHA-1 hash of the body is verified against the signature with the signature key.
            // Only on success is the body decrypted with the second key, using PKCS#1 v1.5
            // padding, and read as ASCII.
            byte[] hash = sha.ComputeHash(data);
            rsa.ImportParameters(ParseRsaParameters(signatureKeyXml));
            bool valid = rsa.VerifyHash(hash, CryptoConfig.MapNameToOID(StringTable.nl(-955843650)), signature);
            if (valid) {
                rsa.ImportParameters(ParseRsaParameters(decryptionKeyXml));
                // Decrypt handles a single block, so the body must be exactly one modulus-length
                // block.
                byte[] plain = rsa.Decrypt(data, false);
                result = Encoding.ASCII.GetString(plain, 0, plain.Length);
            }
        }
        catch (Exception) {
        }
        finally {
            if (file != null) {
                file.Close();
            }
        }
        return result;
    }

    public Boolean ValidateLicense() {
        Boolean result = false;
        try {
            // The file is read only while the cached text is empty, so a failed read is tried
            // again on the next call.
            if (license == string.Empty) {
                license = ReadLicense();
            }
            DateTime expiry = ParseExpiry(license);
            String deviceId = ParseDeviceId(license);
            // On expiry the file is downloaded and read again; after that only the device id is
            // parsed, and the result rests on it alone.
            if (expiry < DateTime.Now.ToUniversalTime()) {
                DownloadLicense();
                license = ReadLicense();
                deviceId = ParseDeviceId(license);
            }
            // Valid means the license's device id equals this device's id; any exception gives
            // false.
            result = (deviceId == DeviceInfoReader.ReadDeviceId());
        }
        catch {
        }
        return result;
    }

    /// <summary>
    /// Builds RSA key parameters from Base64 values in XML. Modulus and exponent must be present or
    /// CryptographicException is thrown. The private parts are copied only when present, so a
    /// public-only key yields parameters usable for verification alone.
    /// </summary>
    private RSAParameters ParseRsaParameters(String xml) {
        RSAParameters parameters;
        parameters = new RSAParameters();

        XmlDocument document = new XmlDocument();
        document.LoadXml(xml);
        XmlNode modulus = document.SelectSingleNode(StringTable.nl(-955843709));
        if (modulus == null)
            throw new CryptographicException();
        parameters.Modulus = Convert.FromBase64String(modulus.InnerText);

        XmlNode exponent = document.SelectSingleNode(StringTable.nl(-955843693));
        if (exponent == null)
            throw new CryptographicException();
        parameters.Exponent = Convert.FromBase64String(exponent.InnerText);

        XmlNode p = document.SelectSingleNode(StringTable.nl(-955844510));
        if (p != null)
            parameters.P = Convert.FromBase64String(p.InnerText);

        XmlNode q = document.SelectSingleNode(StringTable.nl(-955844492));
        if (q != null)
            parameters.Q = Convert.FromBase64String(q.InnerText);

        XmlNode dp = document.SelectSingleNode(StringTable.nl(-955844482));
        if (dp != null)
            parameters.DP = Convert.FromBase64String(dp.InnerText);

        XmlNode dq = document.SelectSingleNode(StringTable.nl(-955844541));
        if (dq != null)
            parameters.DQ = Convert.FromBase64String(dq.InnerText);

        XmlNode inverseQ = document.SelectSingleNode(StringTable.nl(-955844524));
        if (inverseQ != null)
            parameters.InverseQ = Convert.FromBase64String(inverseQ.InnerText);

        XmlNode d = document.SelectSingleNode(StringTable.nl(-955844569));
        if (d != null)
            parameters.D = Convert.FromBase64String(d.InnerText);

        return parameters;

    }

}
