/*
 * A game state with enter and exit hooks for the state machine.
 */
namespace Source.Infrastructure.StateMachine.States.Contracts
{
    public interface IGameState
    {
        void Enter();
        void Exit();
    }
}
