using UnityEngine;
using UnityEngine.SceneManagement;

namespace SingleSceneTemplate
{
    /// <summary>
    /// the loading scene's script: loads the scene that SessionManager.loadingSceneIndex names
    /// </summary>
    public class LoadingScreen : MonoBehaviour
    {
        void Start()
        {
            SceneManager.LoadSceneAsync(SessionManager.loadingSceneIndex.ToString());
        }
    }
}
