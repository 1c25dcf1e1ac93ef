/*
 * Shows or hides the target object to match BossControllerNew.BossIsReady(). It refreshes whenever
 * this component is enabled, and on each OnBossReady event between Start and OnDestroy.
 */
using UnityEngine;

public class UIBossReadyIndicator : MonoBehaviour
{
    public GameObject targetGameObject;

    private void Start()
    {
        BossControllerNew.OnBossReady += UpdateView;
    }

    private void OnDestroy()
    {
        BossControllerNew.OnBossReady -= UpdateView;
    }

    private void OnEnable()
    {
        UpdateView();
    }

    public void UpdateView()
    {
        // With no target assigned, each refresh does nothing.
        if (null == targetGameObject) return;
        targetGameObject.SetActive(BossControllerNew.BossIsReady());
    }
}
