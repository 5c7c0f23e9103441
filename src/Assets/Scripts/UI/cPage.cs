using UnityEngine;

// A UI page: sits with its Animator on the page root, which stays active.
// The visible part, m_Contents, is on while the page is shown and until its transition out completes.
public class cPage : MonoBehaviour
{
    public enum ePage
    {
        TITLE_SCREEN,
        GAME_TEXT,
        END_RUN_TRANSITION,
        TUTORIAL_MOVE,
        TUTORIAL_SHOOTING_DIRECTION,
        TUTORIAL_SHOOTING_POWER,
        RESULTS_SCREEN_SUCCESS,
        RESULTS_SCREEN_FAILED,
        SHOW_ADS,
        CONTINUE_SHOOTING_WITH_VIDEO,
        CONTINUE_BRAWL_WITH_VIDEO,
        FREE_GIFT_SCREEN,
        CHARACTER_SELECT,
        SHARE_CHARACTER_UNLOCK,
        ALL_CHARACTERS_UNLOCKED,
        PITCH_SELECT,
        LOCKER_SCREEN,
        BLOCKY_BOWL_SCREEN,
        SETTINGS_SCREEN,
        QUALITY_SCREEN,
        CREDITS_SCREEN,
        RATE_ME_SCREEN,
        ALLOW_NOTIFICATIONS_SCREEN,
        FF_MESSAGE_SCREEN
    };

    public ePage m_Page;
    public GameObject m_Contents;

    Animator m_Animator;
    bool m_bShown;
    bool m_bInTransition;
    int m_ShownCount;

    void Awake()
    {
        if (cMasterManager.GetInstance() == null)
        {
            return;
        }

        m_Animator = GetComponent<Animator>();

        // cUIManager.Awake runs first and registers itself; pages register here so they exist before any Start
        cMasterManager.GetInstance().m_UIMAnager.RegisterPage(m_Page, this);
    }

    public void Show()
    {
        m_Contents.SetActive(true);
        m_bShown = true;
        m_bInTransition = true;
        m_ShownCount++;
        m_Animator.SetTrigger("TransitionIn");
    }

    public void Hide()
    {
        if (m_bShown == false)
        {
            return;
        }

        m_bShown = false;
        m_bInTransition = true;
        m_Animator.SetTrigger("TransitionOut");
    }

    public bool IsPageActive()
    {
        return m_bShown;
    }

    public int GetShownCount()
    {
        return m_ShownCount;
    }

    public bool IsInTransition()
    {
        return m_bInTransition;
    }

    public Animator GetAnimator()
    {
        return m_Animator;
    }

    // Called every frame of the "On" state
    public void TransitionInComplete()
    {
        if (m_bShown)
        {
            m_bInTransition = false;
        }
    }

    // Called every frame of the "Off" state
    public void TransitionOutComplete()
    {
        if (m_bShown == false)
        {
            m_bInTransition = false;
            m_Contents.SetActive(false);
        }
    }
}
