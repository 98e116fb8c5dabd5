/*
 * Shows one award slot. Assigning award starts the image download and redraws the slot. When Award
 * reports that an image has finished, the handler applies it only if that award is still the one
 * shown. Before the image exists, the slot shows the award name over the template texture.
 */
using UnityEngine;

public class UIAwardWidget : MonoBehaviour 
{
    public UITexture imgAward;
    public UILabel LabelCoin;
    public UILabel LabelName;
    public Material mat;

    private GameAwards m_award;
    private bool IsInit = false;

    public GameAwards award
    {
        get { return m_award; }
        set 
        {
            // Reassigning the same non-null award is ignored, while null always hides the slot.
            if (m_award!=value || value==null)
            {
                m_award = value;
				if(m_award!=null)
				{
                Award.DownLoadAwardImg(m_award);
				}
                    SetAwardVisible();
            }
        }
    }

    private void Init()
    {
        if (!IsInit)
        {
            Award.eventLoadImgFinish += Award_eventLoadImgFinish;
            // Each widget gets its own copy of the material, so setting its texture does not
            // change the other slots or the template.
            imgAward.material = new Material(mat);
            IsInit = true;
        }
    }

    void OnDestroy()
    {
        Award.eventLoadImgFinish -= Award_eventLoadImgFinish;
    }

    void Award_eventLoadImgFinish(GameAwards award)
    {
        if (m_award == award)
        {
				LabelName.text = string.Empty;
				imgAward.material.mainTexture = m_award.image;
        }
    }

    public void SetAwardVisible()
    {
        Init();
        if (m_award == null)
        {
            gameObject.SetActive(false);
        }
        else
        {
            LabelCoin.text = m_award.strCoin;
            if (m_award.image != null)
            {
                LabelName.text = string.Empty;
                imgAward.material.mainTexture = m_award.image;
            }
            else
            {
                LabelName.text = m_award.strName;
                // Falls back to the template material's texture, with the name shown as text.
                imgAward.material.mainTexture = mat.mainTexture;
            }
            imgAward.MarkAsChanged();
            gameObject.SetActive(true);
        }
    }

	void Goto_Award()
	{
		if(award!=null)
		{
			// Type 4 awards open the coin award panel, and all other types open the general detail
			// panel.
			if(award.awardType!=4)
			{
				UIFrmAwardMore.ShowAward(award);
				return;
			}

			UIFrmCoinAward.ShowAward(award);
		}
	}
}
