using System;
using System.Collections.Generic;
using System.Reflection;
using System.Text.Json;
using System.Text.Json.Serialization.Metadata;
using UnityEngine;

namespace ElneRex.SaveData
{
	// A part of the save: its data (m_SaveData, made in the subclass's Awake) goes to its own file, written by cSaveDataManager.
	public class cSaveDataComponent : MonoBehaviour
	{
		protected cSaveData m_SaveData;

		// Like Unity's serializer: public fields and private fields marked [SerializeField].
		private static readonly JsonSerializerOptions m_JsonOptions = new JsonSerializerOptions
		{
			IncludeFields = true,
			TypeInfoResolver = new DefaultJsonTypeInfoResolver { Modifiers = { AddSerializeFields } }
		};

		private static void AddSerializeFields( JsonTypeInfo info )
		{
			if( info.Kind != JsonTypeInfoKind.Object )
				return;

			for( Type type = info.Type; type != null; type = type.BaseType )
			{
				foreach( FieldInfo field in type.GetFields( BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly ) )
				{
					if( field.IsDefined( typeof(SerializeField), false ) )
					{
						JsonPropertyInfo property = info.CreateJsonPropertyInfo( field.FieldType, field.Name );
						property.Get = field.GetValue;
						property.Set = field.SetValue;
						info.Properties.Add( property );
					}
				}
			}
		}

		// json is null when there is no saved file: the data made in Awake stays.
		internal void Load( string json )
		{
			if( json != null )
				ObjectToSaveData( JsonSerializer.Deserialize( json, m_SaveData.GetType(), m_JsonOptions ) );

			AfterLoad();
			LinkRemoteData();
		}

		internal string Save()
		{
			BeforeSave();
			return JsonSerializer.Serialize( m_SaveData, m_SaveData.GetType(), m_JsonOptions );
		}

		internal void Delete()
		{
			BeforeDelete();
		}

		protected virtual void BeforeSave()
		{
		}

		protected virtual void AfterLoad()
		{
		}

		protected virtual void BeforeDelete()
		{
		}

		protected virtual void LinkRemoteData()
		{
		}

		public virtual void ObjectToSaveData( object obj )
		{
			m_SaveData = (cSaveData)obj;
		}

		// The cloud save database is never reached here (cFFDatabaseController stand-in), so these are not called.
		protected virtual void ProcessDBSyncForUpload( Dictionary<string,object> dict )
		{
		}

		protected virtual void ProcessDBSyncForDownload( Dictionary<string,object> dict )
		{
		}
	}
}
