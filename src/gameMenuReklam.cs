/*
 * Loads an interstitial ad at Start and shows it only when reklamiAc is called. AdClosed is wired
 * to YeniReklamAl, so each closed ad triggers loading of the next.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using GoogleMobileAds;
using GoogleMobileAds.Api;
public class gameMenuReklam : MonoBehaviour {
    InterstitialAd reklamObjesi;
    void Start () {
        reklamObjesi = new InterstitialAd("ca-app-pub-0000000000000000/0000000000");
        reklamObjesi.AdClosed += YeniReklamAl;
        YeniReklamAl(null, null);
    }

    void OnDestroy()
    {
        reklamObjesi.AdClosed -= YeniReklamAl;
        reklamObjesi.Destroy();
    }
	
    public void reklamiAc()
    {
        StartCoroutine(ReklamiGoster());
    }
	IEnumerator ReklamiGoster()
    {
        // Polls once per frame. If loading never succeeds, the coroutine keeps waiting until this
        // object is destroyed.
        while (!reklamObjesi.IsLoaded())
        {
            yield return null;
        }
        reklamObjesi.Show();
    }

    public void YeniReklamAl(object sender, System.EventArgs args)
    {
        AdRequest request = new AdRequest.Builder().Build();
        reklamObjesi.LoadAd(request);
    }
}
