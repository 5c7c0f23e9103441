using UnityEngine;
using TMPro;
using ElneRex.RemoteData;

// The FF_MESSAGE_SCREEN page: shows the studio message's title and text (FF_MESSAGE_OK opens its URL).
public class cFFMessageScreen : MonoBehaviour
{
    public TextMeshProUGUI m_Title;
    public TextMeshProUGUI m_Description;

    void OnEnable()
    {
        string szMessageTitle, szMessageDesc, szMessageURL;
        cRemoteDataManager.GetInstance().GetFFMessageContents(out szMessageTitle, out szMessageDesc, out szMessageURL);
        m_Title.text = szMessageTitle;
        m_Description.text = szMessageDesc;
    }
}
