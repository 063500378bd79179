/// <summary>
/// Holds one rocket's catalog row as plain settable properties. RocketDataTable builds one per id
/// and returns the same instance on every lookup, so changing a property changes it for every later
/// caller.
/// </summary>
public class RocketData
{

    /// <summary>
    /// Parameter order matches RocketDataTable.SetData, with the ads count last; arguments are
    /// stored without any checks.
    /// </summary>
    public RocketData(int _rocketID, int _rocketGrade, string _rocketName, float _rocketEnergy, float _rocketSpeed, float _rocketWeight, string _rocketPrefabPath, float _rocketShopEnergy, float _rocketShopSpeed, float _rocketShopWeight, int _rocketAdsCount)
    {
        RocketID = _rocketID;
        RocketGrade = _rocketGrade;
        RocketName = _rocketName;
        RocketEnergy = _rocketEnergy;
        RocketSpeed = _rocketSpeed;
        RocketWeight = _rocketWeight;
        RocketPrefabPath = _rocketPrefabPath;
        RocketAdsCount = _rocketAdsCount;
        RocketShopEnergy = _rocketShopEnergy;
        RocketShopSpeed = _rocketShopSpeed;
        RocketShopWeight = _rocketShopWeight;
    }

    public int RocketID { get; set; }              //로켓ID
    public int RocketGrade { get; set; }             //로켓등급
    public string RocketName { get; set; }             //로켓이름
    /// <summary>
    /// In the table, these three base stats are the same within each grade, while the shop stats
    /// vary per rocket.
    /// </summary>
    public float RocketEnergy { get; set; }             //로켓게이지
    public float RocketSpeed { get; set; }            //로켓스피드
    public float RocketWeight { get; set; }            //로켓무게
    public string RocketPrefabPath { get; set; }             //로켓프리팹경로
    public float RocketShopEnergy { get; set; }             //상점최대게이지
    public float RocketShopSpeed { get; set; }             //상점최대속도
    public float RocketShopWeight { get; set; }             //상점최대무게
    public int RocketAdsCount { get; set; }             //광고보기 필요횟수
}
