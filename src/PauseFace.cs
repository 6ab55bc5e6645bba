/*
 * Pause panel handlers: Continue reverses the view's pause step by hiding the mark and this panel
 * and re-enabling the player and its trail, and Back loads the Menu scene asynchronously.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class PauseFace : MonoBehaviour
{
    ViewFace viewFace;
    UIButton continueBtn;
    UIButton backBtn;

    // Use this for initialization
    void Start()
    {
        // Must sit under the ViewFace object, whose mark, player and roleFunction fields Continue
        // toggles.
        viewFace = transform.parent.GetComponent<ViewFace>();

        continueBtn = transform.Find("continueBtn").GetComponent<UIButton>();
        backBtn = transform.Find("backBtn").GetComponent<UIButton>();

        continueBtn.onClick.Add(new EventDelegate(this, "OnContinueClick"));
        backBtn.onClick.Add(new EventDelegate(this, "OnBackClick"));
    }

    void OnContinueClick()
    {
        MenuFace.MusicManager(continueBtn);
        viewFace.mark.SetActive(false);
        gameObject.SetActive(false);
        viewFace.player.SetActive(true);
        viewFace.roleFunction.trail.gameObject.SetActive(true);
    }

    void OnBackClick()
    {
        MenuFace.MusicManager(backBtn);
        SceneManager.LoadSceneAsync("Menu");
    }
}
