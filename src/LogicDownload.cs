/*
 * Downloads the game logic assembly when the server reports a newer one. Start sends a begin event
 * and calls Execute. Execute either asks Runtimes.Address for a logic address or skips the server
 * entirely. The address reply leads to a second request to that address, whose JSON reply sets
 * RuntimeConfig. If the MD5 of the local assembly differs from RuntimeConfig.Version, the file is
 * downloaded, and Finished is called when the file is current or the download succeeds.
 */
using System;
using UnityEngine;

using Commons.Util;

public class LogicDownload : Receiver
{
    private readonly static string PERSISTENT_DATA_PATH = Application.persistentDataPath;

    private DownloadFile m_Download;

    private void Start()
    {
        Plugin.CallFunction("OnEvent", "DownloadLogicBegin");
        Execute();
    }

    protected override void OnComplete()
    {
        Plugin.CallFunction("OnEvent", "DownloadLogicEnd");
    }

    protected override void Update_impl()
    {
        // 远程请求和更新程序集过程
        if (m_Download == null || m_Download.FileLength <= 0)
        {
            // While waiting on the requests, the bar creeps up by 0.01 per second, so after 2
            // seconds it has gained 0.02.
            SliderValue += Time.deltaTime * 0.01f;
        }
            // 下载程序集过程
        else
        {
            // During the download, the percent maps onto the upper half of the bar: 0.4 gives 0.7,
            // and any value of 1 or more gives 1.
            SliderValue = 0.5f + (0.5f * (m_Download.Percent < 1 ? m_Download.Percent : 1));
        }
    }

    protected override void Execute()
    {
        ShowNormal();

        SliderValue = 0.0f;

        // Skips the server when config is disabled, on iPhone, or when SkipLogic is set.
        if (RuntimeUtil.EnableConfig && Application.platform != RuntimePlatform.IPhonePlayer && !Runtimes.SkipLogic)
        {
            // 向服务器请求地址
            WWWRuntimeRequest.httpPost(
Runtimes.Address,
                JsonUtil.ObjectToJson(new RequestAddressData()),
                RequestAddressListener);
        }
        else
        {
            TriggerEvent();
        }
    }

    private void RequestAddressListener(string error, byte[] result)
    {
        string httpRet = string.Empty;

        try
        {
            if (!string.IsNullOrEmpty(error))
            {
                // Errors stop the chain here, and Finished is never reached.
                ShowError("RequestAddressListener Result is error : {0}", error);
                return;
            }

            httpRet = WWWRuntimeRequest.toString(result);
            RequestAddressResult ret = JsonUtil.JsonToObject<RequestAddressResult>(HttpUtil.urldecode(httpRet));

            WWWRuntimeRequest.httpPost(
ret.LogicAddress,
                JsonUtil.ObjectToJson(new RequestAddressData()),
                RequestVersionListener);
        }
        catch (Exception e)
        {
            ShowError("RequestAddressListener error httpRet : {0}  error : {1}", httpRet, e.ToString());
        }
    }

    private void RequestVersionListener(string error, byte[] result)
    {
        string httpRet = string.Empty;

        try
        {
            if (!string.IsNullOrEmpty(error))
            {
                ShowError("RequestVersionListener Result is error : {0}", error);
                return;
            }

            httpRet = WWWRuntimeRequest.toString(result);
            // The return value is ignored, and the code below reads RuntimeConfig's static
            // members.
            JsonUtil.JsonToObject<RuntimeConfig>(HttpUtil.urldecode(httpRet));

            // 请求版本
            if (RuntimeConfig.UseDynamicAssembly)
            {
                string assemblyFile = PERSISTENT_DATA_PATH + "/" + RuntimeConfig.FileName;

                // The manager receives the path and name before the version check, so
                // OnDownloadOver can load the file on either branch.
                Singleton<CodeDynamicManager>.GetInstance().AssemblyFile = assemblyFile;
                Singleton<CodeDynamicManager>.GetInstance().AssemblyName = RuntimeConfig.AssemblyName;

                // The server version is an MD5 hash, and any mismatch with the local file starts a
                // fresh download.
                if (RuntimeConfig.Version != FileUtil.GetMD5FromFile(assemblyFile))
                {
                    m_Download = new DownloadFile(RuntimeConfig.ProgramAddress, assemblyFile, OnDownloadListener);
                }
                else
                {
                    Finished();
                }
            }
            else
            {
                Finished();
            }
        }
        catch (Exception e)
        {
            ShowError("RequestVersionListener error httpRet : {0}  error : {1}", httpRet, e.ToString());
        }
    }

    private void OnDownloadListener(bool succeed, string fileName, string error)
    {
        if (!succeed)
        {
            ShowError("OnDownloadListener is error : {0}", error);
            return;
        }

        Finished();
    }
}
