/*
 * Drives the on-fire tutorial overlay. On Awake the controller registers itself with the master
 * manager. UpdateScreen reads the current tutorial state from the tutorial manager and shows or
 * hides each overlay piece for that state. If the save data marks this tutorial as completed, it
 * hides the whole contents root and skips the per-state work. Update runs every frame and, while
 * the finger image is visible in the SWIPE_LEFT state, fades it along a curve. Outside code must
 * call UpdateScreen whenever the state changes, because this class does not poll for it.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class cOnFireTutorialController : MonoBehaviour
{
    public GameObject m_Contents;
    public GameObject m_OnfireBarTutorial;
    public GameObject m_Background;
    public Image m_FingerImage;
    public TextMeshProUGUI m_SwipeText;
    public TextMeshProUGUI m_FillTheBarText;
    public TextMeshProUGUI m_SmashDefendersText;
    public Animation m_FingerAnimation;
    public AnimationCurve m_FingerAlphaCurve;

    /// <summary>
    /// Copy of the state taken in UpdateScreen; Update reads it, so the finger fade follows the
    /// state as of the last UpdateScreen call.
    /// </summary>
    cTutorialManager.eOnFireTutorialState m_State;

    void Awake()
    {
        // Makes this instance reachable through the master manager, which is where UpdateScreen is
        // reached from.
        cMasterManager.GetInstance().m_OnFireTutorialController = this;
    }

    public void UpdateScreen()
    {
        // The state is cached before the completion check, so m_State stays current even when the
        // contents are hidden.
        m_State = cMasterManager.GetInstance().m_TutorialManager.GetOnFireTutorialState();
		if (cMasterManager.GetInstance().m_PlayerSave.GetSaveData().GetHasCompletedTutorial((int)cTutorialManager.eTutorialIndex.ONFIRE))
		{
			m_Contents.SetActive(false);
			return;
		}
		else
		{
			m_Contents.SetActive(true);
		}

        // Each listed case sets all six overlay elements explicitly, so the result does not depend
        // on the previous state.
        switch (m_State)
        {
            // Only this state shows the finger, so it is the only one where Update's alpha fade
            // has any effect.
            case cTutorialManager.eOnFireTutorialState.SWIPE_LEFT:
                {
                    m_Background.SetActive(true);
                    m_OnfireBarTutorial.SetActive(false);
                    m_FingerImage.gameObject.SetActive(true);
                    m_SwipeText.gameObject.SetActive(true);
                    m_FillTheBarText.gameObject.SetActive(false);
                    m_SmashDefendersText.gameObject.SetActive(false);
                }
                break;
            case cTutorialManager.eOnFireTutorialState.GETTING_INTO_LANE_DELAY:
                {
                    m_Background.SetActive(false);
                    m_OnfireBarTutorial.SetActive(false);
                    m_FingerImage.gameObject.SetActive(false);
                    m_SwipeText.gameObject.SetActive(false);
                    m_FillTheBarText.gameObject.SetActive(false);
                    m_SmashDefendersText.gameObject.SetActive(false);
                }
                break;
            // This state and TAP_BEGIN_SMASHING both show the bar tutorial and differ only in
            // which prompt text is visible.
            case cTutorialManager.eOnFireTutorialState.TAP_SAW_POWERBAR:
                {
                    m_Background.SetActive(false);
                    m_OnfireBarTutorial.SetActive(true);
                    m_SwipeText.gameObject.SetActive(false);
                    m_FingerImage.gameObject.SetActive(false);
                    m_FillTheBarText.gameObject.SetActive(true);
                    m_SmashDefendersText.gameObject.SetActive(false);
                }
                break;
            case cTutorialManager.eOnFireTutorialState.CHARGING_BAR:
                {
                    m_OnfireBarTutorial.SetActive(false);
                    m_Background.SetActive(false);
                    m_SwipeText.gameObject.SetActive(false);
                    m_FingerImage.gameObject.SetActive(false);
                    m_FillTheBarText.gameObject.SetActive(false);
                    m_SmashDefendersText.gameObject.SetActive(false);
                }
                break;
            case cTutorialManager.eOnFireTutorialState.TAP_BEGIN_SMASHING:
                {
                    m_OnfireBarTutorial.SetActive(true);
                    m_Background.SetActive(false);
                    m_SwipeText.gameObject.SetActive(false);
                    m_FingerImage.gameObject.SetActive(false);
                    m_FillTheBarText.gameObject.SetActive(false);
                    m_SmashDefendersText.gameObject.SetActive(true);
                }
                break;
            case cTutorialManager.eOnFireTutorialState.COMPLETED:
                {
                    m_OnfireBarTutorial.SetActive(false);
                    m_Background.SetActive(false);
                    m_SwipeText.gameObject.SetActive(false);
                    m_FingerImage.gameObject.SetActive(false);
                    m_FillTheBarText.gameObject.SetActive(false);
                    m_SmashDefendersText.gameObject.SetActive(false);
                }
                break;
            // Any state not listed leaves every element's visibility as it was.
            default:
                break;

        }

    }

    void Update()
    {
        // activeInHierarchy is false whenever m_Contents or another parent is hidden, so no fading
        // happens while the tutorial is off.
        if (m_FingerImage.gameObject.activeInHierarchy)
        {
            Color pc = m_FingerImage.color;
            if (m_State == cTutorialManager.eOnFireTutorialState.SWIPE_LEFT)
            {
                // The curve's x axis is clip progress, 0 at the start and 1 at the end of one
                // play. m_FingerAnimation must contain a clip with this exact name.
                pc.a = m_FingerAlphaCurve.Evaluate(m_FingerAnimation["Tutorial_Swipe_Left"].normalizedTime);
            }

            // In other states the colour is written back unchanged, so the alpha keeps its last
            // faded value.
            m_FingerImage.color = pc;
        }
    }
}
