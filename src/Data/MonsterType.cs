/*
 * Enemy kinds, used as the key for IEnemyStaticDataService.GetForMonster.
 */
namespace Source.Data
{
    public enum MonsterType
    {
        FastRobot = 0,
    }
}
