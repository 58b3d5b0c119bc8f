/*
 * Filled by GetStreamingAssets with either an error text or the loaded bytes and request.
 */
using UnityEngine;

public class StreamingAssetsData
{
    public WWW www;
    public string error;
    public byte[] bytes;
}
