/*
 * Declares a serializable settings class made only of public fields, and a small response class
 * holding one array of SayPromoResponseLine entries. Neither class has methods, so the file stores
 * values but never checks or interprets them; whatever code fills the fields decides what they
 * mean. Fields without an initializer start at zero, false or null, while the key cooldown and
 * chest room fields carry their own defaults.
 */
using System;

[Serializable]
public class NordeFenGameConfig
{
    public int none;
    public int rate_us_after_level;
    public int no_interstitials_before_level;

    /// <summary>
    /// Stored as float, unlike the neighbouring level thresholds, which are ints.
    /// </summary>
    public float tutorial_delay;
    public int no_tutorial_after_level;

    public int no_finger_tutorial_after_level;

    // balls left tutorial
    public int no_tutorial_balls_left_after_level;
    public float balls_left_tutorial_delay;

    // Cannon Power Unlocks
    public int cannon_unlock_enabled;
    /// <summary>
    /// Minimum and maximum are independent fields; nothing here keeps the minimum below the
    /// maximum.
    /// </summary>
    public float cannon_unlock_progress_min;
    public float cannon_unlock_progress_max;
    public float cannon_unlock_progress_critical_mass;
    /// <summary>
    /// Held as a string rather than a number, so the code that reads it must parse it.
    /// </summary>
    public string cannon_unlock_multipler_for_stars;

    // ball trajectory
    public int ball_trajectory_enabled;

    // level overrides
    public string tutorial_levels;
    public string starting_levels;
    public string disabled_levels; // levels to automatically bypass

    // level randomizer overrides
    public int dont_randomize_levels;

    // lucky box delay minimum and maximum
    public int lb_delay_min;
    public int lb_delay_max;
    public int lb_delay_first;
    public int lb_enabled;

    // lucky box rare item stuff
    public int lb_rare_meter;
    public int lb_currency_min;
    public int lb_currency_max;
    public int lb_currency_rare_multiplier;
    public float lb_rare_chance_base_first;
    public float lb_rare_chance_base;
    public float lb_rare_chance_increase;
    public int lb_rare_reset;
    public float lb_rare_currency_chance;

    // key cooldown
    public int key_cooldown_max = 3;
    /// <summary>
    /// Both cooldown bounds default to 3, so without overriding data the range collapses to the
    /// single value 3.
    /// </summary>
    public int key_cooldown_min = 3;
    public string key_cooldown_first_levels = "";

    // chest room
    public float chest_room_lucky_chance = 0.1f;
    /// <summary>
    /// Starts at 15.0f, and chest_room_lucky_chance above starts at 0.1f, whenever no data replaces
    /// them.
    /// </summary>
    public float chest_room_no_thanks_delay = 15.0f; // how soon does no thanks and claim revardes appear for chestroom and luckybox

    // customize coin prices
    public string customize_coins1_prices;
    public string customize_coins2_prices;

    // stars
    public int stars_enabled;
    /// <summary>
    /// Requirements and the balls map are strings whose format is left to the code that reads them.
    /// </summary>
    public string stars_requirements;
    public int stars_flying_enabled;
	public int stars_gamewin_filled;
	public string stars_balls_required_map;

    // autofiring cooldown
    public float cannon_shots_per_second;
    public float cannon_shots_per_second_max;
    public float cannon_speed_increase_seconds;

    // refactor/performance
    public int dynamic_quality;
    public float ball_idle_check_duration;

    // done button appear delay
    public float done_button_appear_delay;
    public float done_button_challenge_appear_delay;

    // rate us
    public int double_android_rate_enabled;

    // customize unlocked count
    public int customize_unlocked_count_enabled;

    // MADS
    public int mads_enabled;
    /// <summary>
    /// Persistence is an int, while the reset, threshold, restart, win and lose values that follow
    /// are floats.
    /// </summary>
    public int mads_persist_data;
    public float mads_reset_value;
    public float mads_threshold;
    public float mads_restart;
    public float mads_win;
    public float mads_lose;

    public float mads_rewarded_reset_to;
    /// <summary>
    /// Like the other _enabled fields, stored as int rather than bool, so it defaults to 0.
    /// </summary>
    public int mads_rewarded_reset_enabled;

    // challenge
    public int challenge_enabled;
    public string challenge_levels;
    public int challenge_cooldown;
    public int challenge_from_level;
    public string challenge_levels_per_set;
    public int challenge_rematch_enabled;
    public float challenge_ball_multiplier_cannons;
    public float challenge_ball_multiplier_buckets;
    public int skip_lose_req;
    public int skip_challenge_lose_req;
    public int boss_coin_reward_multiplier;
    public int challenge_progresss_bar_always;

    // NO ADS
    public int no_ads_button_min_level;
    public float no_ads_button_chance;
    public int no_ads_popup_every_levels;
    public float no_ads_popup_chance;

    // healthbars
    public int monster_healthbars_enabled;

    // monsters
    public int monsters_enabled;

    // env
    public int environment_style;
    
    // visual presets
    public string enabled_visual_presets;
    public string enabled_challenge_visual_presets;
    public string worlds_visuals;
    public string worlds_challenge_visuals;
    public int auto_new_world_anim;
}

[Serializable]
class SayPromoResponse
{
    /// <summary>
    /// No array is created by default, so lines is null until assigned.
    /// </summary>
    public SayPromoResponseLine[] lines;
}
