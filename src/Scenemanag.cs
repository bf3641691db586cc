/*
 * Menu buttons call these methods. LoadSceene plays the Transit animator's End trigger and loads
 * the named scene after a 1.5 second coroutine wait. The other methods quit the application or
 * open web pages.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Scenemanag : MonoBehaviour
{
    public Animator Transit;

    // Update is called once per frame
    void Update()
    {
        
    }
    public void LoadSceene(string scene)
    {
        StartCoroutine(LoadAfterTransition(scene));
    }
   
    public void ExitGame()
    {
        Application.Quit();
    }

    public void Twitter()
    {
        Application.OpenURL("https://twitter.com/ExampleStudio");
    }
        public void Music()
    {
        Application.OpenURL("https://music.example/track");
    }

    IEnumerator LoadAfterTransition(string scene)
    {
        Transit.SetTrigger("End");
        // The wait lets the End animation play before the scene is replaced.
        yield return new WaitForSeconds(1.5f);
        SceneManager.LoadScene(scene);
    }
    
    
}
