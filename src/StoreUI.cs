/// <summary>
/// アプリ内ストア画面（ボタンは Purchaser と GUIManager を直接呼ぶ）
/// </summary>
public class StoreUI : UIScale
{
}
