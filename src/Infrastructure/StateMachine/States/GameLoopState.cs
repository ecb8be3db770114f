/*
 * Final state after the laboratory loads. Entering it enables input through the input service;
 * Exit does nothing, so input stays enabled after a switch away.
 */
using System;
using Source.Infrastructure.StateMachine.States.Contracts;
using Source.Services.Input.Contracts;

namespace Source.Infrastructure.StateMachine.States
{
    public class GameLoopState : IGameState
    {
        private readonly IInputService _inputService;
        
        public GameLoopState(
            IInputService inputService)
        {
            _inputService = inputService ?? throw new ArgumentNullException(nameof(inputService));
        }
        
        public void Enter()
        {
            _inputService.Enable();
        }

        public void Exit()
        {
        }
    }
}
