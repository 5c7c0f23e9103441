// Stand-in for I2 Localization (I2.Loc.ScriptLocalization, the terms the scripts read), in English.
namespace I2.Loc
{
	public static class ScriptLocalization
	{
		public static class In_Game_UI
		{
			public static string On { get { return "On"; } }
			public static string Off { get { return "Off"; } }
			public static string NA { get { return "N/A"; } }
		}

		public static class UI
		{
			public static string ShareScore { get { return "I just scored [SCORE] points in Blocky Hockey! [App Store Link]"; } }
			public static string ShareCharacter { get { return "I just unlocked #character_name in Blocky Hockey! [App Store Link]"; } }
		}
	}
}
