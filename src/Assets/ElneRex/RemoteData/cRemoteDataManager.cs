using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace ElneRex.RemoteData
{
	// Loads the data sets (every <name>.xml) from the remote data folder and reports each as processed (cRemoteData.OnRemoteDataProcessed)
	// a frame after start and a frame after every later scene load, so the subscribers of each scene have started.
	// Setting: the environment variable BLOCKY_REMOTE_DATA names the folder; without it, the "RemoteData" folder beside the program,
	// which holds the shipped tweakables.xml. The studio message is the set "ffmessage": <ffmessage><id/><title/><desc/><url/></ffmessage>,
	// shown once per id (the title when there is no id).
	public class cRemoteDataManager : MonoBehaviour
	{
		public const string m_FolderSetting = "BLOCKY_REMOTE_DATA";

		private const string m_FFMessageName = "ffmessage";
		private const string m_FFMessageSeenKey = "FFMessageSeenId";

		private static cRemoteDataManager m_sInstance = null;

		private List<cRemoteData> m_DataSets = new List<cRemoteData>();

		void Awake()
		{
			m_sInstance = this;
			DontDestroyOnLoad( gameObject );

			string folder = Environment.GetEnvironmentVariable( m_FolderSetting );
			if( string.IsNullOrEmpty( folder ) )
				folder = Path.Combine( AppContext.BaseDirectory, "RemoteData" );

			if( Directory.Exists( folder ) )
			{
				string[] files = Directory.GetFiles( folder, "*.xml" );
				Array.Sort( files, StringComparer.Ordinal );
				foreach( string file in files )
				{
					try
					{
						XmlDocument xml = new XmlDocument();
						xml.Load( file );
						m_DataSets.Add( new cRemoteData( Path.GetFileNameWithoutExtension( file ), xml ) );
					}
					catch( XmlException e )
					{
						Debug.LogError( "Remote data " + file + " is not valid XML: " + e.Message );
					}
				}
			}
		}

		void Start()
		{
			SceneManager.sceneLoaded += OnSceneLoaded;
			StartCoroutine( ProcessDataSetsNextFrame() );
		}

		void OnDestroy()
		{
			SceneManager.sceneLoaded -= OnSceneLoaded;
		}

		private void OnSceneLoaded( Scene scene, LoadSceneMode mode )
		{
			StartCoroutine( ProcessDataSetsNextFrame() );
		}

		private IEnumerator ProcessDataSetsNextFrame()
		{
			yield return null;

			for( int i = 0; i < m_DataSets.Count; i++ )
				m_DataSets[i].RaiseProcessed();
		}

		public static cRemoteDataManager GetInstance()
		{
			return m_sInstance;
		}

		public cRemoteData GetRemoteDataSetWithName( string name )
		{
			return m_DataSets.Find( data => data.GetName() == name );
		}

		// True while a studio message is present that has not been shown. bPeekOnly false: it counts as shown from now on.
		public bool HasGotNewFFMessage( bool bPeekOnly )
		{
			cRemoteData message = GetRemoteDataSetWithName( m_FFMessageName );
			if( message == null )
				return false;

			XmlNode node = message.GetNodeFromXML( m_FFMessageName, null );
			string id = message.GetStringFromXml( "id", node, message.GetStringFromXml( "title", node, string.Empty ) );
			if( PlayerPrefs.GetString( m_FFMessageSeenKey, null ) == id )
				return false;

			if( bPeekOnly == false )
			{
				PlayerPrefs.SetString( m_FFMessageSeenKey, id );
				PlayerPrefs.Save();
			}

			return true;
		}

		public void GetFFMessageContents( out string title, out string desc, out string url )
		{
			title = desc = url = string.Empty;

			cRemoteData message = GetRemoteDataSetWithName( m_FFMessageName );
			if( message == null )
				return;

			XmlNode node = message.GetNodeFromXML( m_FFMessageName, null );
			title = message.GetStringFromXml( "title", node, string.Empty );
			desc = message.GetStringFromXml( "desc", node, string.Empty );
			url = message.GetStringFromXml( "url", node, string.Empty );
		}
	}
}
