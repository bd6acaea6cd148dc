using UnityEngine;
using UnityEngine.SceneManagement;

namespace LORVILOR
{
    /// <summary>
    /// 场景: loads a scene by name.
    /// </summary>
    public class SceneComponent : MonoBehaviour
    {
        public void LoadSceneAsync(string sceneName)
        {
            SceneManager.LoadSceneAsync(sceneName);
        }
    }
}
