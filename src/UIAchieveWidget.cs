/*
 * Fills one achievement row from an achieve record, using the type that AchieveConfig returns for
 * it; an unknown type leaves the row unchanged. The "*" in the type's description is replaced by
 * the achieved value. An index of 0 greys the whole text and shows the back frame, while other
 * indexes highlight just the value in yellow. The prize label stays empty when the prize is zero.
 */
using UnityEngine;

public class UIAchieveWidget : MonoBehaviour
{
    public UILabel LabelName;
    public UILabel LabelDesc;
    public UILabel LabelPrize;
    public UISprite ico;
    public UISprite coin;
    public UISprite uiFrmBack;

    public achieve ach;
	
	public void SetAchieve(achieve ach)
	{
        AchieveType type = AchieveConfig.GetAchieveType(ach);
        if (type != null)
        {
            ico.spriteName = "ico_" + ach.id;
            coin.spriteName = "coin_" + type.PrizeType;

            LabelName.text = type.strName;
            //如果是没有领取奖励
            if (type.index == 0)
            {
                LabelDesc.text = "[808080]" + type.strDesc.Replace("*", ach.val.ToString()) + "[-]";
            }
            else
            {
                LabelDesc.text = type.strDesc.Replace("*", "[fff000]" + ach.val.ToString() + "[-]");
            }
            if (type.index == 0)
            {
                uiFrmBack.enabled = true;
            }
            else
            {
                uiFrmBack.enabled = false;
            }

            if (type.PrizeVal > 0)
            {
                LabelPrize.text = type.PrizeVal.ToString() + ConstString.CoinName[type.PrizeType];
            }
            else
            {
                LabelPrize.text = string.Empty;
            }
        }
	}
}
