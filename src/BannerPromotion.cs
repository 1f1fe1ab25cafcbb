/*
 * Rotates a promotion banner through five sprites loaded from Resources, advancing every five
 * seconds on a coroutine and on the arrow buttons, and opens the Google Play page of the game
 * shown when TryNow is pressed. adId, from 1 to 5, is the only state: it names the sprite to load
 * and picks which of the first five children shows its highlighted indicator.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class BannerPromotion : MonoBehaviour
{
    private string adPath = "GFX/GamesPromotion/Banners/Ad";
    private int adId;

    private IEnumerator adLoop;

    private void OnEnable()
    {
        // Starts at 1 each time the object is enabled, showing Ad1 and its indicator.
        adId = 1;
        LoadAd();
        adLoop = AdLoop();
        StartCoroutine(adLoop);

        // Child 5, after the five indicator children, gets a looping punch-scale pulse.
        iTween.PunchScale(transform.GetChild(5).gameObject, iTween.Hash("x", 0.1f, "y", 0.1f, "time", 1.5f, "loopType", iTween.LoopType.loop));
    }
    private IEnumerator AdLoop()
    {
        while (true)
        {
            yield return new WaitForSeconds(5f);
            // Wraps from 5 back to 1, so with the five-second wait a full cycle takes 25 seconds.
            if (adId == 5)
            {
                adId = 1;
            }
            else
            {
                adId++;
            }
            LoadAd();
        }
    }

    private void LoadAd()
    {
        this.gameObject.GetComponent<Image>().sprite = Resources.Load<Sprite>(adPath + adId);

        // All five indicators are hidden before the current one is shown, leaving one active;
        // child adId - 1 matches because adId starts at 1.
        for (int i = 0; i < 5; i++)
        {
            transform.GetChild(i).GetChild(0).gameObject.SetActive(false);
        }

        transform.GetChild(adId - 1).GetChild(0).gameObject.SetActive(true);
    }

    public void OnButtonClick(Button _button)
    {
        switch (_button.name)
        {
            case "TryNow":
                // The button's parent is the banner Image, whose sprite name, Ad1 to Ad5, comes
                // from the loaded resource and is mapped to a store id; an unknown name yields an
                // empty id.
                string adLink = "https://play.google.com/store/apps/details?id=" + GetAdBundleId(_button.transform.parent.GetComponent<Image>().sprite);
                Application.OpenURL(adLink);
                break;

            case "RightArrow":
                if (adId == 5)
                {
                    adId = 1;
                }
                else
                {
                    adId++;
                }
                LoadAd();
                break;

            case "LeftArrow":
                if (adId == 1)
                {
                    adId = 5;
                }
                else
                {
                    adId--;
                }
                LoadAd();
                break;

            default:
                break;
        }
    }

    private string GetAdBundleId(Sprite _sprite)
    {
        switch (_sprite.name)
        {
            case "Ad1":
                return "com.example.promo.game01";
            case "Ad2":
                return "com.example.promo.game02";
            case "Ad3":
                return "com.example.promo.game03";
            case "Ad4":
                return "com.example.promo.game04";
            case "Ad5":
                return "com.example.promo.game05";
            default:
                return string.Empty;
        }
    }
}
