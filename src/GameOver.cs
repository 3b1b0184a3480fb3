/*
 * Runs the game-over screen. On start it reads the last score, highscore and coin balance saved by
 * the round, shows them with a random one of seven punch lines, sends the score event and shows
 * the banner ad. The share buttons post the last score, and Exit and Again hide the banner before
 * loading the menu or a new round.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameOver : MonoBehaviour
{
    public Text lbl_totalPoints;
    public Text lbl_lastGamePlayScore;
    public Text lbl_highscore;
    public Text lbl_punchLines;
    string[] arr_punchLines;

    private int saved_highscore;
    private int saved_lastGameScore;
    private int saved_totalPoints;

    void Start()
    {
        // These keys match those GameManager writes in saveGameData; missing keys read as 0.
        saved_highscore = PlayerPrefs.GetInt("saved_highscore");
        saved_lastGameScore = PlayerPrefs.GetInt("saved_lastGameScore");
        saved_totalPoints = PlayerPrefs.GetInt("saved_totalPoints");
        lbl_totalPoints.text = saved_totalPoints+"";
        lbl_lastGamePlayScore.text = saved_lastGameScore+"";
        lbl_highscore.text = saved_highscore+"";
        arr_punchLines = new string[7]{"Paul Newman once said “Why go out for a hamburger when you have steak at home”. Unfortunately you can’t have either.",
        "You can be imprisoned in some countries for possessing beef.", "‘No Beef’ is a very popular song in parts of India", "Chicken is no substitute for Beef.", "Governments can actually decide what you can eat.", "It’s a missed steak.",
        "This game is just the beginning. Other meats may be included."};
        setRandomTagLine();
        sendScoreRangeEvent();
        AdmobHelper.Instance.bannerAdShow(OnLayer.GAMEOVER);
	}


    private void sendScoreRangeEvent()
    {
        InfinarioHelper.Instance.trackEventScore(saved_lastGameScore, saved_highscore);
    }

    private void setRandomTagLine()
    {
        // Random.Range with int bounds excludes the upper bound, so any of the seven lines can be
        // picked.
        lbl_punchLines.text = arr_punchLines[Random.Range(0, arr_punchLines.Length)];
    }

    public void share_facebook()
    {
        AudioHandler.Instance.playButtonFx();
        SoomlaHelper.postTo_Facebook(saved_lastGameScore);
    }

    public void share_twitter()
    {
        AudioHandler.Instance.playButtonFx();
        SoomlaHelper.postTo_Twitter(saved_lastGameScore);
    }

    public void share_googlePlus()
    {
        AudioHandler.Instance.playButtonFx();
        SoomlaHelper.postTo_GooglePlus(saved_lastGameScore);
    }

    /// <summary>
    /// Hides this screen's banner layer before the next scene loads.
    /// </summary>
    public void Exit()
    {
        AudioHandler.Instance.playButtonFx();
        hideBannerAd();
        SceneLoader.LoadScene_Menu();
    }

    public void Again()
    {
        AudioHandler.Instance.playButtonFx();
        hideBannerAd();
        InfinarioHelper.Instance.trackEvent("Play again clicked.");
        SceneLoader.LoadScene_Ingame();
    }

    private void hideBannerAd()
    {
        AdmobHelper.Instance.bannerAdHide(OnLayer.GAMEOVER);
    }
}
