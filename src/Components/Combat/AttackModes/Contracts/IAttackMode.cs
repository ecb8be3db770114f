/*
 * Attack mode contract; the shown modes use Update to advance the cooldown that gates Attack.
 */
namespace Source.Components.Combat.AttackModes.Contracts
{
    public interface IAttackMode
    {
        void Update(float deltaTime);
        void Attack();
        void ResetCooldown();
    }
}
