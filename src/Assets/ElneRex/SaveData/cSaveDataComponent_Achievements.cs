using System;
using UnityEngine;
using ElneRex.FFSocial;

namespace ElneRex.SaveData
{
	// Achievement progress, kept in the save; completed ones are submitted to the platform (cNativeSocial) once it accepts them.
	[RequireComponent( typeof(cSaveDataManager) )]
	public class cSaveDataComponent_Achievements : cSaveDataComponent
	{
		public class cAchievements
		{
			public enum eAchievements
			{
				SCORE_GOAL = 0,
				SCORE_10_GOALS,
				SCORE_50_GOALS,
				SCORE_100_GOALS,
				WON_A_BRAWL,
				WON_10_BRAWLS,
				WON_50_BRAWLS,
				WON_100_BRAWLS,
				SCORE_50,
				SCORE_100,
				SCORE_250,
				SCORE_400,
				SCORE_500,
				SCORE_750,
				COLLECT_50_HELMETS,
				COLLECT_100_HELMETS,
				COLLECT_500_HELMETS,
				COLLECT_10_HELMETS_IN_ONE_RUN,
				COLLECT_25_HELMETS_IN_ONE_RUN,
				GET_TACKLED_100_TIMES,
				SHARE_AN_IMAGE,
				UNLOCK_10_CHARACTERS,
				UNLOCK_25_CHARACTERS,
				UNLOCK_50_CHARACTERS,

				COUNT,
			};
		}

		[Serializable]
		public class cSaveDataAchievements : cSaveData
		{
			public float[]	m_Progress	= new float[(int)cAchievements.eAchievements.COUNT];
			public bool[]	m_Submitted	= new bool[(int)cAchievements.eAchievements.COUNT];
		}

		private static cSaveDataComponent_Achievements m_sInstance = null;

		void Awake()
		{
			m_sInstance = this;
			m_SaveData = new cSaveDataAchievements();
		}

		public static cSaveDataComponent_Achievements GetInstance()
		{
			return m_sInstance;
		}

		private cSaveDataAchievements GetSaveData()
		{
			return (cSaveDataAchievements)m_SaveData;
		}

		protected override void BeforeDelete()
		{
			m_SaveData = new cSaveDataAchievements();
		}

		// Returns true when the progress went up.
		public bool SetAchievementProgress( cAchievements.eAchievements achievement, float progress, bool submitNow )
		{
			bool changed = progress > GetSaveData().m_Progress[(int)achievement];
			if( changed )
			{
				GetSaveData().m_Progress[(int)achievement] = progress;
				cSaveDataManager.GetInstance().SaveGame();
			}

			if( submitNow )
				SubmitAchievements();

			return changed;
		}

		// Submits the completed achievements that the platform has not accepted yet.
		public void SubmitAchievements()
		{
			bool changed = false;
			for( int i = 0; i < (int)cAchievements.eAchievements.COUNT; i++ )
			{
				if( GetSaveData().m_Progress[i] >= 1f && GetSaveData().m_Submitted[i] == false &&
					cNativeSocial.Agent.SubmitAchievement( ((cAchievements.eAchievements)i).ToString() ) )
				{
					GetSaveData().m_Submitted[i] = true;
					changed = true;
				}
			}

			if( changed )
				cSaveDataManager.GetInstance().SaveGame();
		}

		// Sends every completed achievement again (the platform may have lost them, e.g. another device).
		public void ResubmitCompletedAchievements()
		{
			for( int i = 0; i < (int)cAchievements.eAchievements.COUNT; i++ )
			{
				if( GetSaveData().m_Progress[i] >= 1f )
					cNativeSocial.Agent.SubmitAchievement( ((cAchievements.eAchievements)i).ToString() );
			}
		}
	}
}
