/*
 * Holds the player's saved progress and purchases: Awake loads every field from PlayerPrefs and
 * SaveData writes all of them back. Flags are stored as 1 or 0, and a missing key gives 0 or
 * false, except sound, which defaults to on, and RocketID, which defaults to the first id in the
 * rocket table. Gold changes and purchases save at once; other fields changed from outside are
 * kept only when something calls SaveData.
 */
using UnityEngine;

public class UserDataManager : Singleton<UserDataManager>
{
    public int Gold;
    public int UserBestScore;
    public int GamePlayCount;
    public bool IsRateUs;
    public bool IsSoundOn;
    public int RocketID;
    public bool doubleCoin;
    public bool NoAds;
    public bool UniquePack;
    public bool LegendaryPack;

    private void Awake()
    {
        this.Gold = PlayerPrefs.GetInt("Gold");
        this.UserBestScore = PlayerPrefs.GetInt("UserBestScore");
        this.GamePlayCount = PlayerPrefs.GetInt("GamePlayCount");
        this.IsRateUs = PlayerPrefs.GetInt("IsRateUs") == 1;
        this.IsSoundOn = PlayerPrefs.GetInt("IsSoundOn", 1) == 1;
        this.RocketID = PlayerPrefs.GetInt("RocketID", RocketDataTable.Instance.GetIDs()[0]);
        this.doubleCoin = PlayerPrefs.GetInt("doubleCoin") == 1;
        this.NoAds = PlayerPrefs.GetInt("NoAds") == 1;
        this.UniquePack = PlayerPrefs.GetInt("UniquePack") == 1;
        this.LegendaryPack = PlayerPrefs.GetInt("LegendaryPack") == 1;
    }

    public void SaveData()
    {
        PlayerPrefs.SetInt("Gold", this.Gold);
        PlayerPrefs.SetInt("UserBestScore", this.UserBestScore);
        PlayerPrefs.SetInt("GamePlayCount", this.GamePlayCount);
        PlayerPrefs.SetInt("IsRateUs", this.IsRateUs ? 1 : 0);
        PlayerPrefs.SetInt("IsSoundOn", this.IsSoundOn ? 1 : 0);
        PlayerPrefs.SetInt("RocketID", this.RocketID);
        PlayerPrefs.SetInt("doubleCoin", this.doubleCoin ? 1 : 0);
        PlayerPrefs.SetInt("NoAds", this.NoAds ? 1 : 0);
        PlayerPrefs.SetInt("UniquePack", this.UniquePack ? 1 : 0);
        PlayerPrefs.SetInt("LegendaryPack", this.LegendaryPack ? 1 : 0);
        // Writes to disk now instead of waiting for the application to quit.
        PlayerPrefs.Save();
    }

    public void AddGold(int _value)
    {
        this.Gold += _value;
        GUIManager.Instance.SetGold(this.Gold);
        SaveData();
    }

    public void SetDoubleCoin()
    {
        this.doubleCoin = true;
        SaveData();
    }

    public void SetUniquePack()
    {
        this.UniquePack = true;
        SaveData();
    }

    public void SetLegendaryPack()
    {
        this.LegendaryPack = true;
        SaveData();
    }

    public void SetNoAds()
    {
        this.NoAds = true;
        SaveData();
    }
}
