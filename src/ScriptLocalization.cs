namespace I2.Loc
{
	/// <summary>
	/// The script-facing terms of I2Languages, each read in the current language.
	/// </summary>
	public static class ScriptLocalization
	{
		public static string adTech_buy_pack => LocalizationManager.GetTermTranslation("adTech_buy_pack");
		public static string adTech_des_damage => LocalizationManager.GetTermTranslation("adTech_des_damage");
		public static string adTech_des_hp => LocalizationManager.GetTermTranslation("adTech_des_hp");
		public static string adTech_des_rating => LocalizationManager.GetTermTranslation("adTech_des_rating");
		public static string adTech_des_skill => LocalizationManager.GetTermTranslation("adTech_des_skill");
		public static string key_claim => LocalizationManager.GetTermTranslation("key_claim");
		public static string key_complete => LocalizationManager.GetTermTranslation("key_complete");
		public static string key_done => LocalizationManager.GetTermTranslation("key_done");
		public static string key_go => LocalizationManager.GetTermTranslation("key_go");
		public static string key_not_enough_gem => LocalizationManager.GetTermTranslation("key_not_enough_gem");
		public static string key_not_enough_gold => LocalizationManager.GetTermTranslation("key_not_enough_gold");
		public static string key_play => LocalizationManager.GetTermTranslation("key_play");
		public static string key_ready => LocalizationManager.GetTermTranslation("key_ready");
		public static string key_reset_time => LocalizationManager.GetTermTranslation("key_reset_time");
		public static string key_sold => LocalizationManager.GetTermTranslation("key_sold");
		public static string key_waiting => LocalizationManager.GetTermTranslation("key_waiting");
		public static string quest_task_01_des => LocalizationManager.GetTermTranslation("quest_task_01_des");
		public static string quest_task_01_name => LocalizationManager.GetTermTranslation("quest_task_01_name");
		public static string quest_task_02_des => LocalizationManager.GetTermTranslation("quest_task_02_des");
		public static string quest_task_02_name => LocalizationManager.GetTermTranslation("quest_task_02_name");
		public static string quest_task_03_des => LocalizationManager.GetTermTranslation("quest_task_03_des");
		public static string quest_task_03_name => LocalizationManager.GetTermTranslation("quest_task_03_name");
		public static string quest_task_04_des => LocalizationManager.GetTermTranslation("quest_task_04_des");
		public static string quest_task_04_name => LocalizationManager.GetTermTranslation("quest_task_04_name");
		public static string quest_task_05_des => LocalizationManager.GetTermTranslation("quest_task_05_des");
		public static string quest_task_05_name => LocalizationManager.GetTermTranslation("quest_task_05_name");
		public static string quest_task_06_des => LocalizationManager.GetTermTranslation("quest_task_06_des");
		public static string quest_task_06_name => LocalizationManager.GetTermTranslation("quest_task_06_name");
		public static string quest_task_07_des => LocalizationManager.GetTermTranslation("quest_task_07_des");
		public static string quest_task_07_name => LocalizationManager.GetTermTranslation("quest_task_07_name");
		public static string quest_task_08_des => LocalizationManager.GetTermTranslation("quest_task_08_des");
		public static string quest_task_08_name => LocalizationManager.GetTermTranslation("quest_task_08_name");
		public static string quest_task_09_des => LocalizationManager.GetTermTranslation("quest_task_09_des");
		public static string quest_task_09_name => LocalizationManager.GetTermTranslation("quest_task_09_name");
		public static string quest_task_10_des => LocalizationManager.GetTermTranslation("quest_task_10_des");
		public static string quest_task_10_name => LocalizationManager.GetTermTranslation("quest_task_10_name");
		public static string quest_task_11_des => LocalizationManager.GetTermTranslation("quest_task_11_des");
		public static string quest_task_11_name => LocalizationManager.GetTermTranslation("quest_task_11_name");
		public static string quest_task_12_des => LocalizationManager.GetTermTranslation("quest_task_12_des");
		public static string quest_task_12_name => LocalizationManager.GetTermTranslation("quest_task_12_name");
		public static string ui_playgame_title => LocalizationManager.GetTermTranslation("ui_playgame_title");
	}
}
