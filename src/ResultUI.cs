/*
 * Runs the end-of-round result panel. Show turns on the black panel and starts InitCoroutine. The
 * coroutine counts the score up, records a new best, pops both score texts, may show an
 * interstitial, reports to the leaderboard and achievements, and may open the rate-us prompt. Each
 * button plays buttonEffect first and acts in its callback; Rockets, Retry and Home call Hide
 * before switching screens.
 */
using Percent;
using Percent.Event;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ResultUI : MonoBehaviour
{
    [SerializeField]
    private Text currentScoreText;
    [SerializeField]
    private Text bestScoreText;
    [SerializeField]
    private AnimationCurve scoreAnimCurve;
    [SerializeField]
    private AnimationCurve bestScoreAnimCurve;
    [SerializeField]
    private UIButtonEffect buttonEffect;
    [SerializeField]
    private GameObject backPanelObject;
    [SerializeField]
    private GameObject facebookImageObject;
    [SerializeField]
    private GameObject facebookGlowImageObject;
    [SerializeField]
    private GameObject youtubeImageObject;
    [SerializeField]
    private GameObject youtubeGlowImageObject;
    [SerializeField]
    private Text doubleGoldText;
    [SerializeField]
    private GameObject doubleGoldButtonObject;
    /// <summary>
    /// Captured in Awake from the best text; both score texts return to this scale after their pop
    /// animation.
    /// </summary>
    private Vector3 startScale;
    private Color startColor;

    private void Awake()
    {
        startScale = bestScoreText.transform.localScale;
        startColor = bestScoreText.color;
    }

    public void OnRocketsButton()
    {
        buttonEffect.Show(() => {
            Hide();
            GameManager.Instance.Clear();
            GUIManager.Instance.ShowShop();
        });
    }

    public void OnRetryButton()
    {
        buttonEffect.Show(() => {
            Hide();
            GameManager.Instance.Init();
            GUIManager.Instance.ActiveGameUI(true);
        });
    }

    public void OnHomeButton()
    {
        buttonEffect.Show(() => {
            Hide();
            GameManager.Instance.Clear();
            GUIManager.Instance.ShowMainTitle();
        });
    }

    public void OnDoubleAdsButton()
    {
        buttonEffect.Show(() => {
            ADManager.Instance.ShowRewardedVideo(() => {
                PercentTracker tracker = gameObject.AddComponent<PercentTracker>();
                tracker.triggerSeeAdsReward();
                GAManager.Instance.analytics.LogEvent ("광고",  "광고",  "더블코인", 1);
				// Grants the round's gold once more. With doubleCoin on, it adds half of SaveGold
				// (SaveGold 100 adds 50); otherwise it adds the full SaveGold. The cast truncates,
				// so SaveGold 7 with doubleCoin adds 3.
				UserDataManager.Instance.AddGold(UserDataManager.Instance.doubleCoin == true? (int)(GameManager.Instance.SaveGold* 0.5f) : GameManager.Instance.SaveGold);		//광고본 값
                // Hiding the button limits the reward to one video per result screen, until
                // InitCoroutine shows the button again.
                doubleGoldButtonObject.SetActive(false);
            });
        });
    }

    public void OnFacebookButton()
    {
        Application.OpenURL(Startup.Instance.facebookLink);
    }

    public void OnYoutubeButton()
    {
		Application.OpenURL (Startup.Instance.youtubeLink);
    }

    public void OnRankingButton()
    {
        SocialPlatformManager.Instance.ShowLeaderBoard("Ranking");
    }

    public void OnAchieveButton()
    {
        SocialPlatformManager.Instance.ShowAchivements();
    }

    public void OnRateButton()
    {
        Application.OpenURL("market://details?id=com.example.fliptherocket");
    }

    public IEnumerator InitCoroutine()
    {
        // Resets the panel on every opening, since the same object is reused across rounds.
        doubleGoldButtonObject.SetActive(true);
        doubleGoldText.text = GameManager.Instance.SaveGold.ToString();
        facebookImageObject.SetActive(true);
        youtubeImageObject.SetActive(true);
        facebookGlowImageObject.SetActive(false);
        youtubeGlowImageObject.SetActive(false);

        // Integer Random.Range excludes its upper bound, so this is 0 or 1, and exactly one of the
        // two social icons gets its glow version.
        int random = UnityEngine.Random.Range(0, 2);
        if (random == 0)
        {
            facebookImageObject.SetActive(false);
            facebookGlowImageObject.SetActive(true);
        }
        else
        {
            youtubeImageObject.SetActive(false);
            youtubeGlowImageObject.SetActive(true);
        }
        backPanelObject.SetActive(true);
        // Both texts start dimmed at 60% alpha; the pop animation later fades them in from
        // transparent to this color.
        currentScoreText.color = new Color(1, 1, 1, 0.6f);
        bestScoreText.color = new Color(1, 1, 1, 0.6f);
        MyHelper.Instance.WaitCallEvent(0.6f, () => {
            SoundManager.Instance.Play("gameovertext_ui_text_appear_scroll_effect_01");
        });
        currentScoreText.text = "0";
        bestScoreText.text = "BEST " + UserDataManager.Instance.UserBestScore;
        yield return new WaitForSeconds(0.5f);
        float time = 0.0f;
        while (time <= 1)
        {
            // Dividing by 0.5 makes time run from 0 to just past 1 in about half a second; at 60
            // frames per second it grows by about 0.033 per frame.
            time += Time.deltaTime / 0.5f;
            // The curve maps time to a fraction of the score, and the cast truncates, which is why
            // the exact score is written again after the loop.
            int score = (int)Mathf.Lerp(0f, GameManager.Instance.GetScore(), scoreAnimCurve.Evaluate(time));
            currentScoreText.text = score.ToString();
            yield return null;
        }
        currentScoreText.text = GameManager.Instance.GetScore().ToString();
        // A new best is stored and saved before the pop animation, so the check inside that
        // animation sees best equal to score.
        if (UserDataManager.Instance.UserBestScore < GameManager.Instance.GetScore())
        {
            UserDataManager.Instance.UserBestScore = GameManager.Instance.GetScore();
            bestScoreText.text = "BEST " + UserDataManager.Instance.UserBestScore;
            UserDataManager.Instance.SaveData();
        }
        // LerpUnclamped lets curve values outside 0 to 1 overshoot, so the text can bounce past
        // its normal size on the way down from 1.5 times it.
        Vector3 endScale = startScale * 1.5f;
        // This local takes the dimmed 60% color set earlier, not the color captured in Awake.
        Color startColor = bestScoreText.color;
        time = 0;
        while (time <= 1)
        {
            time += Time.deltaTime / 0.3f;
            currentScoreText.transform.localScale = Vector3.LerpUnclamped(endScale, startScale, bestScoreAnimCurve.Evaluate(time));
            currentScoreText.color = Color.Lerp(new Color(1, 1, 1, 0), startColor, bestScoreAnimCurve.Evaluate(time));
            // True on a new best or a tie. With best 40 and score 55, best becomes 55 and 55 <= 55
            // holds, so the best text pops too; score 30 leaves it still.
            if (UserDataManager.Instance.UserBestScore <= GameManager.Instance.GetScore())
            {
                bestScoreText.transform.localScale = Vector3.LerpUnclamped(endScale, startScale, bestScoreAnimCurve.Evaluate(time));
                bestScoreText.color = Color.Lerp(new Color(1, 1, 1, 0), startColor, bestScoreAnimCurve.Evaluate(time));
            }
            yield return null;
        }
        currentScoreText.transform.localScale = startScale;
        bestScoreText.transform.localScale = startScale;
        currentScoreText.color = startColor;
        bestScoreText.color = startColor;
        if (!UserDataManager.Instance.NoAds && CrossPromotion.isInterstitialShowable())
        {
            PercentTracker tracker = gameObject.AddComponent<PercentTracker>();
            tracker.triggerSeeAdsInterstitial();
            ADManager.Instance.ShowInterstitialAd();
            CrossPromotion.reportShowInterstitial();
        }
        SocialPlatformManager.Instance.ReportLeaderBoardScore("Ranking", UserDataManager.Instance.UserBestScore);
        // Achievement indexes 0 to 4 each get the best score as their progress.
        for (int i = 0; i < 5; i++)
        {
            SocialPlatformManager.Instance.ReportAchievementProgress(i, UserDataManager.Instance.UserBestScore);
        }

        yield return new WaitForSeconds(0.5f);
        backPanelObject.SetActive(false);
        UserDataManager.Instance.GamePlayCount++;
        // The rate-us prompt opens once, on the first result screen at or after the fifth play;
        // IsRateUs is saved so the prompt is not shown again.
        if (UserDataManager.Instance.GamePlayCount >= 5 && !UserDataManager.Instance.IsRateUs)
        {
            UserDataManager.Instance.IsRateUs = true;
            GUIManager.Instance.ShowRateUs();
            UserDataManager.Instance.SaveData();
        }
        UserDataManager.Instance.SaveData();
    }

    public void Show()
    {
        GUIManager.Instance.SetBlackPanel(true);
        gameObject.SetActive(true);
        // The panel must be active before StartCoroutine, which Unity refuses on an inactive
        // object.
        StartCoroutine(InitCoroutine());
    }

    public void Hide()
    {
        GUIManager.Instance.SetBlackPanel(false);
        gameObject.SetActive(false);
        buttonEffect.SetAlpha(0);
    }
}
