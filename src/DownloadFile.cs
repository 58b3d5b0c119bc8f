/*
 * Starts a GET on construction; on completion it writes the body to fileName only when no error
 * came, then calls the listener with success, fileName and error. FileLength and Percent read the
 * request's progress.
 */
using System;
using System.IO;
using UnityEngine;

namespace Commons.Util;

public class DownloadFile
{
    private WWW m_WWW;

    public DownloadFile(string url, string fileName, Action<bool, string, string> listener)
    {
        m_WWW = WWWRuntimeRequest.httpGet(url, (error, bytes) =>
        {
            if (string.IsNullOrEmpty(error))
            {
                File.WriteAllBytes(fileName, bytes);
            }

            listener(string.IsNullOrEmpty(error), fileName, error);
        });
    }

    public int FileLength
    {
        get { return m_WWW.bytesDownloaded; }
    }

    public float Percent
    {
        get { return m_WWW.progress; }
    }
}
