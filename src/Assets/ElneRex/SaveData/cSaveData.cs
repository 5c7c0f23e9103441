using System;

namespace ElneRex.SaveData
{
	// Base of the data a cSaveDataComponent keeps; its public and [SerializeField] fields are saved.
	[Serializable]
	public class cSaveData
	{
	}
}
