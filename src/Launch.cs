/*
 * Runs the launcher as a chain of steps linked by SendMessage callbacks on this persistent object.
 * Start sets runtime flags, loads the runtime config and then the language config, starts the
 * analytics plugins, reads version and package names, and sends OnStartLogo. OnStartLogo either
 * plays the logo or skips straight to OnLogoOver. OnLogoOver starts the logic download.
 * OnDownloadOver loads the game assembly and calls its StartGame entry point. A failed config load
 * ends Start early, so no later step runs.
 */
using System.Collections;
using Commons.Util;
using UnityEngine;

public class Launch : MonoBehaviour
{
    /// <summary>
    /// Used only in the editor; builds always enable config.
    /// </summary>
    public bool EnableConfig;
    public PLATFORM_TYPE PlatformType = PLATFORM_TYPE.NONE;
    public string IP = string.Empty;
    public string UID = string.Empty;

    public enum PLATFORM_TYPE
    {
        NONE = 0,
        WINDOWS = 1,
        LINUX = 2,
        MAC = 3,
        WEB_PLAYER = 4,
        IOS = 5,
        ANDROID = 6,
        WINDOWS_PHONE = 7,
        BLACK_BERRY = 8,
        OTHER = 9,
    }

    IEnumerator Start()
    {
        // Keeps this object alive across scene changes so the later callbacks still reach it.
        DontDestroyOnLoad(gameObject);
        Application.targetFrameRate = 30;

        RuntimeUtil.EnableConfig = Application.isEditor ? EnableConfig : true;
        RuntimeUtil.IP = IP;
        RuntimeUtil.UID = UID;
        RuntimeUtil.PlatformType = (int)PlatformType;

        // A GameReplaceConfig.ini file in persistent data takes precedence over the bundled
        // runtime.config.
        if (System.IO.File.Exists(Application.persistentDataPath + "/GameReplaceConfig.ini"))
        {
            Runtimes.Initialize(FileUtil.GetFileBuffer(Application.persistentDataPath + "/GameReplaceConfig.ini"));
        }
        else
        {
            StreamingAssetsData runtimeConfig = new StreamingAssetsData();
            yield return StartCoroutine(RuntimeUtil.GetStreamingAssets("runtime.config", runtimeConfig));
            if (!string.IsNullOrEmpty(runtimeConfig.error))
            {
                Debug.LogError("load runtime.config is error : " + runtimeConfig.error);
                // Stopping here means OnStartLogo is never sent, so the launch halts.
                yield break;
            }
            Runtimes.Initialize(runtimeConfig.bytes);
        }

        // 加载语言配置
        {
            StreamingAssetsData languageConfig = new StreamingAssetsData();
            yield return StartCoroutine(RuntimeUtil.GetStreamingAssets("language.config", languageConfig));
            if (!string.IsNullOrEmpty(languageConfig.error))
            {
                Debug.LogError("load language.config is error : " + languageConfig.error);
                yield break;
            }
            Languages.Initialize(languageConfig.bytes);
        }
        // Runs only after both configs have loaded.
        RuntimeUtil.InitializeLanguage();

        // 调用平台方法

        try
        {
            // Each plugin call sits in its own try block, so a plugin failure is logged and the
            // launch continues to the logo.
            if (Runtimes.Channel == (int)Channel.def_renrilio_q360)
            {
                Plugin.CallFunction("InitUMAnalytics", "YOUR_UMENG_APPKEY_Q360", 1, "Q360", false, true);
            }
            else if (Runtimes.Channel == (int)Channel.def_appstore)
            {
                Plugin.CallFunction("InitUMAnalytics", "YOUR_UMENG_APPKEY_APPSTORE", 1, "AppStore", false, true);
            }
            else
            {
                // Every channel other than the two above uses this path, with a label chosen by
                // whether it is def_google.
                string UMChannel = string.Empty;
                if (Runtimes.Channel == (int)Channel.def_google)
                {
                    UMChannel = "GooglePlay";
                }
                else
                {
                    UMChannel = "Bedroom";
                }
                Plugin.CallFunction("InitUMAnalytics", "YOUR_UMENG_APPKEY_DEFAULT", 1, UMChannel, false, true);
            }
        }
        catch (System.Exception e)
        {
            Debug.LogError("InitUMAnalytics is error : " + e.ToString());
        }


        try
        {
            // A channel that matches none of the branches below leaves the key empty, and the init
            // call still runs with it.
            string appKey = string.Empty;
            if (Runtimes.Channel == (int)Channel.def_google)
            {
                appKey = "YOUR_FLURRY_APIKEY_CHANNEL_1";
            }
            else if (Runtimes.Channel == (int)Channel.def_renrilio)
            {
                appKey = "YOUR_FLURRY_APIKEY_CHANNEL_2";
            }
            else if (Runtimes.Channel == (int)Channel.def_renrilio_q360)
            {
                appKey = "YOUR_FLURRY_APIKEY_CHANNEL_3";
            }
            else if (Runtimes.Channel == (int)Channel.def_appstore)
            {
                appKey = "YOUR_FLURRY_APIKEY_CHANNEL_4";
            }

            Plugin.CallFunction("InitFlurryAnalytics", appKey, true);
        }
        catch (System.Exception e)
        {
            Debug.LogError("InitFlurryAnalytics is error : " + e.ToString());
        }


        try
        {
            RuntimeUtil.VersionName = Plugin.CallFunction<string>("GetVersionName");
            RuntimeUtil.PackageName = Plugin.CallFunction<string>("GetPackageName");
        }
        catch (System.Exception e)
        {
            Debug.LogError("GetInfo is error : " + e.ToString());
        }

        // DontRequireReceiver lets this go through silently if no component on the object handles
        // OnStartLogo.
        SendMessage("OnStartLogo", SendMessageOptions.DontRequireReceiver);
    }

    void OnStartLogo()
    {
        {
            if (RuntimeUtil.EnableConfig)
            {
                // With config enabled, the logo is shown and sends OnLogoOver back to this object
                // when it finishes.
                GameObject logo = (GameObject)Instantiate(Resources.Load("Launch/Logo"));
                Logo logoScript = logo.AddComponent<Logo>();

                RuntimeUtil.AddResolutionHandle(logo);
                logoScript.Initialize(gameObject, "OnLogoOver");
            }
            else
            {
                SendMessage("OnLogoOver", SendMessageOptions.DontRequireReceiver);
            }
        }
    }

    void OnLogoOver()
    {
        // The download component calls OnDownloadOver on this object when it finishes.
        RuntimeUtil.StartDownload<LogicDownload>(gameObject, "OnDownloadOver");
    }

    void OnDownloadOver()
    {
        // The launcher object persists across scenes, so its listener is switched off before the
        // game starts.
        AudioListener audioListener = GetComponent<AudioListener>();
        if (audioListener != null)
        {
            audioListener.enabled = false;
        }

        // 加载程序集
        Singleton<CodeDynamicManager>.GetInstance().LoadGameAssembly();

        // 开始
        Singleton<CodeDynamicManager>.GetInstance().CallMethodStatic("CodeDynamicCommon", "StartGame");
    }
}
