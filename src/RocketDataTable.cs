/*
 * Provides a lazily built, in-memory catalog of rocket stats keyed by rocket id. The first read of
 * Instance creates the table and fills it through LoadTable. After that, GetData, GetCount and
 * GetIDs only read the dictionary, though SetData stays public and can add or replace rows at any
 * time. Lookups of unknown ids return null rather than throwing.
 */
using System.Collections.Generic;

public class RocketDataTable
{
    private static RocketDataTable instance;

    /// <summary>
    /// Holds one row per id; a second SetData with the same id replaces the earlier row.
    /// </summary>
    private Dictionary<int, RocketData> rocketDataDic = new Dictionary<int, RocketData>();

    public static RocketDataTable Instance
    {
        get
        {
            if(instance == null)
            {
                instance = new RocketDataTable();
                // The table is filled before Instance returns for the first time, so callers never
                // see it empty.
                instance.LoadTable();
            }
            return instance;
        }
    }

    private void LoadTable()
    {
        // RocketID RocketGrade RocketName RocketEnergy RocketSpeed RocketWeight RocketPrefabPath ShopEnergy ShopSpeed ShopWeight AdsCount
        SetData(10001, 0, "RocketName/img_name_1", 100, 50, 1, "Rocket/NormalRocket1", 100, 50, 1);
        // Grade 0 rows use base stats 100, 50 and 1 and leave the ads count at its default of 0.
        SetData(10002, 0, "RocketName/img_name_2", 100, 50, 1, "Rocket/NormalRocket2", 100, 45, 1.3f);
        SetData(10003, 0, "RocketName/img_name_3", 100, 50, 1, "Rocket/NormalRocket3", 125, 55, 1.15f);
        SetData(10004, 0, "RocketName/img_name_4", 100, 50, 1, "Rocket/NormalRocket4", 75, 60, 0.8f);
        SetData(10005, 0, "RocketName/img_name_5", 100, 50, 1, "Rocket/NormalRocket5", 75, 65, 0.9f);
        SetData(10006, 0, "RocketName/img_name_6", 100, 50, 1, "Rocket/NormalRocket6", 125, 45, 1);
        SetData(10007, 0, "RocketName/img_name_7", 100, 50, 1, "Rocket/NormalRocket7", 100, 50, 1);
        SetData(10008, 0, "RocketName/img_name_8", 100, 50, 1, "Rocket/NormalRocket8", 125, 40, 0.85f);
        SetData(10009, 0, "RocketName/img_name_9", 100, 50, 1, "Rocket/NormalRocket9", 75, 50, 1);
        SetData(10010, 0, "RocketName/img_name_10", 100, 50, 1, "Rocket/NormalRocket10", 75, 70, 0.6f);
        SetData(10011, 0, "RocketName/img_name_11", 100, 50, 1, "Rocket/NormalRocket11", 125, 50, 0.99f);
        SetData(10012, 0, "RocketName/img_name_12", 100, 50, 1, "Rocket/NormalRocket12", 100, 50, 1.5f);
        SetData(10013, 0, "RocketName/img_name_1", 100, 50, 1, "Rocket/NormalRocket13", 75, 66, 1);

        // Grade 1 rows raise base energy to 105; only the first three need 5 ad views.
        SetData(10101, 1, "RocketName/img_name_13", 105, 50, 1, "Rocket/UniqueRocket1", 150, 88, 0.5f, 5);
        SetData(10102, 1, "RocketName/img_name_14", 105, 50, 1, "Rocket/UniqueRocket2", 175, 75, 0.7f, 5);
        SetData(10103, 1, "RocketName/img_name_15", 105, 50, 1, "Rocket/UniqueRocket3", 175, 97, 0.1f, 5);
        SetData(10104, 1, "RocketName/img_name_16", 105, 50, 1, "Rocket/UniqueRocket4", 200, 70, 1);
        SetData(10105, 1, "RocketName/img_name_17", 105, 50, 1, "Rocket/UniqueRocket5", 175, 79, 0.7f);

        // Grade 2 rows use base energy 110; the full table holds 21 distinct ids.
        SetData(10201, 2, "RocketName/img_name_18", 110, 50, 1, "Rocket/LegendaryRocket1", 300, 80, 2.5f);
        SetData(10202, 2, "RocketName/img_name_19", 110, 50, 1, "Rocket/LegendaryRocket2", 300, 120, 0.8f);
        SetData(10203, 2, "RocketName/img_name_20", 110, 50, 1, "Rocket/LegendaryRocket3", 300, 100, 0.9f);
    }

    /// <summary>
    /// Omitting the last argument gives an ads count of 0.
    /// </summary>
    public void SetData(int _rocketID, int _rocketGrade, string _rocketName, float _rocketEnergy, float _rocketSpeed, float _rocketWeight, string _rocketPrefabPath, float _rocketShopEnergy, float _rocketShopSpeed, float _rocketShopWeight, int _rocketAdsCount = 0)
    {
        if(rocketDataDic.ContainsKey(_rocketID))
        {
            rocketDataDic[_rocketID] = new RocketData(_rocketID, _rocketGrade, _rocketName, _rocketEnergy, _rocketSpeed, _rocketWeight, _rocketPrefabPath, _rocketShopEnergy, _rocketShopSpeed, _rocketShopWeight, _rocketAdsCount);
        }
        else
        {
            rocketDataDic.Add(_rocketID, new RocketData(_rocketID, _rocketGrade, _rocketName, _rocketEnergy, _rocketSpeed, _rocketWeight, _rocketPrefabPath, _rocketShopEnergy, _rocketShopSpeed, _rocketShopWeight, _rocketAdsCount));
        }
    }

    /// <summary>
    /// Checks ContainsKey before indexing. GetData(10202) returns the legendary row with shop speed
    /// 120, while GetData(99999) returns null.
    /// </summary>
    public RocketData GetData(int _rocketID)
    {
        if(rocketDataDic.ContainsKey(_rocketID))
        {
            return rocketDataDic[_rocketID];
        }
        else
        {
            return null;
        }
    }

    public int GetCount()
    {
        // Counts ids, not grades: 21 after LoadTable.
        return rocketDataDic.Count;
    }

    /// <summary>
    /// 로켓데이터에서 ids만 추출
    /// </summary>
    public int[] GetIDs()
    {
        // The array is sized to the current count and filled in the dictionary's enumeration
        // order, which Dictionary does not promise to match insertion order.
        int[] ids = new int[rocketDataDic.Count];
        int count = 0;
        foreach(KeyValuePair<int,RocketData> item in rocketDataDic)
        {
            ids[count++] = item.Key;
        }
        return ids;
    }
}
