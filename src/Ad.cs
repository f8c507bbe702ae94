/*
 * Reads three ids from GameControl.control at Start on Android, subscribes to
 * AppTrackerAndroid.onModuleFailedEvent, starts a session and, if LoadAppFireworks is set, loads
 * the "inapp" module. Update then adds up frame time until waitTime is reached and makes one
 * attempt to load an audio or display ad, chosen by adtype, only when data.hasAds is true.
 */
using UnityEngine;

public class Ad : MonoBehaviour
{
	private bool adShown;
	private string _audioAdUnitId;
	private string _interstitialAdUnitId;
	private string _fireworksapikey;
	private float loadtime=0;
	private float waitTime=30;
	public AdType adtype = AdType.INTERSTITIAL;
	public bool LoadAppFireworks=true;

	public enum AdType
	{
		AUDIO,INTERSTITIAL,NONE
	}

	void Start()
	{
		if (Application.platform == RuntimePlatform.Android) {
			_audioAdUnitId = GameControl.control.LEADBOLTAUDIOID;
			_interstitialAdUnitId = GameControl.control.LEADBOLTINTERSTTIALID;
			_fireworksapikey=GameControl.control.LEADBOLTAPPFIREWORKSKEY;

			try{
				AppTrackerAndroid.onModuleFailedEvent += onModuleFailedEvent;
			AppTrackerAndroid.startSession(_fireworksapikey);
			}
			catch{}

		if (LoadAppFireworks) {
				try{
				AppTrackerAndroid.loadModule("inapp");
				}
				catch{}
			}
						
		}
	}

	void Update(){
		if (!adShown) {
			loadtime+=Time.deltaTime;
			if(loadtime>=waitTime){
				if (GameControl.control.data.hasAds && adtype != AdType.NONE && Application.platform == RuntimePlatform.Android) {
					try{
					switch (adtype) {

					case AdType.AUDIO:
						AdController.initAdWithSectionId (_audioAdUnitId, AdController.TYPE_AUDIO);
						AdController.loadAudioAd ();
						break;
					case AdType.INTERSTITIAL:
						AdController.initAdWithSectionId (_interstitialAdUnitId, AdController.TYPE_DISPLAY);
						AdController.loadAd ();
						break;
					}
					}
					catch{}
				}
				// Set even when no ad was requested (NONE, no ads, not Android), so the wait and
				// check happen only once per object.
				adShown=true;
			}
		}
	}

	void OnDestroy(){
		AppTrackerAndroid.onModuleFailedEvent -= onModuleFailedEvent;
	}

	void onModuleFailedEvent ()
	{
		
	}
}
