using UnityEngine;

namespace Example
{
    /// <summary>
    /// The scenes by build index, with the root objects each holds (the scene files are not here).
    /// </summary>
    public static class Scenes
    {
        public static void Register()
        {
            Engine.RegisterScene(0, "None", root => { });
        }
    }
}
