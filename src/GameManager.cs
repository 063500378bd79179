/*
 * Runs one rocket flight. Init clears the last run, spawns the chosen rocket from its data and
 * resets energy and score; Update then drains energy, keeps the best height as the score and
 * spawns a planet and a fuel pickup for each spawnSpacing climbed. Fuel refills and CrashPlanet
 * cuts energy. An empty tank stops the run and offers one continue; after that, the next empty
 * tank goes straight to the result screen.
 */
using System.Collections.Generic;
using UnityEngine;

public class GameManager : MonoBehaviour
{
    public static GameManager Instance;

    public BackgroundManager backgroundManager;

    [SerializeField]
    private FollowCamera followCamera = null;
    [SerializeField]
    private RocketCam rocketCam = null;
    [SerializeField]
    private GameObject planetPrefab = null;
    [SerializeField]
    private GameObject fuelPrefab = null;
    [SerializeField]
    private float spawnSpacing = 5.0f;
    [SerializeField]
    private float energyDrainPerSecond = 10.0f;

    public int SaveGold { get; private set; }

    private RocketData rocketData;
    private RocketObject rocket;
    private List<GameObject> spawnObjects = new List<GameObject>();
    private float energy;
    private int score;
    private float nextSpawnY;
    private bool isPlaying;
    private bool isContinued;

    private void Awake()
    {
        Instance = this;
    }

    private void Start()
    {
        GUIManager.Instance.InitShop();
        GUIManager.Instance.SetGold(UserDataManager.Instance.Gold);
        GUIManager.Instance.ShowMainTitle();
    }

    /// <summary>
    /// 選んだロケットでゲームを始める
    /// </summary>
    public void Init()
    {
        Clear();
        this.rocketData = RocketDataTable.Instance.GetData(UserDataManager.Instance.RocketID);
        this.rocket = Instantiate(Resources.Load<GameObject>(this.rocketData.RocketPrefabPath)).GetComponent<RocketObject>();
        this.energy = this.rocketData.RocketEnergy;
        this.followCamera.SetTarget(this.rocket.transform);
        this.rocketCam.SetRocket(this.rocket);
        this.score = 0;
        this.SaveGold = 0;
        this.nextSpawnY = this.rocket.transform.position.y + this.spawnSpacing;
        this.isContinued = false;
        this.isPlaying = true;
        GUIManager.Instance.SetScore(0);
        GUIManager.Instance.SetEnergy(this.energy, this.rocketData.RocketEnergy);
        GUIManager.Instance.SetBoosterEnergy(0);
        if (UserDataManager.Instance.GamePlayCount == 0)
        {
            GUIManager.Instance.ShowTutorial();
        }
    }

    private void Update()
    {
        // The run waits while the first game's tutorial is open.
        if (!this.isPlaying || GUIManager.Instance.IsActiveTutorialUI())
        {
            return;
        }
        // Set every frame, at a tenth of RocketSpeed: 50 climbs at 5 units a second. This also
        // brings the speed back after Continue.
        this.rocket.SetSpeed(this.rocketData.RocketSpeed / 10.0f);
        this.energy -= this.energyDrainPerSecond * Time.deltaTime;
        // The score never drops: it is the higher of the old score and the height, truncated, so
        // 12.9 scores 12 and sinking keeps it.
        this.score = (int)Mathf.Max(this.score, this.rocket.transform.position.y);
        GUIManager.Instance.SetScore(this.score);
        GUIManager.Instance.SetEnergy(this.energy, this.rocketData.RocketEnergy);

        // A loop, not an if: a frame that carries the rocket past several rows spawns each one;
        // from y 4 to 16 with nextSpawnY 5 and spacing 5 it spawns at 5, 10 and 15 and leaves
        // nextSpawnY at 20.
        while (this.rocket.transform.position.y >= this.nextSpawnY)
        {
            this.nextSpawnY += this.spawnSpacing;
            Spawn(this.planetPrefab);
            Spawn(this.fuelPrefab);
        }

        if (this.energy <= 0.0f)
        {
            // Cleared first, so later frames return early and the screen below opens only once.
            this.isPlaying = false;
            this.rocket.SetSpeed(0.0f);
            if (this.isContinued)
            {
                GUIManager.Instance.ShowResultUI();
            }
            else
            {
                GUIManager.Instance.ShowContinue();
            }
        }
    }

    // Above the top of the screen, at a random x within it.
    private void Spawn(GameObject _prefab)
    {
        // Viewport x 0 to 1 spans the screen and y 1.2 is a fifth of its height above the top; z
        // is reset because viewport z 0 maps to the camera's depth.
        Vector3 pos = Camera.main.ViewportToWorldPoint(new Vector3(Random.Range(0.0f, 1.0f), 1.2f, 0.0f));
        pos.z = 0.0f;
        this.spawnObjects.Add(Instantiate(_prefab, pos, Quaternion.identity));
    }

    public void Fuel()
    {
        // Refills to full rather than adding; earns 1 gold, or 2 with doubleCoin, counted for this
        // run and added to the saved total.
        this.energy = this.rocketData.RocketEnergy;
        int gold = UserDataManager.Instance.doubleCoin ? 2 : 1;
        this.SaveGold += gold;
        UserDataManager.Instance.AddGold(gold);
    }

    public void CrashPlanet(float _damage)
    {
        this.energy -= _damage;
        GUIManager.Instance.SetEnergy(this.energy, this.rocketData.RocketEnergy);
        GUIManager.Instance.SetDamageEffect();
    }

    public void Continue()
    {
        this.isContinued = true;
        this.energy = this.rocketData.RocketEnergy;
        this.isPlaying = true;
        GUIManager.Instance.ActiveGameUI(true);
    }

    public void ActiveRocket(bool _isActive)
    {
        this.rocket.gameObject.SetActive(_isActive);
    }

    public int GetScore()
    {
        return this.score;
    }

    /// <summary>
    /// ロケット、惑星、燃料を片付ける
    /// </summary>
    public void Clear()
    {
        this.isPlaying = false;
        if (this.rocket != null)
        {
            // RocketCam is parented to the rocket and would go with it.
            this.rocketCam.transform.parent = null;
            Destroy(this.rocket.gameObject);
        }
        foreach (GameObject spawnObject in this.spawnObjects)
        {
            if (spawnObject == null)
            {
                continue;
            }
            PlanetObject planet = spawnObject.GetComponent<PlanetObject>();
            if (planet != null)
            {
                planet.PlanetDestroy();
            }
            else
            {
                Destroy(spawnObject);
            }
        }
        this.spawnObjects.Clear();
        this.followCamera.Clear();
    }
}
