/*
 * In-game HUD controller: finds its child widgets by name at Start, shows the player's speed and
 * kill count with tweens, and drives the pause and end-of-game panels. Pausing shows the mark
 * overlay and pause panel and deactivates the player and its trail; PauseFace reads the public
 * player, mark and roleFunction fields to undo this, so Start must run before Continue is pressed.
 * Background audio is turned off when the musicSound preference is zero.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ViewFace : MonoBehaviour
{
    UILabel curSpeedLabel;
    TweenScale speedTweenScale;
    TweenAlpha speedTweenAlpha;

    UIButton pauseBtn;
    public GameObject player;
    GameObject pauseFace;
    public GameObject mark;
    public RoleFunction roleFunction;

    GameObject accountFace;
    TweenScale accountTweenScale;

    UILabel killCountLabel;
    TweenAlpha killTweenAlpha;
    TweenPosition killTweenPos;
    TweenScale killScale;

    // Use this for initialization
    AudioSource bgAudio;
    void Start()
    {
        curSpeedLabel = transform.Find("curSpeedLabel").GetComponent<UILabel>();
        speedTweenScale = curSpeedLabel.GetComponent<TweenScale>();
        speedTweenAlpha = curSpeedLabel.GetComponent<TweenAlpha>();
        mark = transform.Find("mark").gameObject;

        pauseBtn = transform.Find("pauseBtn").GetComponent<UIButton>();
        pauseBtn.onClick.Add(new EventDelegate(this, "OnPauseClick"));
        pauseFace = transform.Find("pauseFace").gameObject;

        player = transform.parent.Find("player").gameObject;
        roleFunction = player.GetComponent<RoleFunction>();

        accountFace = transform.Find("accountFace").gameObject;
        accountTweenScale = accountFace.GetComponent<TweenScale>();
        // Starting at zero scale keeps the result panel hidden until ShowAccountFace plays its
        // scale tween.
        accountFace.transform.localScale = new Vector3(0f, 0f, 1f);

        killCountLabel = transform.Find("killCountLabel").GetComponent<UILabel>();
        killTweenAlpha = killCountLabel.GetComponent<TweenAlpha>();
        killTweenPos = killCountLabel.GetComponent<TweenPosition>();
        killScale = killCountLabel.GetComponent<TweenScale>();

        bgAudio = GetComponent<AudioSource>();
        // GetInt returns 0 for a missing key, so music stays off until the preference is saved as
        // nonzero.
        if (PlayerPrefs.GetInt("musicSound") == 0)
        {
            bgAudio.enabled = false;
        }
    }

    public void ShowCurSpeed(float curSpeed)
    {
        // Speed is shown ten times larger with two decimals, e.g. 0.35 becomes "3.50m/s".
        curSpeedLabel.text = (curSpeed * 10).ToString("f2") + "m/s";
    }

    public void ShowSpeedScale_PlayForward()
    {
        speedTweenScale.PlayForward();
    }
    public IEnumerator ShowSpeedScale_PlayReverse()
    {
        // Waits one forward-tween duration so the reverse starts after the grow finishes; callers
        // must run it with StartCoroutine.
        yield return new WaitForSeconds(speedTweenScale.duration);
        speedTweenScale.PlayReverse();
    }

    public void ShowSpeedAlpha_PlayForward()
    {
        speedTweenAlpha.PlayForward();
    }

    public IEnumerator ShowSpeedAlpha_PlayReverse()
    {
        yield return new WaitForSeconds(speedTweenAlpha.duration);
        speedTweenAlpha.PlayReverse();
    }

    void OnPauseClick()
    {
        MenuFace.MusicManager(pauseBtn);
        mark.SetActive(true);
        pauseFace.SetActive(true);
        player.SetActive(false);
        roleFunction.trail.gameObject.SetActive(false);
    }

    public void ShowAccountFace()
    {
        mark.gameObject.SetActive(true);
        accountFace.SetActive(true);
        accountTweenScale.PlayForward();
    }

    public void ShowKillLabel(int killCount)
    {
        killCountLabel.text = "x " + killCount.ToString();
        // Rewinding first lets a new kill restart the pop animation even while the previous one is
        // still playing.
        killTweenAlpha.ResetToBeginning();
        killTweenPos.ResetToBeginning();
        killScale.ResetToBeginning();
        killCountLabel.enabled = true;
        killTweenAlpha.PlayForward();
        killTweenPos.PlayForward();
        killScale.PlayForward();
        StartCoroutine(HideKillLabel());
    }


    IEnumerator HideKillLabel()
    {
        // Hides the label once the position tween's duration has elapsed.
        yield return new WaitForSeconds(killTweenPos.duration);
        killCountLabel.enabled = false;
    }



}
