using UnityEngine;

public partial class Scenes : MonoBehaviour
{
    public BaseScene[] ScenePrefabs;

    // The loaded scene of type T, else a new copy of its prefab; each scene's Init decides its view.
    public void ShowScene<T>() where T : BaseScene
    {
        T scene = FindObjectOfType<T>();
        if (scene == null)
        {
            foreach (BaseScene prefab in ScenePrefabs)
            {
                if (prefab is T)
                {
                    scene = (T)Instantiate(prefab, transform);
                    break;
                }
            }
        }
        // When no scene of type T is loaded, ScenePrefabs must hold a prefab of type T, or scene
        // is null here.
        scene.Init();
    }
}
