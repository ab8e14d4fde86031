/*
 * Drives one row of an attribute detail list. Each setter shows or hides one child object and,
 * when shown, writes its NGUI label text or sprite name. Callers pick which parts a row uses by
 * calling the setters with true or false.
 */
using UnityEngine;

public class AttrDetailItem : MonoBehaviour {

    public GameObject m_oTitleBg;
    public GameObject m_oTitleLabel;
    public GameObject m_oImg;
    public GameObject m_oText1Label;
    public GameObject m_oValue1Label;
    public GameObject m_oText2Label;

    void Awake() {

    }
    // Use this for initialization
    void Start()
    {
	
    }
	
    // Update is called once per frame
    void Update()
    {
	
    }

    public void setTitleBg(bool showSign)
    {
        m_oTitleBg.SetActive(showSign);
    }

    public void setTitleLabel(bool showSign,string text)
    {
        m_oTitleLabel.SetActive(showSign);
        if (showSign)
        {
            m_oTitleLabel.GetComponent<UILabel>().text=text;
        }
    }

    public void setImg(bool showSign, string spriteName)
    {
        m_oImg.SetActive(showSign);
        if (showSign)
        {
            m_oImg.GetComponent<UISprite>().spriteName=spriteName;
        }
    }

    public void setText1Label(bool showSign, string text)
    {
        m_oText1Label.SetActive(showSign);
        if (showSign)
        {
            m_oText1Label.GetComponent<UILabel>().text = text;
        }
    }

    /// <summary>
    /// Unlike the other label setters, this writes the text even when the label is being hidden, so
    /// a hidden label keeps the last value passed.
    /// </summary>
    public void setValue1Label(bool showSign, string text)
    {
        m_oValue1Label.SetActive(showSign);
        m_oValue1Label.GetComponent<UILabel>().text = text;
    }

    public void setText2Label(bool showSign, string text)
    {
        m_oText2Label.SetActive(showSign);
        if (showSign)
        {
            m_oText2Label.GetComponent<UILabel>().text = text;
        }
    }
}
