/*
 * Label that shows the saved money value at wake and then follows every change through the save
 * data's MoneyChange event.
 */
using UnityEngine;
using UnityEngine.UI;

public class Money : MonoBehaviour
{
    public Text text;
    private void Awake()
    {
        var save = SingleMono<GameManager>.Instance.saveData;
        OnMoneyChange(save.Money);
        save.MoneyChange += OnMoneyChange;
    }
    private void OnMoneyChange(int targetValue)
    {
        text.text = targetValue.ToString();
    }
    private void OnDestroy()
    {
        var save = SingleMono<GameManager>.Instance.saveData;
        // Unsubscribing keeps the save data from calling into a destroyed label.
        save.MoneyChange -= OnMoneyChange;
    }
}
