/*
 * Receiver of a damage amount; PlayerHealth ignores the amount.
 */
namespace Source.Components.Combat.Contracts
{
    public interface IDamageable
    {
        void TakeDamage(float damage);
    }
}
