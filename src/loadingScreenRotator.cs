using UnityEngine;

public class loadingScreenRotator : MonoBehaviour {
	
	private GameObject gameBall;

	// Use this for initialization
	void Start () {
		gameBall = GameObject.Find("prefBall");
		if (gameControler.freeVersion) {
			MoPubAndroid.createBanner("YOUR_MOPUB_AD_UNIT_ID", MoPubAdPlacement.BOTTOM);
			
		}
	}
	
	// Update is called once per frame
	void Update () {
		if (gameBall != null) {
			gameBall.transform.Rotate(new Vector3(7, 7, 7) * Time.deltaTime * 9.0f, Space.Self);
		}	
	}
}
