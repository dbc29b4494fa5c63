/*
 * On start, passes PrefabName to the shared AssetStorage and keeps its returned string in message;
 * on destroy, asks it to unload all assets.
 */
using UnityEngine;

public class LOADER : MonoBehaviour
{
    public  string    PrefabName;
    public  Camera    errorCam;
    public  string message = "NONE";
	
    private void Start()
    {
        message = AssetStorage.Instance.InstanceAsset(PrefabName);
		Debug.Log("Message");
    }
    private void OnDestroy()
    {
        // Guarded so no call is made when the storage instance no longer exists at teardown.
        if (AssetStorage.Instance!=null)
        {
            AssetStorage.Instance.UnLoadAllAsset();
        }
    }
}
