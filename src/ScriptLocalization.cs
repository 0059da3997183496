/*
 * Each static property returns a localized string by passing its own name, as a string, to
 * LocalizationManager.GetTermTranslation. Nothing is cached, so every read runs a fresh lookup,
 * and a change of language shows at the next read. The property name and the key string are kept
 * identical by hand. Renaming one without the other makes the getter look up a different term.
 */
namespace I2.Loc
{
	/// <summary>
	/// The script-facing terms of I2Languages, each read in the current language.
	/// </summary>
	public static class ScriptLocalization
	{
		/// <summary>
		/// The adTech terms are one buy-pack text and four descriptions, for damage, hp, rating and
		/// skill. A caller that redraws these every frame pays one manager lookup per read.
		/// </summary>
		public static string adTech_buy_pack { get { return LocalizationManager.GetTermTranslation("adTech_buy_pack"); } }
		public static string adTech_des_damage { get { return LocalizationManager.GetTermTranslation("adTech_des_damage"); } }
		public static string adTech_des_hp { get { return LocalizationManager.GetTermTranslation("adTech_des_hp"); } }
		public static string adTech_des_rating { get { return LocalizationManager.GetTermTranslation("adTech_des_rating"); } }
		public static string adTech_des_skill { get { return LocalizationManager.GetTermTranslation("adTech_des_skill"); } }
		/// <summary>
		/// The shared key_ terms. These, like every group here, are listed in alphabetical order of
		/// the term name, and a new term keeps that order and the same one-line getter.
		/// </summary>
		public static string key_claim { get { return LocalizationManager.GetTermTranslation("key_claim"); } }
		public static string key_complete { get { return LocalizationManager.GetTermTranslation("key_complete"); } }
		public static string key_done { get { return LocalizationManager.GetTermTranslation("key_done"); } }
		public static string key_go { get { return LocalizationManager.GetTermTranslation("key_go"); } }
		/// <summary>
		/// These two terms differ only in their last word, gem against gold. A caller choosing a
		/// message by currency must pick the matching property.
		/// </summary>
		public static string key_not_enough_gem { get { return LocalizationManager.GetTermTranslation("key_not_enough_gem"); } }
		public static string key_not_enough_gold { get { return LocalizationManager.GetTermTranslation("key_not_enough_gold"); } }
		public static string key_play { get { return LocalizationManager.GetTermTranslation("key_play"); } }
		public static string key_ready { get { return LocalizationManager.GetTermTranslation("key_ready"); } }
		public static string key_reset_time { get { return LocalizationManager.GetTermTranslation("key_reset_time"); } }
		public static string key_sold { get { return LocalizationManager.GetTermTranslation("key_sold"); } }
		public static string key_waiting { get { return LocalizationManager.GetTermTranslation("key_waiting"); } }
		/// <summary>
		/// Quest terms come in pairs for each task number from 01 to 12, a description followed by
		/// a name. A task number reaches its property only through its two-digit, zero-padded
		/// spelling; for example, task 7 is quest_task_07_name.
		/// </summary>
		public static string quest_task_01_des { get { return LocalizationManager.GetTermTranslation("quest_task_01_des"); } }
		public static string quest_task_01_name { get { return LocalizationManager.GetTermTranslation("quest_task_01_name"); } }
		public static string quest_task_02_des { get { return LocalizationManager.GetTermTranslation("quest_task_02_des"); } }
		public static string quest_task_02_name { get { return LocalizationManager.GetTermTranslation("quest_task_02_name"); } }
		public static string quest_task_03_des { get { return LocalizationManager.GetTermTranslation("quest_task_03_des"); } }
		public static string quest_task_03_name { get { return LocalizationManager.GetTermTranslation("quest_task_03_name"); } }
		public static string quest_task_04_des { get { return LocalizationManager.GetTermTranslation("quest_task_04_des"); } }
		public static string quest_task_04_name { get { return LocalizationManager.GetTermTranslation("quest_task_04_name"); } }
		public static string quest_task_05_des { get { return LocalizationManager.GetTermTranslation("quest_task_05_des"); } }
		public static string quest_task_05_name { get { return LocalizationManager.GetTermTranslation("quest_task_05_name"); } }
		public static string quest_task_06_des { get { return LocalizationManager.GetTermTranslation("quest_task_06_des"); } }
		public static string quest_task_06_name { get { return LocalizationManager.GetTermTranslation("quest_task_06_name"); } }
		public static string quest_task_07_des { get { return LocalizationManager.GetTermTranslation("quest_task_07_des"); } }
		public static string quest_task_07_name { get { return LocalizationManager.GetTermTranslation("quest_task_07_name"); } }
		public static string quest_task_08_des { get { return LocalizationManager.GetTermTranslation("quest_task_08_des"); } }
		public static string quest_task_08_name { get { return LocalizationManager.GetTermTranslation("quest_task_08_name"); } }
		public static string quest_task_09_des { get { return LocalizationManager.GetTermTranslation("quest_task_09_des"); } }
		public static string quest_task_09_name { get { return LocalizationManager.GetTermTranslation("quest_task_09_name"); } }
		public static string quest_task_10_des { get { return LocalizationManager.GetTermTranslation("quest_task_10_des"); } }
		public static string quest_task_10_name { get { return LocalizationManager.GetTermTranslation("quest_task_10_name"); } }
		public static string quest_task_11_des { get { return LocalizationManager.GetTermTranslation("quest_task_11_des"); } }
		public static string quest_task_11_name { get { return LocalizationManager.GetTermTranslation("quest_task_11_name"); } }
		public static string quest_task_12_des { get { return LocalizationManager.GetTermTranslation("quest_task_12_des"); } }
		public static string quest_task_12_name { get { return LocalizationManager.GetTermTranslation("quest_task_12_name"); } }
		/// <summary>
		/// This is the only ui_ term. Like every other getter, it hands back whatever the manager
		/// returns for its key, with no check of its own.
		/// </summary>
		public static string ui_playgame_title { get { return LocalizationManager.GetTermTranslation("ui_playgame_title"); } }
	}
}
