/*
 * Holds the player's attack modes; PlayerAttacker takes GetCurrent at start and GetNext on each
 * switch.
 */
using Source.Components.Combat.AttackModes.Contracts;

namespace Source.Services.AttackModes.Contracts
{
    public interface IAttackModesService
    {
        void Initialize(params IAttackMode[] attackModes);
        
        IAttackMode GetNext();
        IAttackMode GetCurrent();
    }
}
