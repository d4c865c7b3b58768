// Stand-in for the mobile ad SDK (GoogleMobileAds.Api): no network; a load fills at once, and showing
// prints that the interstitial was shown.
using System;

namespace GoogleMobileAds.Api
{
    public class AdRequest
    {
        public class Builder
        {
            public AdRequest Build() => new AdRequest();
        }
    }

    /// <summary>A banner's size, named by the banner client interface.</summary>
    public class AdSize
    {
    }

    public class InterstitialAd
    {
        bool loaded;

        public InterstitialAd(string adUnitId)
        {
        }

        public event EventHandler<EventArgs> AdClosed;

        public void LoadAd(AdRequest request)
        {
            loaded = true;
        }

        public bool IsLoaded() => loaded;

        /// <summary>Shows a loaded ad, which the player then closes.</summary>
        public void Show()
        {
            if (loaded)
            {
                loaded = false;
                Console.WriteLine("interstitial shown");
                AdClosed?.Invoke(this, EventArgs.Empty);
            }
        }

        /// <summary>Releases the ad: it no longer shows.</summary>
        public void Destroy()
        {
            loaded = false;
        }
    }
}
