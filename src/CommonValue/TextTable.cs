/*
 * Holds the game's fixed display text as parallel string arrays, one per text group and language,
 * with the suffix naming the language (en, kr, jp, cn, tw). Within a group every language array
 * keeps the same order, so one index picks the same entry in each translation. Nothing here
 * chooses a language; callers pick the array and index into it. All fields are public static and
 * not readonly, so any code can replace or edit an array and every reader sees the change for the
 * rest of the run.
 */
using UnityEngine;

namespace CommonValue
{
    public static class TextTable
    {
        /// <summary>
        /// Item names come in English only; their order (shield, potion, fire, thunder) is the
        /// order the item shop and mileage reward arrays reuse, so index 2 here matches the fire
        /// entry in itemShop_ItemDescription_en.
        /// </summary>
        public static string[] itemName_Title = { "SHIELD", "POTION", "FIRE", "THUNDER" };
        /// <summary>
        /// Three dragon upgrades; each index lines up with the matching dragonUpgradeName_Desc_*
        /// entry, e.g. index 1 pairs the EXP sync title with the extra-EXP description.
        /// </summary>
        public static string[] dragonUpgradeName_Title = { "DRAGON ATTACK UP" , "DRAGON EXP SYNC UP", "DRAGON SUB WEAPON UP"};
        /// <summary>
        /// Three upgrades for ME in the same order as the meUpgradeName_Desc_* arrays: weapon, SP,
        /// armor.
        /// </summary>
        public static string[] meUpgradeName_Title = { "ME WEAPON UP", "ME SP UP", "ME ARMOR UP" };

        /// <summary>
        /// Each description array below keeps three entries in title order; adding an upgrade means
        /// adding a string to every language array, or an index valid in one language goes out of
        /// range in another.
        /// </summary>
        public static string[] dragonUpgradeName_Desc_en = { "Dragon's attack damage increases", "Dragon will get extra EXP from ME's EXP", "Dragon's sub weapon fires more and faster" };
        public static string[] dragonUpgradeName_Desc_kr = { "용의 공격력이 상승합니다", 
                                                             "용이 추가로 나의 경험치 일부를 획득합니다.",
                                                             "용의 보조무기를 업그레이드합니다."};
        public static string[] dragonUpgradeName_Desc_jp = { "ドラゴンの攻撃力が上昇します。",
                                                                        "ドラゴンが僕の経験値の一部を追加で獲得します。",
                                                                        "ドラゴンの補助武器をアップグレードします。" };
        public static string[] dragonUpgradeName_Desc_cn = { "提升龙的攻击力。", "龙获得额外经验值。", "升级龙的副武器。"};
        public static string[] dragonUpgradeName_Desc_tw = { "提升龍的攻擊力。", "龍獲得額外經驗值。", "升級龍的副武器。" };
        /// <summary>
        /// Pairs with meUpgradeName_Title by index: 0 weapon damage, 1 max SP, 2 damage taken.
        /// </summary>
        public static string[] meUpgradeName_Desc_en = { "Me's weapon damage increases", "Me's max SP increases", "Me receive damage less" };
        public static string[] meUpgradeName_Desc_kr = { "나의 무기공격력이 상승합니다.",
                                                         "나의 최대SP가 상승합니다.",
                                                         "나의 방어력이 상승합니다."};
        public static string[] meUpgradeName_Desc_jp = { "僕の武器攻撃力が上昇します。",
                                                         "僕の最大SPが上昇します。",
                                                         "僕の防御力が上昇します。"};
        public static string[] meUpgradeName_Desc_cn = { "提升你的武器攻击力。",
                                                         "提升你的最大SP值。",
                                                         "提升你的防御力。"};

        public static string[] meUpgradeName_Desc_tw = { "提升妳的武器攻擊力。",
                                                         "提升妳的最大SP值。",
                                                         "提升妳的防禦力。" };



        /// <summary>
        /// Shop descriptions hold five entries, one more than itemName_Title: indices 0 to 3 follow
        /// the item order and index 4 describes the random boost purchase, which has no entry in
        /// itemName_Title.
        /// </summary>
        public static string[] itemShop_ItemDescription_en = {
            "Shield : protect from obstacles 1 time",
            "Potion : increase HP max",
            "Fire : upgrade Dragon's attack at this time",
            "Thunder : upgrade ME's weapon at this time",
            "Boost Get : Get a boost randomly" };
        public static string[] itemShop_ItemDescription_kr = { "방패 : 장애물로부터 1회 방어합니다." ,
                                                                            "물약 : 나의 최대HP가 상승합니다.",
                                                                            "불꽃 : 용이 추가공격력을 얻습니다.",
                                                                            "번개 : 나의 공격력이 추가로 상승합니다.",
                                                                            "부스터 : 랜덤으로 부스터를 얻습니다."};
        public static string[] itemShop_ItemDescription_jp = { "シールド：障害物からドラゴンを１回守ります。",
                                                                        "ポーション：僕の最大HPが上昇します。",
                                                                        "炎：ドラゴンが追加攻撃力を得します。",
                                                                        "雷：僕が追加攻撃力を得します。",
                                                                        "ブースト：ランダムでブーストを獲得します。" };
        public static string[] itemShop_ItemDescription_cn = { "盾牌：守护一次障碍物碰撞。" ,
                                                                             "药水：提升你的最大HP值。",
                                                                             "火花：龙获得额外攻击力。",
                                                                             "闪电：你获得额外攻击力。",
                                                                             "增益效果：随机获得增益效果。" };
        public static string[] itemShop_ItemDescription_tw = { "盾牌：守護壹次障礙物碰撞。",
                                                                             "藥水：提升妳的最大HP值。",
                                                                             "火花：龍獲得額外攻擊力。",
                                                                             "閃電：妳獲得額外攻擊力。",
                                                                             "增益效果：隨機獲得增益效果。"};

        /// <summary>
        /// Boost descriptions hold three entries, each a 20% bonus for the next run only: dragon
        /// EXP, ME EXP, then gems.
        /// </summary>
        public static string[] itemShop_BoostDescription_en = { "Earn +20% EXP for Dragon next run",
                                                                             "Earn +20% EXP for Me next run",
                                                                             "Earn +20% Gem next run" };
        public static string[] itemShop_BoostDescription_kr = { "다음번 비행에서 용의 경험치를 20% 추가 획득합니다.",
                                                                             "다음번 비행에서 나의 경험치를 20% 추가 획득합니다.",
                                                                             "다음번 비행에서 젬을 20% 추가 획득합니다."};
        public static string[] itemShop_BoostDescription_jp = { "次の飛行でドラゴンの経験値を２０％追加獲得します",
                                                                             "次の飛行で僕の経験値を２０％追加獲得します",
                                                                             "次の飛行でジェムをを２０％追加獲得します"};
        public static string[] itemShop_BoostDescription_cn = { "下次飞行中龙获得20%额外经验值。",
                                                                             "下次飞行中你获得20%额外经验值。",
                                                                             "下次飞行中获得20%额外宝石。"};
        public static string[] itemShop_BoostDescription_tw = { "下次飛行中龍獲得20%額外經驗值。",
                                                                             "下次飛行中妳獲得20%額外經驗值。",
                                                                             "下次飛行中獲得20%額外寶石。"};


        /// <summary>
        /// Mileage reward messages hold seven entries: indices 0 to 2 are gem rewards of 50, 100
        /// and 200, and indices 3 to 6 are the four items in itemName_Title order, so item i maps
        /// to index i + 3 (fire, item 2, is index 5).
        /// </summary>
        public static string[] mileagePopup_Desc_en = {
            "You got 50 gems",
            "You got 100 gems",
            "You got 200gems",
            "You got Shield item",
            "You got Potion item",
            "You got Fire item",
            "You got Thunder item"
        };

        public static string[] mileagePopup_Desc_kr = {
            "젬 50개를 얻었습니다.",
            "젬 100개를 얻었습니다.",
            "젬 200개를 얻었습니다.",
            "방패 아이템을 얻었습니다.",
            "물약 아이템을 얻었습니다.",
            "불꽃 아이템을 얻었습니다.",
            "번개 아이템을 얻었습니다."
        };

        public static string[] mileagePopup_Desc_jp = {
            "ジェム５０個獲得しました。",
            "ジェム１００個獲得しました。",
            "ジェム２００個獲得しました。",
            "シールドを獲得しました。",
            "ポーションを獲得しました。",
            "炎を獲得しました。",
            "雷を獲得しました。"
        };

        public static string[] mileagePopup_Desc_cn = {
            "获得50个宝石。",
            "获得100个宝石。",
            "获得200个宝石。",
            "获得盾牌。",
            "获得药水。",
            "获得火花。",
            "获得闪电。"
        };

        public static string[] mileagePopup_Desc_tw = {
            "獲得50個寶石。",
            "獲得100個寶石。",
            "獲得200個寶石。",
            "獲得盾牌。",
            "獲得藥水。",
            "獲得火花。",
            "獲得閃電。"
        };


        /// <summary>
        /// Lobby event messages hold six entries in every language, with the fourth blank in each,
        /// so indices 4 and 5 point at the stage 1 and stage 2 boss time attack unlocks in all
        /// translations.
        /// </summary>
        public static string[] lobbyEventPopup_Desc_en = { 
            "Dragon can defend from obstacle one more",
            "Me's HP increased",
            "You can go to stage 2 now!" ,
            "",
            "Stage 1 Boss Time Attack Unlocked!",
            "Stage 2 Boss Time Attack Unlocked!"
        };

        public static string[] lobbyEventPopup_Desc_kr = { 
            "장애물로부터 용이 한번 더 버틸 수 있습니다.",
            "나의 최대HP가 상승합니다.",
            "이제 2스테이지를 갈 수 있습니다!",
            "",
            "스테이지 1 보스 타임어택이 가능합니다!",
            "스테이지 2 보스 타임어택이 가능합니다!"
        };
        public static string[] lobbyEventPopup_Desc_jp = { 
            "障害物からドラゴンがもう１回防御できます。",
            "僕の最大HPが上昇します。",
            "今から２ステージに行けます。",
            "",
            "ステージ１のボースタイムアタックができます。",
            "ステージ２のボースタイムアタックができます。"
        };
        public static string[] lobbyEventPopup_Desc_cn = { 
            "龙可以再抵挡一次障碍物的碰撞。" ,
            "提高你的最大HP值。" ,
            "你可以挑战第2关了！" ,
            "",
            "第一关BOSS竞速模式开放。",
            "第二关BOSS竞速模式开放。"
        };
        public static string[] lobbyEventPopup_Desc_tw = { 
            "龍可以再抵擋壹次障礙物的碰撞。" ,
            "提高妳的最大HP值。" ,
            "妳可以挑戰第2關了！" ,
            "",
            "第壹關BOSS競速模式開放。",
            "第二關BOSS競速模式開放。"
        };
    }
}
