/*
 * Ends play when the player reaches this object, by either trigger or solid contact. It hides the
 * coin panel, shows the win panel and freezes game time.
 */
using UnityEngine;

public class WinGame : MonoBehaviour
{
    public GameObject WinPanel;
    public GameObject CoinPanel;

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.CompareTag("Player"))
        {
            CoinPanel.SetActive(false);
            WinPanel.SetActive(true);
            // With timeScale at 0, Time.deltaTime-driven movement and WaitForSeconds stop until
            // timeScale is set back.
            Time.timeScale = 0;
        }
    }

    private void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.gameObject.CompareTag("Player"))
        {
            CoinPanel.SetActive(false);
            WinPanel.SetActive(true);
            Time.timeScale = 0;
        }
    }
}
