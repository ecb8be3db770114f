/*
 * Holds an ordered set of attack modes and cycles through them, starting again at the first after
 * each Initialize.
 */
using JetBrains.Annotations;
using Source.Components.Combat.AttackModes;
using Source.Components.Combat.AttackModes.Contracts;
using Source.Services.AttackModes.Contracts;

namespace Source.Services.AttackModes
{
    [UsedImplicitly]
    public class AttackModesService : IAttackModesService
    {
        private IAttackMode[] _attackModes;
        private int _currentModeIndex;

        public void Initialize(params IAttackMode[] attackModes)
        {
            _attackModes = attackModes;
            _currentModeIndex = 0;
        }

        public IAttackMode GetNext()
        {
            // Pre-increment, then wrap: with two modes, index 0 becomes 1 % 2 = 1, and 1 becomes 2
            // % 2 = 0. With no modes, the modulo by zero throws.
            _currentModeIndex = ++_currentModeIndex % _attackModes.Length;
            return _attackModes[_currentModeIndex];
        }

        public IAttackMode GetCurrent() => _attackModes[_currentModeIndex];
    }
}
