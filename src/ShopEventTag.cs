/*
 * Sets the shop's event tag from the player's cash-buy step. Steps 0 and 1 show fixed texts; step
 * 2 shows how much more must be spent for the next reward; any other step, or a missing next
 * reward, hides the tag. ShopDialog calls CheckShopEventTag every half second while the cash list
 * is open.
 */
using UnityEngine;

public class ShopEventTag : MonoBehaviour
{

    public UILabel m_label;
    public UISprite m_icon;

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void CheckShopEventTag()
    {
        bool enable = false;
        int step = 0;

        step = (int)ApplicationManager.Instance.m_gameNetClient.m_userBuy.CashBuyStep;

        switch (step)
        {
            case 0:
                m_label.text = LocalizationManager.Instance.GetText("[ff0000]4 元[-] 이상 구매 시\n[ff0000]A급 펫[-]을 증정합니다");
                m_icon.spriteName = "shop_event_pet";
                enable = true;
                break;

            case 1:
                m_label.text = LocalizationManager.Instance.GetText("오늘 구매 시\n[ff0000]보너스 코인[-] 증정");
                m_icon.spriteName = "shop_event_coin";
                enable = true;
                break;

            case 2:

                Server.UserBuy.UserBuyReward nextReward = ApplicationManager.Instance.m_gameNetClient.m_userBuy.GetNextReward();
                if (nextReward == null)
                {
                    // enable stays false here, so the final SetActive(enable) hides it again.
                    gameObject.SetActive(false);

                }
                else
                {
                    // Amount still needed is the reward threshold minus the total spent; for
                    // example, 30 - 12 shows 18.
                    float needPrice = nextReward.m_cashBuyPrice - ApplicationManager.Instance.m_gameNetClient.m_userBuy.CashBuyPrice;
                    m_label.text = string.Format(LocalizationManager.Instance.GetText("다음 보상까지\n[ff0000]{0} 元[-] 남았습니다."), needPrice);
                    m_icon.spriteName = "shop_event_coin";
                    enable = true;
                }
                break;
            default:
                break;
        }

        gameObject.SetActive(enable);

        if (enable)
        {
            // Resizes the icon to the pixel size of the sprite just assigned.
            m_icon.MakePixelPerfect();
        }
    }
}
