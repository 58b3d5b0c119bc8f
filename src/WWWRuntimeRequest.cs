/*
 * Sends GET or POST requests and calls back with (error, bytes) once each finishes, waiting in a
 * coroutine on a single runner object that is created on first use and kept across scene loads.
 * The returned WWW lets callers poll progress in the meantime.
 */
using System;
using System.Collections;
using System.Text;
using UnityEngine;

namespace Commons.Util;

public static class WWWRuntimeRequest
{
    private static Runner m_Runner;

    public static WWW httpPost(string url, string data, Action<string, byte[]> listener)
    {
        // A body turns the request into a POST carrying the UTF-8 bytes of data.
        return Request(new WWW(url, Encoding.UTF8.GetBytes(data)), listener);
    }

    public static WWW httpGet(string url, Action<string, byte[]> listener)
    {
        return Request(new WWW(url), listener);
    }

    public static string toString(byte[] buffer)
    {
        return Encoding.UTF8.GetString(buffer);
    }

    private static WWW Request(WWW www, Action<string, byte[]> listener)
    {
        if (m_Runner == null)
        {
            GameObject obj = new GameObject("WWWRuntimeRequest");
            UnityEngine.Object.DontDestroyOnLoad(obj);
            m_Runner = obj.AddComponent<Runner>();
        }

        m_Runner.StartCoroutine(Wait(www, listener));
        return www;
    }

    private static IEnumerator Wait(WWW www, Action<string, byte[]> listener)
    {
        yield return www;
        listener(www.error, www.bytes);
    }

    private class Runner : MonoBehaviour
    {
    }
}
