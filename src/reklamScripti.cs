/*
 * Loads an interstitial ad at Start and immediately starts a coroutine that shows it once it has
 * loaded. Closing that ad makes YeniReklamAl load another, but nothing here shows the later ones.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using GoogleMobileAds;
using GoogleMobileAds.Api;
public class reklamScripti : MonoBehaviour {
    InterstitialAd reklamObjesi;
    void Start () {
        reklamObjesi = new InterstitialAd("ca-app-pub-0000000000000000/0000000000");
        reklamObjesi.AdClosed += YeniReklamAl;
        YeniReklamAl(null, null);
        StartCoroutine(ReklamiGoster());
    }

    void OnDestroy()
    {
        reklamObjesi.AdClosed -= YeniReklamAl;
        reklamObjesi.Destroy();
    }
    IEnumerator ReklamiGoster()
    {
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
