/*
 * Drives the main menu's tutorial and credits overlays and the quit button. OpenTutorial shows the
 * tutorial panel from page 0, and NextPage and PreviousPage move through tutorialPages, with
 * ShowCurrentPage activating only the current page and swapping the forward button for the close
 * button on the last page.
 */
using UnityEngine;

public class MainMenuController : MonoBehaviour
{
    [Header("Tutorial")]
    public GameObject tutorialPanel;
    public GameObject[] tutorialPages;

    [Header("Credits")]
    public GameObject creditsPanel;

    [Header("Tutorial Buttons")]
    public GameObject forwardButton;
    public GameObject closeButton;

    private int currentPage = 0;

    void Start()
    {
        if (tutorialPanel != null) tutorialPanel.SetActive(false);
        if (creditsPanel != null) creditsPanel.SetActive(false);
        
    }

    // Tutorial
    public void OpenTutorial()
    {
        if (tutorialPanel != null)
            tutorialPanel.SetActive(true);

        // Reopening always restarts at the first page rather than where the player left off.
        currentPage = 0;
        ShowCurrentPage();
    }

    public void CloseTutorial()
    {
        if (tutorialPanel != null)
            tutorialPanel.SetActive(false);
    }

    public void NextPage()
    {
        // Stops at the last index, so presses beyond it do nothing; PreviousPage likewise stops at
        // 0.
        if (currentPage < tutorialPages.Length - 1)
        {
            currentPage++;
            ShowCurrentPage();
        }
    }

    public void PreviousPage()
    {
        if (currentPage > 0)
        {
            currentPage--;
            ShowCurrentPage();
        }
    }

    void ShowCurrentPage()
    {
        for (int i = 0; i < tutorialPages.Length; i++)
        {
            if (tutorialPages[i] != null)
                tutorialPages[i].SetActive(i == currentPage);
        }

        // With a single page, page 0 is already last, so only the close button shows; with no
        // pages neither page nor close is shown and forward stays visible.
        bool lastPage = currentPage == tutorialPages.Length - 1;

        if (forwardButton != null)
            forwardButton.SetActive(!lastPage);

        if (closeButton != null)
            closeButton.SetActive(lastPage);
    }

    // Credits
    public void OpenCredits()
    {
        if (creditsPanel != null)
            creditsPanel.SetActive(true);
    }

    public void CloseCredits()
    {
        if (creditsPanel != null)
            creditsPanel.SetActive(false);
    }

    // Quit
    public void QuitGame()
    {
        // Application.Quit has no effect when running inside the Unity editor.
        Application.Quit();
    }
}
