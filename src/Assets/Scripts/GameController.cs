/*
 * Button handlers. Pause freezes time by setting timeScale to 0, and every handler other than
 * Pause and Quit sets timeScale back to 1, either resuming in place or loading a named scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class GameController : MonoBehaviour
{
    public void Pause()
    {
        Time.timeScale = 0f;
    }

    public void Level1()
    {
        // timeScale is global and persists across scene loads, so it is reset first or a scene
        // opened from the pause menu would start frozen.
        Time.timeScale = 1f;
        SceneManager.LoadScene("Level1");
    }

    public void Level2()
    {
        Time.timeScale = 1f;
        SceneManager.LoadScene("Level2");
    }

    public void Level3()
    {
        Time.timeScale = 1f;
        SceneManager.LoadScene("Level3");
    }

    public void Chest()
    {
        Time.timeScale = 1f;
        SceneManager.LoadScene("OpenChest");
    }

    public void Quit()
    {
        Application.Quit();
    }

    public void Continue()
    {
        Time.timeScale = 1f;
    }

    public void MainMenu()
    {
        Time.timeScale = 1f;
        SceneManager.LoadScene("GiaoDien");
    }
}
