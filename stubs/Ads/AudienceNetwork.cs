// Stand-in for the Audience Network native-ad SDK (AudienceNetwork.NativeAd, AdChoices): there is
// no ad network. LoadAd loads a blank ad on the next frame (NativeAdDidLoad, one line printed) with
// placeholder texts, unless the ad was disposed first.
using System;
using UnityEngine;

namespace AudienceNetwork
{
    public class NativeAd
    {
        private readonly string placementId;
        private bool disposed;

        public Action NativeAdDidLoad { get; set; }
        public Action NativeAdDidDownloadMedia { get; set; }
        public Action<string> NativeAdDidFailWithError { get; set; }
        public Action NativeAdWillLogImpression { get; set; }
        public Action NativeAdDidClick { get; set; }

        public string AdvertiserName { get { return "Advertiser"; } }
        public string SocialContext { get { return ""; } }
        public string Body { get { return "Ad"; } }
        public string SponsoredTranslation { get { return "Sponsored"; } }
        public string CallToAction { get { return "Open"; } }

        public NativeAd(string placementId)
        {
            this.placementId = placementId;
        }

        public void RegisterGameObject(GameObject gameObject)
        {
        }

        /// <summary>
        /// Does nothing in this stub, and nothing here ever raises NativeAdDidClick,
        /// NativeAdWillLogImpression or NativeAdDidDownloadMedia; the real SDK tracks clicks and
        /// impressions on the registered views.
        /// </summary>
        public void RegisterGameObjectsForInteraction(RectTransform mediaView, RectTransform callToAction, RectTransform adIcon, Camera camera)
        {
        }

        public void LoadAd()
        {
            Engine.FrameTick += Loaded;
        }

        private void Loaded()
        {
            Engine.FrameTick -= Loaded;
            if (disposed)
            {
                return;
            }
            Debug.Log("[ads stand-in] native ad shown: " + placementId);
            NativeAdDidLoad?.Invoke();
        }

        public void Dispose()
        {
            disposed = true;
            Engine.FrameTick -= Loaded;
        }
    }

    public class AdChoices : MonoBehaviour
    {
        public void SetAd(NativeAd nativeAd)
        {
        }
    }
}
