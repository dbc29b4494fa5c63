/*
 * Configures and drives the ad service's static AdManager from one scene object. Awake builds the
 * manager from the inspector values: game credentials, proxy, debug keys, verbosity and tweaking
 * options. If the manager reports itself valid, Awake runs its Awake, and Start, Update and OnGUI
 * then forward each Unity callback under the same check. The wrapper properties keep a local copy
 * and push each change straight to AdManager, so runtime changes should go through them rather
 * than through the fields.
 */
using UnityEngine;
using GameAdSDK;

public class AdManagerComponent : MonoBehaviour
{
	/// <summary>
	/// The game id.
	/// </summary>
	public int gameId = -1;

	/// <summary>
	/// The secret key of the current game.
	/// </summary>
	public string gameKey = string.Empty;

    [SerializeField]
    KeyCode debugScrollUp = KeyCode.PageUp;

    [SerializeField]
    KeyCode debugScrollDown = KeyCode.PageDown;

    [SerializeField]
    KeyCode toggleDebugView = KeyCode.KeypadPlus;

    public Vector2 initDebugPosition = new Vector2(10,100);

    [SerializeField]
    private bool enableTweaking = false;

	/// <summary>
	/// The ip of the proxy if there is one.
	/// </summary>
	public string proxyIp = string.Empty;

	/// <summary>
	/// The port of the proxy if there is one.
	/// </summary>
	public int proxyPort = 0;

	public string tweakingSessionName = string.Empty;

	/// <summary>
	/// Like the other wrapper properties below, the setter writes both the backing field and the
	/// matching static AdManager setting, while the getter reads only the local copy.
	/// </summary>
	public bool EnableTweaking
	{ 
		get
		{ 
			return enableTweaking;
		}
		set
		{
			enableTweaking = value;
				AdManager.EnableTweaking = value;
		}
	}

	[SerializeField]
	private KeyCode debugScrollHold1 = KeyCode.None;

	public KeyCode DebugScrollHold1 {
		get
		{
			return debugScrollHold1;
		}
		set
		{
			debugScrollHold1 = value;
			AdManager.DebugScrollHold1 = debugScrollHold1;
		}
	}
	
	[SerializeField]
	private KeyCode debugScrollHold2 = KeyCode.None;
	
	public KeyCode DebugScrollHold2 {
		get
		{
			return debugScrollHold2;
		}
		set
		{
			debugScrollHold2 = value;
			AdManager.DebugScrollHold2 = debugScrollHold2;
		}
	}
	
	public KeyCode DebugScrollUp {
		get
		{
			return debugScrollUp;
		}
		set
		{
			debugScrollUp = value;
			AdManager.DebugScrollUp = debugScrollUp;
		}
	}
	
	public KeyCode DebugScrollDown {
		get
		{
			return debugScrollDown;
		}
		set
		{
			debugScrollDown = value;
			AdManager.DebugScrollDown = debugScrollDown;
		}
	}
	
	public KeyCode ToggleDebugView {
		get
		{
			return toggleDebugView;
		}
		set
		{
			toggleDebugView = value;
			AdManager.ToggleDebugView = toggleDebugView;
		}
	}
	
	[SerializeField]
	private AdManager.VerboseMode verbose = AdManager.VerboseMode.NONE;
	
	public AdManager.VerboseMode Verbose {
		get
		{
			return verbose;
		}
		set
		{
			verbose = value;
			AdManager.Verbose = verbose;
		}
	}
	
	[SerializeField]
	private bool debugging = false;
	
	public bool Debugging {
		get
		{
			return debugging;
		}
		set
		{
			debugging = value;
			AdManager.Debugging = debugging;
		}
	}
	
	/// <summary>
	/// The manager is built here rather than in Start so it exists before any Start runs. Plain
	/// fields such as gameId, gameKey, proxyIp and proxyPort are passed only at this point.
	/// </summary>
	private void Awake()
	{
		AdManager.CreateInstance( debugScrollHold1, debugScrollHold2, debugScrollUp, debugScrollDown, toggleDebugView, verbose, 
		                          gameId, gameKey, debugging, enableTweaking, tweakingSessionName, proxyIp, proxyPort, initDebugPosition );
		
		// If creation does not yield a valid manager, none of the forwarded callbacks in this
		// component reach it.
		if( AdManager.IsValid() )
		{
			AdManager.Awake();
		}
	}
	
	private void Start()
	{
		if( AdManager.IsValid() )
		{
			AdManager.Start();
		}
	}
	
	private void Update()
	{
		if( AdManager.IsValid() )
		{
			AdManager.Update();
		}
	}
	
	private void OnGUI()
	{
		if( AdManager.IsValid() )
		{
			AdManager.OnGUI();
		}
	}
}
