/*
 * Four environments, in the same order as UserPrefs.environments lists them.
 */
namespace MissionControler
{
	public enum ENVIRONMNET_ID { DUST_DAY, DUST_NIGHT, JUNGLE_DAY, JUNGLE_NIGHT }
}
