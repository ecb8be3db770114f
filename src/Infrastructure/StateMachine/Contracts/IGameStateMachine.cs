/*
 * Disposable state machine entered by state type, as StartGameButton does.
 */
using System;
using Source.Infrastructure.StateMachine.States.Contracts;

namespace Source.Infrastructure.StateMachine.Contracts
{
    public interface IGameStateMachine : IDisposable
    {
        void Enter<TState>()
            where TState : IGameState;
    }
}
