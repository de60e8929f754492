/*
 * Swaps two UI images between delivered GreedyGame textures and built-in fallback sprites. Start
 * builds three fallback sprites from the assigned textures, then registers this object for two ad
 * units with callbacks that set the clickable and non-clickable images. OnDestroy unregisters the
 * object, and the public methods open the engagement window or start a refresh.
 */
using UnityEngine;
using UnityEngine.UI;
using GreedyGame.Runtime;
public class FenvitixGreedyWrapper : MonoBehaviour
{
    public Image NonClickAbleAds;
    public Texture2D txCA;
    public Texture2D txNCA;
    public Texture2D txNCAb;


    private Sprite mySpriteCA=null;
    private Sprite mySpriteNCA=null;
    private Sprite mySpriteNCAb=null;
    public Image ClickAbleAds;

    void Start()
    {
        // Each sprite covers the whole texture, is pivoted at its centre and uses 100 pixels per
        // world unit.
        mySpriteCA = Sprite.Create(txCA, new Rect(0, 0, txCA.width, txCA.height), new Vector2(0.5f, 0.5f), 100.0f);
        mySpriteNCA = Sprite.Create(txNCA, new Rect(0, 0, txNCA.width, txNCA.height), new Vector2(0.5f, 0.5f), 100.0f);
        mySpriteNCAb = Sprite.Create(txNCAb, new Rect(0, 0, txNCAb.width, txNCAb.height), new Vector2(0.5f, 0.5f), 100.0f);


        // The clickable image shows the delivered texture, or its default sprite when none arrives.
        GreedyGameAgent.Instance.registerGameObject(gameObject, txCA, "float-3509", delegate (string unitId, Texture2D texture, bool isBrandedTexture)
        {
            if (texture)
            {
                ClickAbleAds.sprite = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0.5f, 0.5f), 100.0f);

            }
            else
            {
                ClickAbleAds.sprite = mySpriteCA;
            }
        });

        // For this unit the delivered texture is never displayed: a texture selects the
        // mySpriteNCAb fallback, and an unbranded result then overrides it with mySpriteNCA, so
        // mySpriteNCAb stays only when a texture arrives and isBranded is true.
        GreedyGameAgent.Instance.registerGameObject(gameObject, txNCA, "unit-4053", delegate (string unitID, Texture2D assignedTexture, bool isBranded)
        {
            if (assignedTexture)
            {
                NonClickAbleAds.sprite = mySpriteNCAb;
            }

            if (!isBranded)
            {
                NonClickAbleAds.sprite = mySpriteNCA;
            }
        });
    }
    void OnDestroy()
    {
        // Unregisters the object registered twice in Start.
        GreedyGameAgent.Instance.unregisterGameObject(gameObject);
    }

    public void AdsClick()
    {
        GreedyGameAgent.Instance.showEngagementWindow("float-3509");
    }

    public void RefreshGreedyAds()
    {
        GreedyGameAgent.Instance.startEventRefresh();
    }
}
