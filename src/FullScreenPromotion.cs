/*
 * Handles the two buttons of a full-screen promotion: DownloadNow opens the promoted game's store
 * page and TryLater only closes it; both hide this object, and other button names do nothing.
 */
using UnityEngine;
using UnityEngine.UI;

public class FullScreenPromotion : MonoBehaviour
{
    public void OnButtonClick(Button _button)
    {
        switch (_button.name)
        {
            case "DownloadNow":
                //Redirect to the promoted game's Google Play Url.
                Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.promo.game01");
                this.gameObject.SetActive(false);
                break;

            case "TryLater":
                this.gameObject.SetActive(false);
                break;
            default:
                break;
        }
    }
}
