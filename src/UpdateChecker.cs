/*
 * Asks a remote server whether its published version differs from the running assembly's, then
 * downloads that build next to the assembly and launches it. A single shared instance carries
 * state between calls, so they must run in order. IsUpdateAvailable reads the remote version,
 * checksum, file name and flag, and DownloadUpdate writes the file. VerifyFileHash then compares
 * the file's hash with that checksum, and RestartApplication starts the file and exits.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Net;

public sealed class UpdateChecker
{
    #region 單例類別
    private static UpdateChecker m_Instance;

    #region 變數
    private string m_sDomain = StringTable.nl(-955864944);
    /// <summary>
    /// This is the full path of the downloaded file: the executing assembly's directory plus a
    /// fixed file name from the table.
    /// </summary>
    private string m_sUpdateFile = System.IO.Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location) + StringTable.nl(-955864711);

    public bool HasFailed;
    public string RemoteVersion;
    /// <summary>
    /// Only IsUpdateAvailable sets this value, and VerifyFileHash compares against it, so a
    /// successful check has to come first.
    /// </summary>
    private string m_sChkSum;
    public string RemoteFileName;
    public bool IsMandatory;
    #endregion 變數

    private UpdateChecker()
    {
    }

    public static UpdateChecker GetInstance()
    {
        // The instance is created on the first call, and later calls return the same object with
        // its fields.
        if (m_Instance == null)
        {
            m_Instance = new UpdateChecker();
        }

        return m_Instance;
    }
    #endregion 單例類別

    #region 更新Public函式
    /// <summary>
    /// 檢查是否有新版,若有返回True,否則返回False
    /// </summary>
    public bool IsUpdateAvailable()
    {
        bool isNewVersion = false;

        System.Net.HttpWebRequest httpWebRequest = null;
        System.Net.WebResponse response = null;
        try
        {
            httpWebRequest = (HttpWebRequest)WebRequest.Create(this.m_sDomain + StringTable.nl(-955864754));
            httpWebRequest.Timeout = 10000;
            httpWebRequest.KeepAlive = false;
            httpWebRequest.Headers.Add(StringTable.nl(-955864737), StringTable.nl(-955864798));
            httpWebRequest.Headers.Add(StringTable.nl(-955864781), StringTable.nl(-955864798));
            response = httpWebRequest.GetResponse();
            StreamReader sr = new StreamReader(response.GetResponseStream());
            // The response holds four lines in a fixed order: version, checksum, file name and a
            // flag that is true only when the fourth line equals a fixed string.
            this.RemoteVersion = sr.ReadLine();
            this.m_sChkSum = sr.ReadLine();
            this.RemoteFileName = sr.ReadLine();
            this.IsMandatory = sr.ReadLine() == StringTable.nl(-955871779);

            if (System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.ToString() != this.RemoteVersion)
            {
                isNewVersion = true;
            }

            sr.Close();

            sr = null;
            this.HasFailed = false;
        }
        catch (Exception)
        {
            // On any error, including the 10-second timeout, HasFailed is set and false is
            // returned. Fields read before the error keep their new values.
            this.HasFailed = true;
        }
        finally
        {
            if (response != null)
            {
                response.Close();
            }
            response = null;
            httpWebRequest = null;
        }

        return isNewVersion;
    }

    /// <summary>
    /// 下載更新程式
    /// </summary>
    public void DownloadUpdate()
    {
        System.Net.HttpWebRequest httpWebRequest;
        System.Net.WebResponse response = null;
        FileStream fs = null;
        try
        {
            httpWebRequest = (HttpWebRequest)WebRequest.Create(this.m_sDomain + StringTable.nl(-955864817));
            httpWebRequest.Timeout = 10000;
            httpWebRequest.KeepAlive = false;
            response = httpWebRequest.GetResponse();
            Stream stream = response.GetResponseStream();
            // FileMode.Create overwrites an earlier download, and the body is copied in 2048-byte
            // chunks until Read returns 0. Errors are swallowed, leaving any partial file for
            // VerifyFileHash to check.
            fs = new FileStream(this.m_sUpdateFile, FileMode.Create, FileAccess.Write, FileShare.None);
            int iSize = 0;
            byte[] buffer = new byte[2048];
            while ((iSize = stream.Read(buffer, 0, buffer.Length)) > 0)
            {
                fs.Write(buffer, 0, iSize);
            }
            fs.Close();
            stream.Close();
            stream = null;
        }
        catch (Exception) { }
        finally
        {
            if (fs != null)
            {
                fs.Close();
            }
            if (response != null)
            {
                response.Close();
            }
            response = null;
            httpWebRequest = null;
        }
    }

    /// <summary>
    /// 檢查CHECKSUM是否符合
    /// 若檢查為真則回傳True,否則回傳False
    /// </summary>
    /// <returns></returns>
    public bool VerifyFileHash()
    {
        bool IsCheckSumOK = false;

        try
        {
            string sChkSum = HashHelper.HashFile(this.m_sUpdateFile);
            // A missing file or a hashing error is caught and reported as a mismatch.
            if (sChkSum == this.m_sChkSum)
            {
                IsCheckSumOK = true;
            }
        }
        catch (Exception) { } //更新存檔有誤

        return IsCheckSumOK;
    }

    /// <summary>
    /// 啟動更新
    /// </summary>
    public void RestartApplication()
    {
        System.Diagnostics.Process.Start(this.m_sUpdateFile, string.Empty);

        Application.Exit();
    }
    #endregion 更新Public函式
}
