/*
 * Menu container whose UpdateMenu reruns UpdateChangeTarget on each replacer below it; Show and
 * Hide toggle the whole object.
 */
using UnityEngine;

public class ScreenMenu : MonoBehaviour
{
    private ScreenChangeButtonTargetReplacer[] _replacers;

    private void Awake()
    {
        // Collected once, from active children only, so replacers added or activated later are not
        // updated.
        _replacers = GetComponentsInChildren<ScreenChangeButtonTargetReplacer>();
    }

    public void UpdateMenu() 
    {
        foreach (var replacer in _replacers) {
            replacer.UpdateChangeTarget();
        }
    }

    public void Show()
    {
        gameObject.SetActive(true);
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }
}
