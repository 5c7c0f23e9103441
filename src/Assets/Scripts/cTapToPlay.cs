/*
 * Starts a game from the title menu when the player presses the screen anywhere except a listed
 * button or the top and bottom sixteenths. Taps are ignored while certain overlay pages are open
 * or a UI transition is running. Update polls input only in the TITLE_SCREEN_MENU state, and
 * TappedToPlay does the position test.
 */
using UnityEngine;

public class cTapToPlay : MonoBehaviour
{
    public RectTransform[] m_ButtonRect;

    void Update()
    {
        if (cMasterManager.GetInstance().m_GameManager.m_State != cGameManager.eState.TITLE_SCREEN_MENU)
            return;

        float posX;
        float posY;

        if (cMasterManager.GetInstance().m_InputManager.IsPressed(out posX, out posY))
        {
            Vector2 pos = new Vector2(posX, posY);

            if (TappedToPlay(pos))
            {
                // If any one of these pages is active, or a transition is in progress, the tap is
                // dropped and the game stays on the menu.
                if (cMasterManager.GetInstance().m_UIMAnager.IsPageActive(cPage.ePage.SHARE_CHARACTER_UNLOCK))
                {
                    return;
                }

                if (cMasterManager.GetInstance().m_UIMAnager.IsPageActive(cPage.ePage.CHARACTER_SELECT))
                {
                    return;
                }

                if (cMasterManager.GetInstance().m_UIMAnager.IsPageActive(cPage.ePage.RESULTS_SCREEN_FAILED))
                {
                    return;
                }

                if( cMasterManager.GetInstance().m_UIMAnager.IsPageActive(cPage.ePage.FREE_GIFT_SCREEN))
                {
                    return;
                }

                if (cMasterManager.GetInstance().m_UIMAnager.IsTransitioning())
                {
                    return;
                }
                cMasterManager.GetInstance().m_GameManager.StartState(cGameManager.eState.TITLE_SCREEN_GAME_START);
            }
        }
    }

    public bool TappedToPlay(Vector2 inputPos)
    {
        // Null entries and objects inactive on their own flag are skipped. activeSelf is used, so
        // a button hidden only by its parent still blocks the tap.
        for (int i = 0, l = m_ButtonRect.Length; i < l; i++)
        {
            if (m_ButtonRect[i] == null)
                continue;

            if (m_ButtonRect[i].gameObject.activeSelf == false)
                continue;

            // The hit test uses the UI camera, so screen coordinates are mapped into the canvas
            // correctly.
            if (RectTransformUtility.RectangleContainsScreenPoint(m_ButtonRect[i], inputPos, cMasterManager.GetInstance().m_UIMAnager.m_UICamera))
            {
                return false;
            }
        }

        // Integer division: on a 1920-pixel-tall screen the band is 120 pixels, so taps at y below
        // 120 or at y of 1800 or more are rejected.
        int degreeBox = Screen.height / 16; //Select a size for our own custom box , here I used 16th
        if (inputPos.y < degreeBox || Screen.height - inputPos.y <= degreeBox)
        {
            return false;
        }

        return true;
    }
}
