/*
 * Holds one mission's settings as public fields: enemy limits and behaviour, time rules, rewards
 * and costs, recommended items, and display text. The constructor copies its arguments into
 * matching fields, and callers read or assign fields directly afterwards.
 */
using UnityEngine;

namespace MissionControler
{
    public class MissionInfo
    {
        /// <summary>
        /// The constructor does not set these enemy counts, so each stays 0 until assigned
        /// directly.
        /// </summary>
        public int totalEnemiesToKill;
        public int totalEnemiesOnMap;
        public int maxEnemiesActive;
        public int totalStandaloneEnemies;
        public AnimationEnums.EnemySpeed speed;
        public AnimationEnums.EnemyHealth health;

        public MissionType missionType;
        public MISSION_DIFFICULTY mission_difficulty;

        public int totalTime;
        public string name;
        public string missionImage;

        public bool isNavigationActive;

        public MissionTime time;
        public bool successUponTimeEnd;

        public PlayerPosition position;

        public int skullsToUnlock;
        public int cashToEarn;
        public int energyToConsume;
        public int xpToEarn;

        /// <summary>
        /// The constructor does not set guntype, enemyStartingStance, isBombDiffusionMission or
        /// isCivilianRescueLevel, so they keep their default values until assigned.
        /// </summary>
        public GunType guntype;
        /// <summary>
        /// Filled from the constructor's recommendedWeapons argument. The array reference itself is
        /// stored, so later changes to the caller's array show up here.
        /// </summary>
        public int[] recommendedItems;

        public EnemyFireRateLevel fireRate;
        public EnemyStartingStance enemyStartingStance;

        public bool isObjective;

        public bool isBombDiffusionMission;
        public bool isCivilianRescueLevel;
        public string missionDescription;

        /// <summary>
        /// DinoNames and Targets also keep the references passed in, which may be null.
        /// </summary>
        public AnimalEnums.Name[] DinoNames;
        public string[] Targets;



        /// <summary>
        /// Arguments map to fields mostly by name, with these renamings: type becomes missionType,
        /// fireRateLevel becomes fireRate, and image becomes missionImage.
        /// </summary>
        public MissionInfo(string name, int totalTime, MissionType type, AnimationEnums.EnemySpeed speed,AnimationEnums.EnemyHealth health,
            EnemyFireRateLevel fireRateLevel, bool isNavigationActive, MissionTime time, bool successUponTimeEnd,
            int skullsToUnlock, int cashToEarn, int energyToConsume, int[] recommendedWeapons, int xpToEarn, string image,bool isObjective,string missionDescription,MISSION_DIFFICULTY mission_difficulty,
            AnimalEnums.Name[] dinoNames,string[] targets
           )
        {
            this.name = name;
            this.totalTime = totalTime;
            this.missionType = type;
            this.time = time;
            this.position = position;
            this.successUponTimeEnd = successUponTimeEnd;
            this.skullsToUnlock = skullsToUnlock;
            this.cashToEarn = cashToEarn;
            this.energyToConsume = energyToConsume;
            this.recommendedItems = recommendedWeapons;
            this.speed = speed;
            this.xpToEarn = xpToEarn;
            this.missionImage = image;
            this.health = health;
            this.fireRate = fireRateLevel;
            this.missionDescription = missionDescription;
            this.mission_difficulty = mission_difficulty;
            this.isObjective = isObjective;
            this.DinoNames = dinoNames;
            this.Targets = targets;

        }
    }
}
