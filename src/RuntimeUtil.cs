/*
 * Shared static state and helpers for startup. The language choice is kept in PlayerPrefs, and one
 * download object is created on the first StartDownload call and kept across scene loads; each
 * later call swaps its Receiver component. Resolution is adapted by aspect ratio, and a coroutine
 * loads a file from StreamingAssets into a StreamingAssetsData.
 */
using UnityEngine;
using System.Collections;
using System;

public static class RuntimeUtil
{
	private const string	LANGUAGE_KEY			= "____Language";
	private const string	LOGO_PREFAB				= "Launch/Logo";
	private const string	DOWNLOAD_PREFAB			= "Launch/Download";

	public static bool			EnableConfig		{ get; set; }
	public static string		PackageName			{ get; set; }
	public static string		VersionName			{ get; set; }
	public static string		IP					{ get; set; }
	public static string		UID					{ get; set; }
	public static int			PlatformType		{ get; set; }
	public static string		Language			{ get; private set; }
	public static GameObject	DownloadObject = null;

	public static void InitializeLanguage()
	{
		// A stored value that is not in Runtimes.Languages still falls back to the default inside
		// SetLanguage.
		SetLanguage(PlayerPrefs.HasKey(LANGUAGE_KEY) ? PlayerPrefs.GetString(LANGUAGE_KEY) : Runtimes.DefaultLanguage);
	}

	public static void SetLanguage(string language)
	{
		if (!Runtimes.Languages.Contains(language)) language = Runtimes.DefaultLanguage;
		Language = language;
		PlayerPrefs.SetString(LANGUAGE_KEY, language);
	}

	/// <summary>
	/// Existing Receiver components are destroyed immediately before T is added, so the object
	/// carries only the new receiver. It is handed eventReceiver and functionName through SetEvent.
	/// </summary>
	public static T StartDownload<T>(GameObject eventReceiver, string functionName) where T : Receiver
	{
		T obj = null;

		if (DownloadObject == null)
		{
			DownloadObject = UnityEngine.Object.Instantiate(Resources.Load(DOWNLOAD_PREFAB)) as GameObject;
			AddResolutionHandle(DownloadObject);
			UnityEngine.Object.DontDestroyOnLoad(DownloadObject);
			obj = DownloadObject.AddComponent<T>();
		}
		else
		{
			var receivers = DownloadObject.GetComponents<Receiver>();
			for (int i = 0; i < receivers.Length; i++) UnityEngine.Object.DestroyImmediate(receivers[i]);
			obj = DownloadObject.AddComponent<T>();
		}

		obj.SetEvent(eventReceiver, functionName);
		return obj;
	}

	public static void LogError(string format, params object[] args)
	{
		Debug.LogError(string.Format(format, args));
	}

	public static void TriggerEvent(GameObject eventReceiver, string functionName)
	{
		if (eventReceiver != null && !string.IsNullOrEmpty(functionName))
		{
			eventReceiver.SendMessage(functionName, SendMessageOptions.DontRequireReceiver);
		}
	}

	public static UIFixedRoot AddResolutionHandle(GameObject obj)
	{
		if (obj == null) return null;

		// 适配分辨率
		if (((float)Screen.height / Screen.width) < (2f / 3))
		{
			UIFixedHeightRoot root = obj.GetComponent<UIFixedHeightRoot>();

			if (root == null)
			{
				root = obj.AddComponent<UIFixedHeightRoot>();
			}

			root.automatic = false;
			root.fixedValue = 640;

			return root;
		}
		else
		{
			UIFixedWidthRoot root = obj.GetComponent<UIFixedWidthRoot>();
			
			if (root == null)
			{
				root = obj.AddComponent<UIFixedWidthRoot>();
			}
			
			root.automatic = false;
			root.fixedValue = 960;
			
			return root;
		}
	}

    public static IEnumerator GetStreamingAssets(string fileName, StreamingAssetsData data)
    {
        data.error = null;
        data.bytes = null;

        string configFile = Application.streamingAssetsPath + "/" + fileName;

        if (Application.platform != RuntimePlatform.Android ||
            Application.isEditor)
        {
            configFile = "file://" + configFile;
        }

        var www = new WWW(configFile);
        yield return www;

        // On error, bytes stays null and www keeps whatever it held before, so callers should
        // check error once the coroutine ends.
        if (!string.IsNullOrEmpty(www.error))
        {
            data.error = www.error;
            Debug.LogError(string.Format("GetStreamingAssets is error  file:{0} error:{1}", fileName, www.error));
            yield break;
        }

        data.www = www;
        data.bytes = www.bytes;

        yield break;
    }

	public static int GetPlatform()
	{
		return (int)Application.platform;
	}
}
