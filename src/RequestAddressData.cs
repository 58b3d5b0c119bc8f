/*
 * Fills public fields with the running platform, channel, version name and package name when
 * constructed.
 */
using UnityEngine;

public class RequestAddressData
{
	public int platform;
	public int channel;
	public string versionName;
	public string packageName;

	public RequestAddressData()
	{
		this.platform = (int)Application.platform;
		this.channel = Runtimes.Channel;
		this.versionName = RuntimeUtil.VersionName;
		this.packageName = RuntimeUtil.PackageName;
	}
}
