/*
 * Routes attack and mode-switch input to the player's active attack mode. Initialize takes the
 * first mode from IAttackModesService and subscribes to input, and injection through Construct
 * must have run before it. Update advances both the switch cooldown and the active mode's own
 * cooldown. A switch is allowed only once modeChangingCooldown has elapsed since the last one.
 */
using System;
using Source.Components.Combat.AttackModes.Contracts;
using Source.Services.AttackModes.Contracts;
using Source.Services.Input.Contracts;
using UnityEngine;
using VContainer;

namespace Source.Components.Player
{
    public class PlayerAttacker : MonoBehaviour
    {
        [SerializeField] private AudioClip selectSound;
        
        private IInputService _input;
        private IAttackModesService _attackModesService;

        private float _modeChangingCooldown;
        private IAttackMode _mode;
        private float _currentCooldown;

        private bool IsOnCooldown => _currentCooldown < _modeChangingCooldown;

        [Inject]
        private void Construct(IInputService input, IAttackModesService attackModesService)
        {
            _input = input ?? throw new ArgumentNullException(nameof(input));
            _attackModesService = attackModesService ?? throw new ArgumentNullException(nameof(attackModesService));
        }

        public void Initialize(float modeChangingCooldown)
        {
            if (modeChangingCooldown < 0)
                throw new ArgumentOutOfRangeException(nameof(modeChangingCooldown));

            _mode = _attackModesService.GetCurrent();

            _modeChangingCooldown = modeChangingCooldown;
            // Starting at the full value lets the first switch happen at once.
            _currentCooldown = modeChangingCooldown;

            _input.AttackPerformed += OnAttackPerformed;
            _input.SwitchedMode += OnSwitchMode;
        }

        private void OnDisable()
        {
            _input.AttackPerformed -= OnAttackPerformed;
            _input.SwitchedMode -= OnSwitchMode;
        }

        private void Update()
        {
            float deltaTime = Time.deltaTime;

            if (IsOnCooldown)
                _currentCooldown += deltaTime;

            // Only the active mode is updated, so an inactive mode's cooldown does not advance.
            // The null check covers frames before Initialize.
            _mode?.Update(deltaTime);
        }

        private void OnAttackPerformed() =>
            _mode.Attack();

        private void OnSwitchMode()
        {
            if (IsOnCooldown)
                return;

            _currentCooldown = 0;
            _mode = _attackModesService.GetNext();
            
            // The new mode's cooldown restarts, so it cannot attack until its own Cooldown passes.
            _mode.ResetCooldown();
            
            SoundFXManager.instance.PlayFX(selectSound, 0.5f);
        }
    }
}
