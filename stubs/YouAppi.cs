// Stand-in for the YouAppi SDK: one kind of ad object that loads and shows as StubAd describes and
// tells when a shown ad has been watched to the end. The small surface that YouappiWrapper needs.
using System;

namespace YouAppi
{
    public class YouAppiAd
    {
        readonly StubAd ad;

        public event Action OnLoaded;
        public event Action OnCompleted;

        public YouAppiAd(string kind, string adUnitId)
        {
            ad = new StubAd("YouAppi " + kind, adUnitId);
        }

        public void Load()
        {
            ad.Load(() => OnLoaded?.Invoke(), null);
        }

        public bool IsReady()
        {
            return ad.loaded;
        }

        public void Show()
        {
            if (ad.Show())
            {
                OnCompleted?.Invoke();
            }
        }
    }
}
