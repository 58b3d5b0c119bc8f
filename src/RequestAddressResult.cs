/*
 * Holds two address strings, a logic address and a resource address.
 */
using UnityEngine;

public class RequestAddressResult
{
	public string LogicAddress;
	public string ResourceAddress;
}
