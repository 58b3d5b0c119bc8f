/*
 * Reads whole files, and hashes one as lowercase hex MD5.
 */
using System;
using System.IO;
using System.Security.Cryptography;

namespace Commons.Util;

public static class FileUtil
{
    public static byte[] GetFileBuffer(string path)
    {
        return File.ReadAllBytes(path);
    }

    public static string GetMD5FromFile(string path)
    {
        // A missing file yields an empty string, which no 32-digit hex hash equals.
        if (!File.Exists(path))
        {
            return string.Empty;
        }

        return Convert.ToHexStringLower(MD5.HashData(GetFileBuffer(path)));
    }
}
