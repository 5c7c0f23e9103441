/*
 * Builds an animation rig for a character. SetAnimSet clones the prefab chosen by the eAnimType
 * value and parents the clone under the given character with zero local position and rotation. It
 * then moves every object in the character's hierarchy tagged CHARACTER_ANIM_OBJECT under that
 * clone. The component survives scene loads, so one reference can be kept across levels.
 */
using UnityEngine;

public class cCharacterAnimManager : MonoBehaviour
{
    #region Enums
    /// <summary>
    /// Selects which of the six prefab fields SetAnimSet clones; each value maps to exactly one
    /// field.
    /// </summary>
    public enum eAnimType
    {
        ANIM_ATTACKER,
        ANIM_BLOCKER,
        ANIM_DEFENDER,
        ANIM_BRAWLER,
        ANIM_CHARACTER_SELECT,
        ANIM_PLAYER
    };
    #endregion

    #region Public Variables
    public GameObject m_AttackerAnims;
    public GameObject m_BlockerAnims;
    public GameObject m_DefenderAnims;
    public GameObject m_BrawlerAnims;
    public GameObject m_CharacterSelectAnims;
    public GameObject m_PlayerAnims;
    #endregion

    #region Unity Functions
    void Awake()
    {
        // Kept across scene loads so the prefab references stay available after a level change.
        DontDestroyOnLoad(gameObject);
    }
    #endregion

    #region Functions
    public void SetAnimSet(GameObject character, eAnimType animType)
    {
        GameObject animToAttachTo = null;

        switch (animType)
        {
            case eAnimType.ANIM_ATTACKER:
                animToAttachTo = Instantiate(m_AttackerAnims);
                break;
            case eAnimType.ANIM_BLOCKER:
                animToAttachTo = Instantiate(m_BlockerAnims);
                break;
            case eAnimType.ANIM_DEFENDER:
                animToAttachTo = Instantiate(m_DefenderAnims);
                break;
            case eAnimType.ANIM_BRAWLER:
                animToAttachTo = Instantiate(m_BrawlerAnims);
                break;
            case eAnimType.ANIM_CHARACTER_SELECT:
                animToAttachTo = Instantiate(m_CharacterSelectAnims);
                break;
            case eAnimType.ANIM_PLAYER:
                animToAttachTo = Instantiate(m_PlayerAnims);
                break;
            default:
                break;
        }

        // Parenting first and then zeroing local position and rotation puts the clone exactly on
        // the character's origin, whatever world transform the clone was spawned with.
        animToAttachTo.transform.SetParent(character.transform);
        animToAttachTo.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
        animToAttachTo.transform.localEulerAngles = new Vector3(0.0f, 0.0f, 0.0f);

        // Re-attach clone weapon here too, as it's sticking on to the original model still
        Transform[] children = character.GetComponentsInChildren<Transform>();
        // The children array is gathered after the clone is parented, so tagged objects inside the
        // clone itself are also found and re-parented directly under it.
        for (int i = 0; i < children.Length; i++)
        {
            if (children[i].CompareTag("CHARACTER_ANIM_OBJECT"))
            {
                children[i].SetParent(animToAttachTo.transform);
            }
        }
    }
    #endregion
}
