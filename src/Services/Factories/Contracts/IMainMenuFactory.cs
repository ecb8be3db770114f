/*
 * Creates the main menu, returning nothing.
 */
namespace Source.Services.Factories.Contracts
{
    public interface IMainMenuFactory
    {
        void Create();
    }
}
