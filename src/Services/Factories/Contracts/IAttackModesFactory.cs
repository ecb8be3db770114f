/*
 * Builds the melee and ranged modes for a character from its transform and player static data.
 * Their other constructor dependencies are not parameters here.
 */
using Source.Components.Character;
using Source.Components.Combat.AttackModes;
using Source.StaticData;

namespace Source.Services.Factories.Contracts
{
    public interface IAttackModesFactory
    {
        MeleeAttackMode CreateMelee(CharacterTransform characterTransform, PlayerStaticData staticData);
        RangedAttackMode CreateRanged(CharacterTransform characterTransform, PlayerStaticData staticData);
    }
}
