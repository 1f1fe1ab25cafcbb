/*
 * Shows five randomly chosen promotion icons out of ten, picking a new set of distinct ids every
 * five seconds, and opens the store page of an icon's game when it is clicked. Children 1 to 5
 * hold the icon Images, and child 0 is left untouched.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class IconPromotion : MonoBehaviour
{
    private int[] iconIds = new int[5];
    private string iconPath = "GFX/GamesPromotion/Icons/Ad";

    private void OnEnable()
    {
        StartCoroutine(LoadIcons());

        for (int i = 1; i <= iconIds.Length; i++)
        {
            iTween.PunchScale(transform.GetChild(i).gameObject, iTween.Hash("x", 0.1f, "y", 0.1f, "time", 1.5f, "loopType", iTween.LoopType.loop));
        }
    }
    private IEnumerator LoadIcons()
    {
        // Yielding first defers the first icon load past OnEnable; each pass then starts a fresh
        // copy of this coroutine after five seconds instead of looping.
        yield return new WaitForSeconds(0f);
        SetIconIds();
        for (int i = 1; i <= iconIds.Length; i++)
        {
            transform.GetChild(i).GetComponent<Image>().sprite = Resources.Load<Sprite>(iconPath + iconIds[i - 1]);
        }
        yield return new WaitForSeconds(5f);
        StartCoroutine(LoadIcons());
    }


    private void SetIconIds()
    {
        for (int i = 0; i < iconIds.Length; i++)
        {
            // Random.Range with int arguments excludes the upper bound, so ids run from 1 to 10.
            // All five are distinct with probability 10·9·8·7·6/100000, about 0.30, so on average
            // about three draws are needed before the recursion stops.
            iconIds[i] = Random.Range(1, 11);
        }
        if (IsDuplicateEntryFound())
        {
            SetIconIds();
        }
    }

    private bool IsDuplicateEntryFound()
    {
        for (int i = 0; i < iconIds.Length; i++)
        {
            // Starting j at i and comparing against j + 1 checks each pair i < k exactly once.
            for (int j = i; j < iconIds.Length - 1; j++)
            {
                if (iconIds[i] == iconIds[j + 1])
                {
                    return true;
                }
            }
        }
        return false;
    }

    public void OnButtonClick(Button _button)
    {
        // The clicked Image's sprite name, Ad1 to Ad10, picks the store id; these names map to
        // different ids than the banner's, and an unmatched name gives an empty id.
        string adLink = "https://play.google.com/store/apps/details?id=" + GetIconBundleId(_button.GetComponent<Image>().sprite);
        Application.OpenURL(adLink);
    }

    private string GetIconBundleId(Sprite _sprite)
    {
        switch (_sprite.name)
        {
            case "Ad1":
                return "com.example.promo.game06";
            case "Ad2":
                return "com.example.promo.game03";
            case "Ad3":
                return "com.example.promo.game07";
            case "Ad4":
                return "com.example.promo.game04";
            case "Ad5":
                return "com.example.promo.game08";
            case "Ad6":
                return "com.example.promo.game09";
            case "Ad7":
                return "com.example.promo.game10";
            case "Ad8":
                return "com.example.promo.game02";
            case "Ad9":
                return "com.example.promo.game11";
            case "Ad10":
                return "com.example.promo.game01";
            default:
                return string.Empty;
        }
    }
}
