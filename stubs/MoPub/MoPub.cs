/*
 * Stand-in for the MoPub Android banner plugin: a banner request is recorded as a host event
 * ("banner AD_UNIT_ID PLACEMENT") instead of showing a network ad.
 */
using UnityEngine;

/// <summary>
/// Where the banner sits; the scripts use both spellings of the bottom placement.
/// </summary>
public enum MoPubAdPlacement
{
	BOTTOM,
	MOPUB_AD_PLACEMENT_BOTTOM
}

public static class MoPubAndroid
{
	public static void createBanner( string adUnitId, MoPubAdPlacement placement )
	{
		Host.AddEvent( "banner " + adUnitId + " " + placement );
	}
}
