/*
 * Named sets of movement modules; only Player is defined.
 */
namespace Source.Data
{
    public enum MovementModulesSet
    {
        Player = 0,
    }
}
