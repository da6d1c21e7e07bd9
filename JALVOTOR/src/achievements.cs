/*
 * Keeps each achievement's data and passes progress on it to the framework's AchievementsManager.
 * UpdateAchievementStatus looks the data up by the id's enum value, takes the primary user from
 * ConsoleUserManager when one is running, and passes both with the amount.
 */
using JALVIBEX.ConsoleManagers.Achievements;
using JALVIBEX.ConsoleManagers.User;

/// <summary>
/// The game's achievements. Each id has its data here and progress goes to the framework's
/// AchievementsManager for the primary user; nothing happens while no manager is running.
/// </summary>
public static class achievements {
	/// <summary>
	/// Each value's number is its index in achievementData, so a new id and its data entry must sit
	/// at the same position.
	/// </summary>
	public enum AchievementID {
		EXPLORER,
		NOMAD,
		WANDERER,
		TECH_FARMER,
		BOTANIST,
		GEOLOGIST,
		ZOOLOGIST,
		TRINKET_SCOUT,
		MASTER_OF_TRINKETS
	}

	/// <summary>
	/// Entries follow AchievementID order; each gives the id, title, done and to-do texts, and the
	/// count that completes it, for example 10 for NOMAD.
	/// </summary>
	static readonly AchievementData[] achievementData = new AchievementData[] {
		new AchievementData((int)AchievementID.EXPLORER, "Explorer", "Discovered a new planet.", "Discover a new planet.", 1, string.Empty),
		new AchievementData((int)AchievementID.NOMAD, "Nomad", "Discovered 10 new planets.", "Discover 10 new planets.", 10, string.Empty),
		new AchievementData((int)AchievementID.WANDERER, "Wanderer", "Discovered 25 new planets.", "Discover 25 new planets.", 25, string.Empty),
		new AchievementData((int)AchievementID.TECH_FARMER, "Tech Farmer", "Scanned 10 pieces of tech.", "Scan 10 pieces of tech.", 10, string.Empty),
		new AchievementData((int)AchievementID.BOTANIST, "Botanist", "Scanned 10 plants.", "Scan 10 plants.", 10, string.Empty),
		new AchievementData((int)AchievementID.GEOLOGIST, "Geologist", "Scanned 10 minerals.", "Scan 10 minerals.", 10, string.Empty),
		new AchievementData((int)AchievementID.ZOOLOGIST, "Zoologist", "Scanned 10 animals.", "Scan 10 animals.", 10, string.Empty),
		new AchievementData((int)AchievementID.TRINKET_SCOUT, "Trinket Scout", "Found a trinket.", "Find a trinket.", 1, string.Empty),
		new AchievementData((int)AchievementID.MASTER_OF_TRINKETS, "Master of Trinkets", "Found 10 trinkets.", "Find 10 trinkets.", 10, string.Empty)
	};

	static AchievementData getAchievementData(AchievementID id) {
		// An int cast to AchievementID outside 0 to 8 throws IndexOutOfRangeException here.
		return achievementData[(int)id];
	}

	public static void UpdateAchievementStatus(AchievementID id, int amount) {
		AchievementsManager manager = AchievementsManager.Instance;
		if (manager == null) {
			return;
		}
		// With no ConsoleUserManager the user is null, and the manager is still called with it.
		IConsoleUser user = ConsoleUserManager.Instance != null ? ConsoleUserManager.Instance.PrimaryUser : null;
		manager.UpdateAchievementProgress(user, getAchievementData(id), amount);
	}
}
