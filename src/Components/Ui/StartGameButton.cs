/*
 * Button that starts the game by entering LoadLaboratorySceneState through the injected state
 * machine. Initialize attaches the click listener, and Construct must have run before any click.
 */
using System;
using Source.Infrastructure.StateMachine.Contracts;
using Source.Infrastructure.StateMachine.States;
using UnityEngine;
using UnityEngine.UI;
using VContainer;

namespace Source.Components.Ui
{
    public class StartGameButton : MonoBehaviour
    {
        [SerializeField] private Button _button;

        private IGameStateMachine _gameStateMachine;

        [Inject]
        private void Construct(IGameStateMachine gameStateMachine) =>
            _gameStateMachine = gameStateMachine ?? throw new ArgumentNullException(nameof(gameStateMachine));

        public void Initialize()
        {
            AddButtonClickListener();
        }

        private void AddButtonClickListener() =>
            _button.onClick.AddListener(OnClick);

        private void RemoveButtonClickListener() =>
            _button.onClick.RemoveListener(OnClick);

        private void OnClick()
        {
            // Disabling the button and removing the listener before the transition makes the click
            // act only once.
            _button.interactable = false;
            RemoveButtonClickListener();
            _gameStateMachine.Enter<LoadLaboratorySceneState>();
        }
    }
}
