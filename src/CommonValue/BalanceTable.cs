using CodeStage.AntiCheat.ObscuredTypes;

namespace CommonValue
{
	public static class BalanceTable
	{		
		/// <summary>
		/// 현재 레벨에 도달하는데 필요한 경험치 목록
		/// </summary>
		public static ObscuredInt[] needDragonEXP = 
		{
			0,
			100,
			500,
			3000,
			20000,
			38000,
			90000,
			200000,
			999999
		};

		/// <summary>
		/// 현재 레벨에 도달하는데 필요한 경험치 목록
		/// </summary>
		public static ObscuredInt[] needMeEXP = 
		{
			0,
			300,
			2000,
			7000,
			30000,
			49000,
			50000,
			150000,
			999999
		};
		/// <summary>
		/// 해당 레벨에서 Me의 체력 목록
		/// </summary>
		public static ObscuredFloat[] me01MaxHP = 
		{
			0,
			6f,
			9f,
			12f,
			15f,
			18f
		};

		/// <summary>
		/// 해당 레벨에서 Me의 정신력 목록
		/// </summary>
		public static ObscuredFloat[] me01MaxSP = 
		{
			 100f,
			 120f,
			 140f,
			 160f,
			 180f,
			 200f
		};

		/// <summary>
		/// 해당 레벨에서 Me의 정신력 회복 계수 목록
		/// </summary>
		public static ObscuredFloat[] me01SPMultiplyRate = 
		{
			0f,
			.03f,
			.06f,
			.09f,
			.12f,
			.15f
		};

		/// <summary>
		/// 해당 레벨에서 Me의 자동회복 계수 목록
		/// </summary>
		public static ObscuredFloat[] me01AP = 
		{
			0f,
			.03f,
			.06f,
			.09f,
			.12f,
			.15f
		};

		/// <summary>
		/// 드래곤 스킬을 사용하는데 필요한 정신력<br/>
		/// 0, 1, 2, 3, 4, 5 레벨 공통
		/// </summary>
		public static ObscuredFloat needSP_Dragon01Skill = 20f;

		/// <summary>
		/// 해당 레벨에서 Dragon의 최대 체력 목록 즉, 생존 가능 횟수
		/// </summary>
		public static ObscuredInt[] dragon01MaxLife = 
		{
			0,
			0,
			1,
			2,
			3,
			4
		};

		/// <summary>
		/// 해당 레벨에서 습득하는 경험치 배율 목록<br/>
		/// 아이템 사용 배율은 별도 (현재 50%)
		/// </summary>
		public static ObscuredFloat[] dragon01EXPExchangeRate =
		{
			.08f,
			.12f,
			.15f,
			.18f,
			.21f,
			.25f
		};

		/// <summary>
		/// 드래곤이 유도탄을 발사 할 수 있는 최대주기<br/>
		/// 	> 0 레벨에서는 연사하지 못 하도록 큰 값으로 표기
		/// </summary>
		public static ObscuredFloat[] dragon01SubBulletShotDelay = 
		{
			99.99f,
			3.5f,
			3.25f,
			3f,
			2.75f,
			2.5f
		};

		/// <summary>
		/// 드래곤이 공격을 할 수 있는 최대 주기
		/// </summary>
		public static ObscuredFloat dragon01SkillShotDelay = .18f;

		/// <summary>
		/// 드래곤의 레벨에 따른 Me 근접공격 수식어 목록
		/// </summary>
		public static ObscuredFloat[] me01MeleeAttackDamage =
		{
			0,
			3,
			4,
			5,
			6,
			7,
			8,
			9
		};

		/// <summary>
		/// 무기의 레벨에 따른 드래곤 총알의 공격력 수식어 목록
		/// </summary>
		public static ObscuredFloat[] dragon01BulletAttackDamage =
		{
			0,
			1.0f,
			1.4f,
			1.8f,
			2.2f,
			2.6f,
			3.0f,
			3.4f
		};

		/// <summary>
		/// 총알 업그레이드를 위해 필요한 젬 목록
		/// </summary>
		public static ObscuredInt[] needGem_BulletUpgrade = 
		{
			0,
			100,
			750,
			2000,
			6000,
			15000,
			40000,
			100000,
			999999
		};

		/// <summary>
		/// 무기 업그레이드에 필요한 젬 목록
		/// </summary>
		public static ObscuredInt[] needGem_WeaponUpgrade = 
		{
			0,
			150,
			500,
			1250,
			3500,
			8800,
			20000,
			50000,
			999999
		};

		public static ObscuredInt[] needGem_Me01SPUpgrade = 
		{
		    50,
            300,
            1000,
            1500,
            2500,
			999999
		};

		public static ObscuredInt[] needGem_Me01APUpgrade = 
		{
		    100,
            500,
            1500,
            3000,
            6500,
            999999
		};

		public static ObscuredInt[] needGem_Dragon01ExpRateUpgrage = 
		{
		    150,
            215,
            450,
            1000,
            2500,
            999999
		};

		public static ObscuredInt[] needGem_Dragon01SubBulletUpgrage = 
		{
		    300,
            200,
            1000,
            500,
            1500,
            999999
		};

		public static ObscuredInt maxLevel_Dragon01ATT = 7;
		public static ObscuredInt maxLevel_Dragon01DEF = 5;
		public static ObscuredInt maxLevel_Dragon01EXP = 5;
		public static ObscuredInt maxLevel_Dragon01SUB = 5;
		public static ObscuredInt maxLevel_Me01ATT = 7;
		public static ObscuredInt maxLevel_Me01DEF = 5;
		public static ObscuredInt maxLevel_Me01SP = 5;
		public static ObscuredInt maxLevel_Me01AP = 5;

		/// <summary>
		/// Continue 행동 시 요구하는 젬 목록
		/// </summary>
		public static ObscuredInt[] needGem_ContinueCount = 
		{
			100,
			200,
			300,
			9999,
			9999,
			9999
		};

		/// <summary>
		/// 최대 코니뉴 상한 값 (=3)
		/// </summary>
		public static ObscuredInt maxContinueCount = 3;

		/// <summary>
		/// 아이템 구매에 필요한 젬 목록
		/// </summary>
		public static ObscuredInt[] needGem_Item =
		{
			100,
			75,
			50,
			25
		};

		public static ObscuredFloat item_HPPlus = 5.0f;

		/// <summary>
		/// 마일리지 최대치 (* 100%)
		/// </summary>
		public static ObscuredInt maxMileage = 100;

		/// <summary>
		/// 아이템 배열 크기
		/// </summary>
		public static int maxItemIndex = 4;
	}
}
