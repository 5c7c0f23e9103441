using System.IO;
using UnityEngine;

namespace ElneRex.SaveData
{
	// Keeps the data of each cSaveDataComponent on its GameObject in <persistentDataPath>/<component class>.json.
	// Loads at Start, once every Awake has run (cSaveDataComponent_Player.AfterLoad needs cMasterManager).
	public class cSaveDataManager : MonoBehaviour
	{
		private static cSaveDataManager m_sInstance = null;

		private bool m_bLoaded = false;

		void Awake()
		{
			m_sInstance = this;
			DontDestroyOnLoad( gameObject );
		}

		void Start()
		{
			foreach( cSaveDataComponent component in GetComponents<cSaveDataComponent>() )
			{
				string path = GetSavePath( component );
				component.Load( File.Exists( path ) ? File.ReadAllText( path ) : null );
			}

			m_bLoaded = true;
		}

		// Setters change the data without saving; a phone game saves when it goes to the background or quits.
		void OnApplicationPause( bool paused )
		{
			if( paused )
				SaveGame();
		}

		void OnApplicationQuit()
		{
			SaveGame();
		}

		public static cSaveDataManager GetInstance()
		{
			return m_sInstance;
		}

		public void SaveGame()
		{
			// Saving before the load would overwrite the player's file with the defaults.
			if( m_bLoaded == false )
				return;

			Directory.CreateDirectory( Application.persistentDataPath );

			foreach( cSaveDataComponent component in GetComponents<cSaveDataComponent>() )
			{
				File.WriteAllText( GetSavePath( component ), component.Save() );
			}
		}

		public void DeleteSave()
		{
			foreach( cSaveDataComponent component in GetComponents<cSaveDataComponent>() )
			{
				component.Delete();
				File.Delete( GetSavePath( component ) );
			}
		}

		private string GetSavePath( cSaveDataComponent component )
		{
			return Path.Combine( Application.persistentDataPath, component.GetType().Name + ".json" );
		}
	}
}
