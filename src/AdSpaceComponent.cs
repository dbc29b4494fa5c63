/*
 * Base for components that own one AdSpace and feed it inspector settings. A subclass creates
 * adSpace in its Awake from the serialized fields. After that, each property setter updates both
 * the field and the live ad space; before that, it only stores the value for construction. Unity's
 * render, visibility, enable and destroy messages are forwarded to the ad space once it exists and
 * ignored while it is null.
 */
using UnityEngine;
using GameAdSDK;

/// <summary>
/// A component wrapper around an AdSpace class.
/// </summary>
public abstract class AdSpaceComponent : MonoBehaviour
{
	[SerializeField]
	protected int groupId = 0;
	
	[SerializeField]
	protected AdSpace.AdSpaceCategory adSpaceCategory = AdSpace.AdSpaceCategory.GENERAL;
	
	[SerializeField]
	protected bool debugging = true;

	[SerializeField]
	protected bool initialize = true;

	[SerializeField]
	protected AdSpace.AdSpaceFormat adSpaceFormat;
	
	[SerializeField]
	protected bool allowAlphaTexture;
	
	[SerializeField]
	protected bool removeAdContentOnDestroy = true;
	
	[SerializeField]
	protected bool restartOnCampaignLimitsReached = false;

	/// <summary>
	/// Null until a subclass assigns it, so every setter and forwarded message checks it first.
	/// </summary>
	protected AdSpace adSpace;

	public AdSpace.AdSpaceCategory AdSpaceCategory 
	{ 
		get
		{ 
			return adSpaceCategory; 
		}
		set
		{
			adSpaceCategory = value;
			if( adSpace != null )
			{
				adSpace.Category = adSpaceCategory;
			}
		}
	}
	
	public bool Debugging
	{
		get
		{ 
			return debugging; 
		}
		set
		{
			debugging = value;
			if( adSpace != null )
			{
				adSpace.Debugging = debugging;
			}
		}
	}

	public int GroupId
	{
		get
		{ 
			return groupId; 
		}
		set
		{
			// The value is cast to ushort before storing, so it wraps into 0 to 65535. For
			// example, 70000 becomes 4464 and -1 becomes 65535, and the ad space receives that
			// wrapped value.
			groupId = (ushort)value;
			if( adSpace != null )
			{
				adSpace.GroupId = (uint)groupId;
			}
		}
	}
	
	public bool Initialize
	{
		get
		{ 
			return initialize; 
		}
		set
		{
			initialize = value;
			if( adSpace != null )
			{
				adSpace.AutoInit = initialize;
			}
		}
	}

	public AdSpace.AdSpaceFormat AdSpaceFormat
	{
		get
		{ 
			return adSpaceFormat; 
		}
		set
		{
			adSpaceFormat = value;
			if( adSpace != null )
			{
				adSpace.Format = adSpaceFormat;
			}
		}
	}
	
	public bool AllowAlphaTexture
	{
		get
		{ 
			return allowAlphaTexture; 
		}
		set
		{
			allowAlphaTexture = value;
			if( adSpace != null )
			{
				adSpace.AllowAlphaTexture = allowAlphaTexture;
			}
		}
	}

	public bool RemoveAdContentOnDestroy
	{
		get
		{ 
			return removeAdContentOnDestroy; 
		}
		set
		{
			removeAdContentOnDestroy = value;
			if( adSpace != null )
			{
				adSpace.RemoveAdContentOnDestroy = removeAdContentOnDestroy;
			}
		}
	}

	public bool RestartOnCampaignLimitsReached
	{
		get
		{ 
			return restartOnCampaignLimitsReached; 
		}
		set
		{
			restartOnCampaignLimitsReached = value;
			if( adSpace != null )
			{
				adSpace.RestartOnCampaignLimitsReached = restartOnCampaignLimitsReached;
			}
		}
	}
	
	/// <summary>
	/// Returns null if read before the subclass has created the ad space; the example scripts read
	/// it in Start, after all Awake calls.
	/// </summary>
	public AdSpace GetAdSpace
	{
		get
		{ 
			return adSpace; 
		}
	}

	public virtual void OnRenderObject()
	{
		if( adSpace != null )
		{
			adSpace.OnRenderObject();
		}
	}
	
	public virtual void OnDestroy()
	{
		if( adSpace != null )
		{
			adSpace.OnDestroy();
		}
	}
	
	public virtual void OnBecameVisible()
	{
		if( adSpace != null )
		{
			adSpace.OnBecameVisible();
		}
	}
	
	public virtual void OnBecameInvisible()
	{
		if( adSpace != null )
		{
			adSpace.OnBecameInvisible();
		}
	}
	
	public virtual void OnEnable()
	{
		if( adSpace != null )
		{
			adSpace.OnEnable();
		}
	}
	
	public virtual void OnDisable()
	{
		if( adSpace != null )
		{
			adSpace.OnDisable();
		}
	}
}
