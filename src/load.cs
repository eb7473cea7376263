/*
 * Loads the "menu" scene on start, replacing the current scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class load : MonoBehaviour
{

    void Start()
    {

        SceneManager.LoadScene("menu", LoadSceneMode.Single);
    }

    void Update()
    {

    }

}
