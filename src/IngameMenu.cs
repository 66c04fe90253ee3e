/*
 * Escape toggles a pause overlay: showing it sets Time.timeScale to 0, hiding it restores 1, and
 * isMenuActive records which state is current.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class IngameMenu : MonoBehaviour
{
    public bool isMenuActive;
    public GameObject menuOverlay;
    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if (isMenuActive == false)
            {
                ShowMenu();
            }
            else
            {
                HideMenu();
            }
        }
    }
    /// <summary>
    /// Restores timeScale before loading build index 0, since timeScale is global and a paused
    /// value would carry into the next scene.
    /// </summary>
    public void OnMenu()
    {
        Time.timeScale = 1;
        SceneManager.LoadScene(sceneBuildIndex: 0);
    }
    private void ShowMenu()
    {
        menuOverlay.SetActive(true);
        isMenuActive = true;
        Time.timeScale = 0;
    }
    private void HideMenu()
    {
        menuOverlay.SetActive(false);
        isMenuActive = false;
        Time.timeScale = 1;
    }
}
