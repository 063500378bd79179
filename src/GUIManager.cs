/*
 * Acts as the scene-wide entry point for the game's screens. Through the static Instance, other
 * code shows or hides the title, shop, store, pause, continue, result, tutorial, bye and rate-us
 * panels. It also pushes the HUD values: gold, score, energy and booster gauges. Screen effects
 * run by setting triggers on one shared Animator. Opening the shop, store or pause panel registers
 * the matching Hide method with BackButtonManager. Hiding the shop or store calls
 * GameManager.Clear before the title returns.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GUIManager : MonoBehaviour
{
    public static GUIManager Instance;

    [SerializeField]
    private MainTitleUI mainTitleUI = null;
    [SerializeField]
    private GameObject gameUI = null;
    [SerializeField]
    private ShopUI shopUI = null;
    [SerializeField]
    private PauseUI pauseUI = null;
    [SerializeField]
    private ContinueUI continueUI = null;
    [SerializeField]
    private ResultUI resultUI = null;
    [SerializeField]
    private StoreUI storeUI = null;
    [SerializeField]
    private TutorialUI tutorialUI = null;
    [SerializeField]
    private ByeUI byeUI = null;
    [SerializeField]
    private RateUsUI RateUsUI = null;

    [SerializeField]
    private GameObject touchToFlipObject = null;

    [SerializeField]
    private BeamEnergy energyBar = null;
    [SerializeField]
    private GaugeBar normalEnergyBar = null;
    [SerializeField]
    private GameObject normalEnergyBarBack;
    [SerializeField]
    private GameObject gaugeBarObject = null;

    [SerializeField]
    private Text scoreText = null;
    [SerializeField]
    private MoneyText goldText = null;
    [SerializeField]
    private MoneyText inGameGoldText = null;

    [SerializeField]
    private Animator screenEffectImageObject = null;
    [SerializeField]
    private ParticleSystem screenBoosterEffectImageObject = null;
    [SerializeField]
    private Image textEffectImage = null;
    [SerializeField]
    private Sprite[] textEffectSprites = null;

    [SerializeField]
    private GameObject blackPanel = null;

    [SerializeField]
    private GameObject backgroundPanel = null;

    private Vector3 startGaugeBarPos;

    private void Awake()
    {
        Instance = this;
        // Saved here so the damage shake can always return the gauge to its resting spot.
        this.startGaugeBarPos = this.gaugeBarObject.transform.localPosition;
    }

    /// <summary>
    /// ショップUIの初期化
    /// </summary>
    public void InitShop()
    {
        shopUI.Init();
    }
    /// <summary>
    /// タイトルのお金をセット
    /// </summary>
    /// <param name="_value"></param>
    public void SetGold(int _value)
    {
        goldText.SetText(_value.ToString());
        inGameGoldText.SetText(_value.ToString());
    }
    /// <summary>
    /// HPの状態をセット
    /// </summary>
    /// <param name="_current"></param>
    /// <param name="_max"></param>
    public void SetEnergy(float _current, float _max)
    {
        // Both bars get the same fraction, though SetBoosterEnergy keeps only one of them shown.
        this.normalEnergyBar.SetValue(_current/_max);
        this.energyBar.SetValue(_current/_max);
        // The low-HP look switches on at 15 percent or less, so 15 of 100 sets it and 16 of 100
        // clears it.
        this.screenEffectImageObject.SetBool("nohp", (_current/_max <= 0.15f));
    }
    /// <summary>
    /// ブースターの状態をセット
    /// </summary>
    /// <param name="_boosterCount"></param>
    public void SetBoosterEnergy(int _boosterCount)
    {
        // Count 3 scales the bar by 4; any count above 4 is clamped, so 7 also scales by 5.
        _boosterCount = Mathf.Clamp(_boosterCount, 0, 4);

        // Both bars are hidden first so exactly one of them ends up visible.
        this.normalEnergyBar.gameObject.SetActive(false);
        this.energyBar.gameObject.SetActive(false);

        if(_boosterCount == 0)
        {
            this.normalEnergyBar.gameObject.SetActive(true);
            this.normalEnergyBarBack.gameObject.SetActive(true);
        }
        else
        {
            this.energyBar.SetScale(_boosterCount + 1);
            this.energyBar.gameObject.SetActive(true);
        }
    }
    /// <summary>
    /// スコアテキストのセット
    /// </summary>
    /// <param name="_value"></param>
    public void SetScore(int _value)
    {
        this.scoreText.text = _value.ToString();
    }
    /// <summary>
    /// 衝撃エフェクト
    /// </summary>
    public void SetScreenEffect()
    {
        this.screenEffectImageObject.ResetTrigger("show");
        // Resetting first drops any trigger still pending, so a repeat call fires the animation
        // once.
        this.screenEffectImageObject.SetTrigger("show");
    }
    /// <summary>
    /// ゲージ振動のダメージエフェクト
    /// </summary>
    public void SetDamageEffect()
    {
        // Stopping by name before starting keeps only one shake running at a time. A repeat hit
        // restarts the full duration from the saved position.
        StopCoroutine("DamageShakeCoroutine");
        StartCoroutine("DamageShakeCoroutine");
        this.screenEffectImageObject.ResetTrigger("damage");
        this.screenEffectImageObject.SetTrigger("damage");
    }

    private IEnumerator DamageShakeCoroutine()
    {
        float time = 0.0f;
        while(time <= 1.0f)
        {
            // Dividing by 0.3 makes the loop last about 0.3 seconds, whatever the frame rate.
            time += Time.deltaTime / 0.3f;
            // Each frame jumps to a new random offset up to 15 units from rest.
            gaugeBarObject.transform.localPosition = startGaugeBarPos + (Vector3)UnityEngine.Random.insideUnitCircle * 15.0f;
            yield return null;
        }
        gaugeBarObject.transform.localPosition = startGaugeBarPos;
    }
    /// <summary>
    /// テキストエフェクト
    /// </summary>
    /// <param name="_count"></param>
    public void SetTextEffect(int _count)
    {
        // Out-of-range counts use the nearest sprite: with 5 sprites, 9 shows index 4 and -2 shows
        // index 0.
        _count = Mathf.Clamp(_count, 0, this.textEffectSprites.Length - 1);
        textEffectImage.sprite = this.textEffectSprites[_count];
        // The Image is resized to the sprite's own pixel size, since the sprites may differ in
        // size.
        textEffectImage.SetNativeSize();
        this.screenEffectImageObject.ResetTrigger("text");
        this.screenEffectImageObject.SetTrigger("text");
    }
    /// <summary>
    /// 黒パネルを表示するか
    /// </summary>
    /// <param name="_isActive"></param>
    public void SetBlackPanel(bool _isActive)
    {
        this.blackPanel.SetActive(_isActive);
    }
    /// <summary>
    /// 画面ブースターエフェクトのセット
    /// </summary>
    /// <param name="_isActive"></param>
    /// <param name="_velY"></param>
    public void SetBoosterScreenEffect(bool _isActive, float _velY)
    {
        this.screenBoosterEffectImageObject.gameObject.SetActive(_isActive);
        // The emission rate follows the vertical speed and is written even when the effect is
        // being hidden.
        this.screenBoosterEffectImageObject.emissionRate = _velY;
    }
    /// <summary>
    /// ゲームUI
    /// </summary>
    /// <param name="_isActive"></param>
    public void ActiveGameUI(bool _isActive)
    {
        gameUI.SetActive(_isActive);
        // The in-game gold stays shown whatever _isActive is.
        this.SetActiveMoney(true);
    }
    /// <summary>
    /// 所持金を表示する
    /// </summary>
    /// <param name="_isActive"></param>
    public void SetActiveMoney(bool _isActive)
    {
        this.inGameGoldText.gameObject.SetActive(_isActive);
    }
    /// <summary>
    /// メインタイトルを表示
    /// </summary>
    public void ShowMainTitle()
    {
        inGameGoldText.gameObject.SetActive(false);
        GameManager.Instance.backgroundManager.SetBackground();

        // The game state is reset before the title is shown, as HideShop and HideStoreUI also do.
        GameManager.Instance.Clear();
        mainTitleUI.Show();
    }
    /// <summary>
    /// ショップを表示
    /// </summary>
    public void ShowShop()
    {
        // The back button is registered to close the shop through HideShop.
        BackButtonManager.Instance.AddBackButtonUI(this.shopUI.gameObject, HideShop);
        mainTitleUI.gameObject.SetActive(false);
        SetActiveMoney(true);
        shopUI.Show();
    }
    /// <summary>
    /// ショップを非表示
    /// </summary>
    public void HideShop()
    {
        GameManager.Instance.Clear();
        mainTitleUI.Show();
        shopUI.Hide();
    }
    /// <summary>
    /// ポーズメニューを表示
    /// </summary>
    public void ShowPause()
    {
        BackButtonManager.Instance.AddBackButtonUI(this.pauseUI.gameObject, HidePause);

        SoundManager.Instance.Play("UI_Animate_Noise_Glide_Appear_stereo", 1.0f);
        // The rocket is stopped while paused; HidePause turns it and the game UI back on.
        GameManager.Instance.ActiveRocket(false);
        gameUI.gameObject.SetActive(false);
        pauseUI.Show();
    }
    /// <summary>
    /// ポーズメニューを非表示
    /// </summary>
    public void HidePause()
    {
        SoundManager.Instance.Play("UI_Animate_Noise_Glide_Disappear_stereo", 1.0f);
        GameManager.Instance.ActiveRocket(true);
        gameUI.gameObject.SetActive(true);
        pauseUI.Hide();
    }
    /// <summary>
    /// コンテニューUIを表示
    /// </summary>
    public void ShowContinue()
    {
        SoundManager.Instance.Play("rocketappear_ui_menu_button_scroll_back_06", 1.0f);
        gameUI.gameObject.SetActive(false);
        continueUI.Show();
    }
    /// <summary>
    /// ゲームオーバーUI
    /// </summary>
    public void ShowResultUI()
    {
        SoundManager.Instance.Play("rocketappear_ui_menu_button_scroll_back_06", 1.0f);
        gameUI.gameObject.SetActive(false);
        resultUI.Show();
    }

    /// <summary>
    /// ストア
    /// </summary>
    public void ShowStoreUI()
    {
        BackButtonManager.Instance.AddBackButtonUI(this.storeUI.gameObject, HideStoreUI);
        mainTitleUI.gameObject.SetActive(false);
        // Unlike the shop, the store hides the in-game gold.
        SetActiveMoney(false);
        storeUI.Show();
    }
    /// <summary>
    /// ストア非表示
    /// </summary>
    public void HideStoreUI()
    {
        GameManager.Instance.Clear();
        mainTitleUI.Show();
        storeUI.Hide();
    }
    public void ShowHowTo()
    {
        tutorialUI.ShowHowTo();
    }
    public void ShowTutorial()
    {
        tutorialUI.Show();
        // The touch prompt appears with the tutorial but stays up until HideTouchToFlip is called.
        touchToFlipObject.SetActive(true);
    }
    public bool IsActiveTutorialUI()
    {
        // This checks only the panel's own active flag, not whether its parents are active.
        return tutorialUI.gameObject.activeSelf;
    }
    public void HideTouchToFlip()
    {
        touchToFlipObject.SetActive(false);
    }
    public void SetBackgroundPanel(bool _isActive)
    {
        backgroundPanel.gameObject.SetActive(_isActive);
    }
    public void ShowByeUI()
    {
        byeUI.Show();
    }
    public void HideByeUI()
    {
        byeUI.Hide();
    }
    public void ShowRateUs()
    {
        this.RateUsUI.Show();
    }
}
