/*
 * Scene names for loading. MainMenu comes from nameof, so it is "MainMenu" without the Scene
 * suffix the others carry.
 */
namespace Source.Services.SceneManagement.Constants
{
    public static class SceneNames
    {
        public const string Bootstrap = "BootstrapScene";
        public const string MainMenu = nameof(MainMenu);
        public const string Laboratory = "LaboratoryScene";
        public const string Test = "TestScene";
    }
}
