/*
 * Offers an unlock purchase: the buy button logs an analytics event and sends a non-consumable
 * purchase request for product "1", with InAppPurchase as the result handler. Only a successful
 * non-consumable result for product "1" has an effect, setting a PlayerPrefs flag and closing the
 * screen; the close and back buttons close it without buying.
 */
using UnityEngine;
using UnityEngine.UI;

public class SalesPitchUI : BaseGUI
{
    void Start()
    {
        EnableCanvasInput = true;
    }

    public override void ButtonOnClick(GameObject argButton)
    {
        switch (argButton.name)
        {
            case "BuyBtn":

                ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.GoogleAnalyticsEvent, "IAP_EndlessFun_UnlockEndlessfun", null);
                // The result arrives later through InAppPurchase with the request type, the
                // product id and a status string.
                ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.InAppNonConsumable, "1", InAppPurchase);
                break;

            case "CloseBtn":
                UIManager.Instance.CloseSubscreen();
                break;


        }
    }

    void InAppPurchase(eEXTERNAL_REQ_TYPE reqType, string requestedId, string receivedStatus)
    {
        switch (reqType)
        {
            case eEXTERNAL_REQ_TYPE.InAppConsumable:
                // Status is compared as the exact string "true"; any other value, including a
                // different letter case, counts as not purchased.
                if (receivedStatus == "true")
                {
                    switch (requestedId)
                    {
                        case "1":
                            break;
                        case "2":
                            break;
                        case "3":
                            break;
                    }
                }
                else
                {
                }

                break;
            case eEXTERNAL_REQ_TYPE.InAppNonConsumable:
                if (receivedStatus == "true")
                {
                    switch (requestedId)
                    {
                        case "1":
                            // Stores 1 under this key so that the unlock persists across sessions
                            // through PlayerPrefs.
                            PlayerPrefs.SetInt("NonappConsumabletrue", 1);
                            UIManager.Instance.CloseSubscreen();
                            break;
                        case "2":
                            break;
                        case "3":
                            break;
                    }
                }
                else
                {
                }
                break;

        }
    }

    public override void OnBackButton()
    {
        UIManager.Instance.CloseSubscreen();
    }
}
