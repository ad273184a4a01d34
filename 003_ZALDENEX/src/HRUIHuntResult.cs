/*
 * Fills the hunt result popup with the number of cards gained per rank and their total. Init must
 * run first: it finds the popup by name and caches one count label and one suffix sprite for each
 * of the five ranks. Both SetGetCardCount overloads write to these by index.
 */
using UnityEngine;

public class HRUIHuntResult : MonoBehaviour
{
    private GameObject  m_HuntResult;

    private UILabel[]   m_UILabel_GetNum;
    private UISprite[]  m_UISprite_Tan;
    private UILabel     m_UILabel_Total;

    public void Init()
    {
        m_HuntResult = GameObject.Find( "Popup_HuntResult" );

        m_UILabel_GetNum = new UILabel[5];
        m_UISprite_Tan   = new UISprite[5];
        m_UILabel_Total  = m_HuntResult.transform.FindChild("Goukei/Label_get").gameObject.GetComponent<UILabel>();
        // Children are named Star1 to Star5, so index 0 holds rank 1.
        for(int ii = 0; ii < 5; ii++)
        {
            string label_name = "Star" + ( ii + 1 ).ToString() + "/Label_get";
            string Tan_name   = "Star" + ( ii + 1 ).ToString() + "/text_tan";
            m_UILabel_GetNum[ii] = m_HuntResult.transform.FindChild(label_name).gameObject.GetComponent<UILabel>();
            m_UISprite_Tan[ii] = m_HuntResult.transform.FindChild(Tan_name).gameObject.GetComponent<UISprite>();
        }
    }

    public void SetGetCardCount( int Star1, int Star2, int Star3, int Star4, int Star5 )
    {
        m_UILabel_GetNum[0].text = Star1.ToString();
        m_UILabel_GetNum[1].text = Star2.ToString();
        m_UILabel_GetNum[2].text = Star3.ToString();
        m_UILabel_GetNum[3].text = Star4.ToString();
        m_UILabel_GetNum[4].text = Star5.ToString();

        int TotalNum = Star1 + Star2 + Star3 + Star4 + Star5;
        m_UILabel_Total.text = TotalNum.ToString();
    }

    /// <summary>
    /// Reads exactly the first five entries, so StarList needs at least five. A rank with a count
    /// of 0 has its label and sprite greyed.
    /// </summary>
    public void SetGetCardCount( int[] StarList )
    {
		int ii = 0;
        int TotalNum = 0;
		do
		{
	        m_UILabel_GetNum[ii].text = StarList[ii].ToString();

	        if( 0 == StarList[ii] )
	        {
	            m_UILabel_GetNum[ii].color = new Color( 0.35f, 0.35f, 0.35f, 1.0f );
	            m_UISprite_Tan[ii].color = new Color( 0.35f, 0.35f, 0.35f, 1.0f );
	        }

	        TotalNum = TotalNum + StarList[ii];
        	ii = ii + 1;
        }while(ii < 5);

        m_UILabel_Total.text = TotalNum.ToString();
    }

    private void Start()
    {
    }

    private void Update()
    {
    }
}
