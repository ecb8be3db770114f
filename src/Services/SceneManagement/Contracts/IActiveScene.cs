/*
 * Settable name of the scene treated as active.
 */
namespace Source.Services.SceneManagement.Contracts
{
    public interface IActiveScene
    {
        string Name { get; set; }
    }
}
