/*
 * Re-enables the game manager component whenever this object becomes active, so its Update runs
 * again.
 */
using UnityEngine;

public class cTapToContinue : MonoBehaviour
{

    void OnEnable()
    {
        cMasterManager.GetInstance().m_GameManager.enabled = true;
    }

}
