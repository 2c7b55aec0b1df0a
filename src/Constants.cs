/*
 * Holds compile-time string constants naming achievements and leaderboards, so callers refer to
 * each one by field name instead of repeating the literal.
 */
using UnityEngine;

public static class Constants {

	// PlayGames achievement IDs:
	public const string achievement_test_drive = "ACHIEVEMENT_TEST_DRIVE_ID";
	public const string achievement_on_fire = "ACHIEVEMENT_ON_FIRE_ID";
	public const string achievement_i_can_fly = "ACHIEVEMENT_I_CAN_FLY_ID";
	public const string achievement_addicted = "ACHIEVEMENT_ADDICTED_ID";
	public const string achievement_unstoppable = "ACHIEVEMENT_UNSTOPPABLE_ID";
	public const string achievement_30_secs_survival = "ACHIEVEMENT_30_SECS_SURVIVAL_ID";
	public const string achievement_15_secs_survival = "ACHIEVEMENT_15_SECS_SURVIVAL_ID";
	
	/// <summary>
	/// As a const, this value is copied into each referencing assembly at compile time, so changing
	/// it requires rebuilding the callers.
	/// </summary>
	public const string leaderboard_minichase = "LEADERBOARD_MINICHASE_ID";
	
	//New IDs for 2015 version:
	public const string achievement_60_seconds_survival = "ACHIEVEMENT_60_SECONDS_SURVIVAL_ID";
	public const string achievement_fearless = "ACHIEVEMENT_FEARLESS_ID";
	
	/// <summary>
	/// Declared separately from leaderboard_minichase, so both leaderboards stay addressable.
	/// </summary>
	public const string leaderboard_minichase_2015 = "LEADERBOARD_MINICHASE_2015_ID";
}
