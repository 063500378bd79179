/*
 * Builds the shop's rocket slots from the data table and reacts when the scrolling cursor settles
 * on one. Init adds one slot per rocket id, in the table's order, with the sprite named by the
 * rocket, and hands OnCursor to the scroll; OnCursor maps the cursor's index back to that id list.
 * An owned rocket shows its stats and becomes the saved choice; a locked one only shows LOCKED.
 */
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public class ShopUI : UIScale
{
    [SerializeField]
    private MySpringScroll springScroll;
    [SerializeField]
    private GridLayoutGroup slotGrid;
    [SerializeField]
    private GameObject slotPrefab;
    [SerializeField]
    private Text rocketInfoText;

    private int[] rocketIDs;

    /// <summary>
    /// ロケットごとにスロットを作る（MySpringScroll の Start の前に）
    /// </summary>
    public void Init()
    {
        this.rocketIDs = RocketDataTable.Instance.GetIDs();
        foreach (int id in this.rocketIDs)
        {
            GameObject slot = Instantiate(this.slotPrefab);
            slot.transform.parent = this.slotGrid.transform;
            slot.GetComponent<Image>().sprite = Resources.Load<Sprite>(RocketDataTable.Instance.GetData(id).RocketName);
        }
        this.springScroll.SetCursorEvent(OnCursor);
    }

    private void OnCursor()
    {
        // MySpringScroll keeps the slot under its cursor to itself.
        int index = (int)typeof(MySpringScroll).GetField("currentIndex", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(this.springScroll);
        RocketData data = RocketDataTable.Instance.GetData(this.rocketIDs[index]);
        // Grade 0 rockets are free; grade 1 needs UniquePack and grade 2 LegendaryPack; any other
        // grade counts as locked.
        bool isOwned = data.RocketGrade == 0
            || (data.RocketGrade == 1 && UserDataManager.Instance.UniquePack)
            || (data.RocketGrade == 2 && UserDataManager.Instance.LegendaryPack);
        if (!isOwned)
        {
            this.rocketInfoText.text = "LOCKED";
            return;
        }
        this.rocketInfoText.text = string.Format("ENERGY {0} SPEED {1} WEIGHT {2}", data.RocketShopEnergy, data.RocketShopSpeed, data.RocketShopWeight);
        UserDataManager.Instance.RocketID = data.RocketID;
        UserDataManager.Instance.SaveData();
    }
}
