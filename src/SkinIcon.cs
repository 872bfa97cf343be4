/*
 * One shop entry with its icon, price and toggle; its listed objects are hidden once the skin is
 * owned.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class SkinIcon : MonoBehaviour
{
    public Image Icon;
    public Text Price;
    public Toggle SelectToggle;

    public GameObject[] enableDisActive;
    public void SetSkinEnable()
    {
        foreach (var o in enableDisActive)
        {
            o.SetActive(false);
        }
    }
    /// <summary>
    /// 设置图标的选择状态
    /// </summary>
    public void SelectIcon()
    {
        // Turning the toggle on also runs its listeners and, in a ToggleGroup, switches the other
        // toggles off.
        SelectToggle.isOn = true;
    }
}
