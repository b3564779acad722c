namespace SaveSettings_VB
{
	using System;
	using Microsoft.VisualBasic;

	/// <summary>
	/// Stored program settings, kept where Visual Basic keeps its program settings
	/// (Interaction.GetSetting / SaveSetting), so what is saved is read on the next start.
	/// </summary>
	public class CSettings
	{
		public CSettings(bool p_bUseVBSettings)
		{
		}

		/// <summary>
		/// Returns the stored value, or the default when none is stored.
		/// </summary>
		public int GetSetting(string AppTitle, string Section, string Key, int Default)
		{
			return Convert.ToInt32(Interaction.GetSetting(AppTitle, Section, Key, Convert.ToString(Default)));
		}

		public bool GetSetting(string AppTitle, string Section, string Key, bool Default)
		{
			return Convert.ToBoolean(Interaction.GetSetting(AppTitle, Section, Key, Convert.ToString(Default)));
		}

		public string GetSetting(string AppTitle, string Section, string Key, string Default)
		{
			return Interaction.GetSetting(AppTitle, Section, Key, Default);
		}

		public void SaveSetting(string AppTitle, string Section, string Key, string Value)
		{
			Interaction.SaveSetting(AppTitle, Section, Key, Value);
		}

		public void SaveSetting(string AppTitle, string Section, string Key, int Value)
		{
			Interaction.SaveSetting(AppTitle, Section, Key, Convert.ToString(Value));
		}

		public void SaveSetting(string AppTitle, string Section, string Key, bool Value)
		{
			Interaction.SaveSetting(AppTitle, Section, Key, Convert.ToString(Value));
		}
	}
}
