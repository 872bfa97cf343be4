/*
 * Shows a confirm/cancel prompt; Show adds the given callbacks and disabling the object clears
 * them, so later showings do not also fire earlier callbacks.
 */
using UnityEngine;
using UnityEngine.Events;

public class SureButton : SingleMono<SureButton>
{

    public UnityEvent Sure;
    public UnityEvent Cancle;

    public void Show(UnityAction sure = null, UnityAction cancle = null)
    {
        gameObject.SetActive(true);
        if (sure != null) Sure.AddListener(sure);
        if (cancle != null) Cancle.AddListener(cancle);
    }

    /// <summary>
    /// Clears only runtime listeners added by Show; listeners wired in the Inspector stay.
    /// </summary>
    private void OnDisable()
    {
        Sure.RemoveAllListeners();
        Cancle.RemoveAllListeners();
    }

    void Start()
    {
        gameObject.SetActive(false);
    }

    public void ClickSure()
    {
        Sure.Invoke();
    }

    public void ClickCancle()
    {
        Cancle.Invoke();
    }
}
