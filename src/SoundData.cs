/*
 * Holds sound prefab paths as public static strings, in groups for UI sounds, in-level effects and
 * sounds under an Effects/King folder. Nothing here loads or plays a sound; the class only
 * supplies the path strings. The fields are not readonly, so any code can reassign a path at
 * runtime, and that changes it for every later reader. When tracing a sound, search by file name
 * as well as field name, because several files are named differently from their fields.
 */
using UnityEngine;

public class SoundData : MonoBehaviour
{
    //buttons
    public static string UIButtonClick      		    = "Prefabs/Sound/UI/buttonclick";
    /// <summary>
    /// Paths leave out file extensions, and file names are lowercase even where the field names are
    /// not.
    /// </summary>
    public static string UIMenuSettingsPanelClose       = "Prefabs/Sound/UI/menusettingspanelclose";
    public static string UIMenuSettingsPanelOpen        = "Prefabs/Sound/UI/menusettingspanelopen";

    /// <summary>
    /// The season select elevator sound is filed under UI, not Effects.
    /// </summary>
    public static string UISeasonSelectElevator         = "Prefabs/Sound/UI/seasonselectelevator";

    public static string UIMenuThunderHit 		        = "Prefabs/Sound/UI/menuthunderhit";
    public static string UIMenuScrollSound		        = "Prefabs/Sound/UI/menuscrollsound";

    /// <summary>
    /// The field name says Menu, but the file is prisongate_open with no menu prefix.
    /// </summary>
    public static string UIMenuPrisonGateOpen	        = "Prefabs/Sound/UI/prisongate_open";

    /// <summary>
    /// The three achievement sounds share the achievement_ prefix and differ only by their action
    /// suffix.
    /// </summary>
    public static string UIMenuAchievementClose	        = "Prefabs/Sound/UI/achievement_close";
    public static string UIMenuAchievementOpen	        = "Prefabs/Sound/UI/achievement_open";
    public static string UIMenuAchievementTurn	        = "Prefabs/Sound/UI/achievement_turn";

    public static string UILeaderboardUp	            = "Prefabs/Sound/UI/leaderboard_up";
    public static string UILeaderboardDown	            = "Prefabs/Sound/UI/leaderboard_down";

    public static string UIGamePreloader			    = "Prefabs/Sound/UI/preloader";
    /// <summary>
    /// Popup sounds sit one folder deeper, under UI/Popups, unlike the other UI paths.
    /// </summary>
    public static string UIGameLosePopup			    = "Prefabs/Sound/UI/Popups/lose";
    public static string UIGameWinPopup			        = "Prefabs/Sound/UI/Popups/win";
    public static string UIGameAchievementPopup	        = "Prefabs/Sound/UI/Popups/achievement";

    /// <summary>
    /// From here on the paths point into Effects rather than UI.
    /// </summary>
    public static string GameSpecialItemCollect     	= "Prefabs/Sound/Effects/specialitemcollect";
    public static string GameBeartrapActivate	        = "Prefabs/Sound/Effects/beartrap_activate";
    public static string GameRockDestroySound	        = "Prefabs/Sound/Effects/rock_destroy";  
    /// <summary>
    /// The rock, jar and vegetable destroy sounds pair with the pickup sounds further down.
    /// </summary>
    public static string GameJarDestroySound		        = "Prefabs/Sound/Effects/jar_destroy";  
    public static string GameVegetableDestroySound       = "Prefabs/Sound/Effects/vegetable_destroy"; 
    public static string GameRampSwitch			        = "Prefabs/Sound/Effects/ramp_switch"; 
    /// <summary>
    /// The file is dec_char01, a shortened form of the field name.
    /// </summary>
    public static string GameDecorationCharacter01      = "Prefabs/Sound/Effects/dec_char01"; 

    public static string GameLeverActivate		        = "Prefabs/Sound/Effects/lever";
    public static string GameBridgeMove			        = "Prefabs/Sound/Effects/bridge_move";
    public static string GameBridgeImpact		        = "Prefabs/Sound/Effects/bridge_impact";
    public static string GameSpikesActivate		        = "Prefabs/Sound/Effects/spikes_activate";

    public static string GameRopeCrateActivate	        = "Prefabs/Sound/Effects/ropecrate_activate";	
    public static string GameBellowsActivate	        = "Prefabs/Sound/Effects/bellows_activate";

    public static string GameStrawJump			        = "Prefabs/Sound/Effects/straw_jump";

    public static string GameBell				        = "Prefabs/Sound/Effects/bell";
    public static string GameSaw				        = "Prefabs/Sound/Effects/saw";
    public static string GameFire				        = "Prefabs/Sound/Effects/fire";
    public static string GamePendulum			        = "Prefabs/Sound/Effects/pendulum";

    /// <summary>
    /// The two finish door sounds are numbered variants kept in separate fields.
    /// </summary>
    public static string GameFinishDoor1		        = "Prefabs/Sound/Effects/finishdoor1";
    public static string GameFinishDoor2		        = "Prefabs/Sound/Effects/finishdoor2";

    public static string GameDeathAppears		        = "Prefabs/Sound/Effects/death_appears";
    public static string GameDeathDie			        = "Prefabs/Sound/Effects/death_die";

    public static string GameBacketPickup		        = "Prefabs/Sound/Effects/backet_pickup";
    public static string GameBacketConnect		        = "Prefabs/Sound/Effects/backet_connect";

    public static string GamePlatformMove		        = "Prefabs/Sound/Effects/platform_move";

    /// <summary>
    /// Crate drop has one field per surface: plain, water and acid.
    /// </summary>
    public static string GameCrateDrop			        = "Prefabs/Sound/Effects/crate_drop";
    public static string GameCrateDropWater		        = "Prefabs/Sound/Effects/crate_dropwater";
    public static string GameCrateDropAcid		        = "Prefabs/Sound/Effects/crate_dropacid";

    /// <summary>
    /// The rock pickup file is plain take, while the jar and vegetable files add _jar and _veg.
    /// </summary>
    public static string GameRockPickup			        = "Prefabs/Sound/Effects/take";
    public static string GameJarPickup			        = "Prefabs/Sound/Effects/take_jar";
    public static string GameVegetablePickup	        = "Prefabs/Sound/Effects/take_veg";

    //king
 
    public static string GameKingDeathBeartrap	        =   "Prefabs/Sound/Effects/King/death_beartrap";
    /// <summary>
    /// This field and all the ones below it point into the Effects/King subfolder, and each death
    /// sound is a death_ file named for its cause.
    /// </summary>
    public static string GameKingDeathSaw		        =   "Prefabs/Sound/Effects/King/death_saw";
    public static string GameKingDeathFire		        =   "Prefabs/Sound/Effects/King/death_fire";
    public static string GameKingDeathFall		        =   "Prefabs/Sound/Effects/King/death_fall";
    public static string GameKingDeathWater	    	    =   "Prefabs/Sound/Effects/King/death_water";
    public static string GameKingDeathAcid		        =   "Prefabs/Sound/Effects/King/death_acid";
    public static string GameKingDeathSpikes	        =   "Prefabs/Sound/Effects/King/death_spikes";
    public static string GameKingDeathWoodSpikes        =   "Prefabs/Sound/Effects/King/death_woodspikes";
    public static string GameKingDeathCrowd		        =   "Prefabs/Sound/Effects/King/death_crowd";
    public static string GameKingDeathDeath		        =   "Prefabs/Sound/Effects/King/death_death";
    public static string GameKingDeathPendulum	        =   "Prefabs/Sound/Effects/King/death_pendulum";

    /// <summary>
    /// Coins and impact are single files with no numbered variants.
    /// </summary>
    public static string GameKingDropCoins = "Prefabs/Sound/Effects/King/coins";

    public static string GameKingImpact = "Prefabs/Sound/Effects/King/impact";

    /// <summary>
    /// Jump and step each have two numbered variants, 0 and 1, stored as separate fields.
    /// </summary>
    public static string GameKingJump0 = "Prefabs/Sound/Effects/King/jump0";
    public static string GameKingJump1 = "Prefabs/Sound/Effects/King/jump1";

    public static string GameKingStep0 = "Prefabs/Sound/Effects/King/step0";
    public static string GameKingStep1 = "Prefabs/Sound/Effects/King/step1";
}
