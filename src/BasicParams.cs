/// <summary>
/// Holds public static string keys, in blocks whose first entry names a group such as "Weapons",
/// "Level" or "Enemies", plus converters between integer ids and the BonusType, WeaponType,
/// SkillType, ArmorType and EnemieType values. Each converter handles a fixed set of ids and sends
/// anything else to a fallback instead of throwing. The fields are static but not readonly, so any
/// code can reassign a key at runtime.
/// </summary>
public class BasicParams {

	/// <summary>
	/// BoxBonus holds "box_type" while BoxType holds "Type", so the two names read different keys.
	/// </summary>
	public static string BoxType = "Type";
	public static string BoxName = "box_name";
	public static string BoxTime = "box_time";
	public static string BoxLife = "box_life";
	public static string BoxBonus = "box_type";

	public static string Weapons = "Weapons";
	public static string TapHold = "w_shots_period";
	public static string AmmoCount = "w_ammo";
	public static string CritChance = "w_crit_chance";
	public static string CritDamage = "w_crit_damage";
	public static string ReloadTime = "w_reload";
	public static string DamageMin = "w_damage_min";
	public static string damageMax = "w_damage_max";
	/// <summary>
	/// WeaponPrice and Price in the last block both hold "price", so either name reads the same
	/// key.
	/// </summary>
	public static string WeaponPrice = "price";
	public static string WeaponPriceType = "type_price";

	public static string Level = "Level";
	public static string LevelLimit = "limit_enemy";
	public static string LevelLimit2 = "limit_box";
	public static string LevelLimit3 = "limit_boss";
	public static string SpawnTime = "enemy_start";
	public static string SpawnBoss = "level_period_boss";
	public static string SpawnType = "type";
	public static string WaveID = "id_wave";
	public static string EnemyNumber = "enemy_amt";
	public static string NextWave = "next_wave";
	public static string Length = "leght";
	public static string NeedWait = "needWait";

	public static string Enemies = "Enemies";
	public static string Health = "enemy_life";
	public static string ShootTime = "enemy_reload";
	public static string ShootAmmoTime = "enemy_shots_period";
	public static string DamageEnemy = "enemy_damage";
	public static string Crosshair = "level_enemy_attention_1";
	public static string Armor = "enemy_armor";
	public static string EnemyId = "id_prototype";
	public static string EnemyAggr = "enemy_aggr";
	public static string EnemyShoots = "enemy_shots";
	public static string EnemyActivity = "enemy_activity";
	public static string EnemyName = "enemy_name";
	public static string EnemyBehaviour = "enemy_behavior";
	public static string EnemyMoney = "enemy_money";
	public static string EnemyPoint = "enemy_points";
	public static string EnemyMoneyType = "enemy_type_money";

	/// <summary>
	/// Player and skill keys; unlike the blocks above, this one has no group-name entry of its own.
	/// </summary>
	public static string Hp = "hp";
	public static string ArmorPlayer = "armor";
	public static string Price = "price";
	public static string SkillDuration = "skill_duration";
	public static string SkillBonus = "skill_bonus";
	public static string SkillTime = "skill_time";
	public static string Skill_Ammo = "skill_ammo";
	public static string SkillDamage = "skill_damage";

	/// <summary>
	/// Ids here start at 1: 1 to 10 give Type1 to Type10. Any other id, including 0 or a negative,
	/// also returns Type1, so it can't be told apart from 1.
	/// </summary>
	public static BonusType BonusTypeFromint(int id)
	{
		switch (id) {
		case 1:
			return BonusType.Type1;
		case 2:
			return BonusType.Type2;
		case 3:
			return BonusType.Type3;
		case 4:
			return BonusType.Type4;
		case 5:
			return BonusType.Type5;
		case 6:
			return BonusType.Type6;
		case 7:
			return BonusType.Type7;
		case 8:
			return BonusType.Type8;
		case 9:
			return BonusType.Type9;
		case 10:
			return BonusType.Type10;
		default:
			return BonusType.Type1;
		}
	}

	/// <summary>
	/// Ids here start at 0, unlike BonusTypeFromint: 0 to 4 give Weapon1 to Weapon5, and anything
	/// else falls back to Weapon1.
	/// </summary>
	public static WeaponType WeaponTypeFromInt(int type){
		switch (type) {
		case 0:
			return WeaponType.Weapon1;

		case 1:
			return WeaponType.Weapon2;
		case 2:
			return WeaponType.Weapon3;
		case 3:
			return WeaponType.Weapon4;
		case 4:
			return WeaponType.Weapon5;

		default:
			return WeaponType.Weapon1;
		}

	}

	/// <summary>
	/// Inverse of WeaponTypeFromInt, so a round trip keeps every id from 0 to 4; an unlisted
	/// WeaponType maps to 0.
	/// </summary>
	public static int WeaponTypeToInt(WeaponType type){
		switch (type) {
		case WeaponType.Weapon1:
			return 0;

		case WeaponType.Weapon2:
			return 1;
		case WeaponType.Weapon3:
			return 2;
		case WeaponType.Weapon4:
			return 3;
		case WeaponType.Weapon5:
			return 4;

		default:
			return 0;
		}
	}

	/// <summary>
	/// AirStrike, Angry and Immortal get 0, 1 and 2; every other SkillType shares 3.
	/// </summary>
	public static int SkillTypeToInt(SkillType type){

		if (type == SkillType.AirStrike) {
			return 0;
		} else if (type == SkillType.Angry) {
			return 1;
		} else if (type == SkillType.Immortal) {
			return 2;
		}
		return 3;

	}

	/// <summary>
	/// id starts at 0, so Armor1 and any value outside Armor1 to Armor5 both yield 0.
	/// </summary>
	public static int ARmorTypeToInt(ArmorType type){
		int id = 0;
		if (type == ArmorType.Armor1) {
			id = 0;
		} else if (type == ArmorType.Armor2) {
			id = 1;
		} else if (type == ArmorType.Armor3) {
			id = 2;
		} else if (type == ArmorType.Armor4) {
			id = 3;
		} else if (type == ArmorType.Armor5) {
			id = 4;
		}
		return id;

	}

	/// <summary>
	/// The tens digit picks the family and the units digit the tier: 1-5 are Enemies1-5, 11-15
	/// Sniper1-5, 21-25 Grenadier1-5. For example, 23 gives Grenadier3. Gaps such as 0, 6-10 or
	/// 16-20 fall through to Enemies1.
	/// </summary>
	public static EnemieType IntToType(int id){
		if (id == 1) {
			return EnemieType.Enemies1;
		} else if (id == 2) {
			return EnemieType.Enemies2;
		} else if (id == 3) {
			return EnemieType.Enemies3;
		} else if (id == 4) {
			return EnemieType.Enemies4;
		} else if (id == 5) {
			return EnemieType.Enemies5;

		} else if (id == 11) {
			return EnemieType.Sniper1;
		} else if (id == 12) {
			return EnemieType.Sniper2;
		} else if (id == 13) {
			return EnemieType.Sniper3;
		} else if (id == 14) {
			return EnemieType.Sniper4;
		} else if (id == 15) {
			return EnemieType.Sniper5;

		} else if (id == 21) {
			return EnemieType.Grenadier1;
		} else if (id == 22) {
			return EnemieType.Grenadier2;
		} else if (id == 23) {
			return EnemieType.Grenadier3;
		} else if (id == 24) {
			return EnemieType.Grenadier4;
		} else if (id == 25) {
			return EnemieType.Grenadier5;
		}

		return EnemieType.Enemies1;

	}
}
