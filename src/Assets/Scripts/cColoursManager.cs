/*
 * Holds the skin and hair palettes and hands out random picks from shuffle bags filled once in
 * Awake. Team kit colours come from the enemy entry in the character manager.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

#region Serialisation Classes
/// <summary>
/// Kit colours for one team, stored per character entry for outfield players and goalkeeper.
/// </summary>
[System.Serializable]
public class cTeamColours
{
    public Color Helmet;

    public Color JerseyMain;
    public Color JerseyAlt;
    
    public Color Shorts;
        
}
#endregion

public class cColoursManager : MonoBehaviour {

    #region Public Variables
    public List<Color> m_SkinColours = new List<Color>();
    private cShuffleBag<Color> m_RandomSkinColour = new cShuffleBag<Color>();
    public List<Color> m_HairColours = new List<Color>();
    private cShuffleBag<Color> m_RandomHairColour = new cShuffleBag<Color>();
    #endregion
    
    #region Initialisation
    void Awake()
    {
        // Without a master manager it returns early, leaving the bags empty and this instance
        // unregistered.
        if (cMasterManager.GetInstance() == null)
        {
            return;
        }

        cMasterManager.GetInstance().m_ColoursManager = this;

        for (int i = 0; i < m_SkinColours.Count; ++i)
        {
            m_RandomSkinColour.Add(m_SkinColours[i]);
        }

        for (int i = 0; i < m_HairColours.Count; ++i)
        {
            m_RandomHairColour.Add(m_HairColours[i]);
        }
    }
    #endregion

    #region Get/Set functions

    /// <summary>
    /// Both team colour getters read the current enemy, so SetupRandomEnemies must have run first.
    /// </summary>
    public cTeamColours GetEnemyTeamColour()
    {
        return cMasterManager.GetInstance().m_CharacterManager.m_EnemyCharacter.m_TeamColours;
    }
    public Color GetRandomSkinColour()
    {
        return m_RandomSkinColour.GetNext();
    }
    public Color GetRandomHairColour()
    {
        return m_RandomHairColour.GetNext();
    }
    public cTeamColours GetGoalkeeperColours()
    {
         return cMasterManager.GetInstance().m_CharacterManager.m_EnemyCharacter.m_GoalKeeperColours;
    }
    #endregion
}
