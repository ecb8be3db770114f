/*
 * Runs a movement-module build through a single Construct call.
 */
namespace Source.Services.Factories.Movement.Contracts
{
    public interface IMovementModulesDirector
    {
        void Construct();
    }
}
