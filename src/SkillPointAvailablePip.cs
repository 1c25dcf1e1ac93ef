/*
 * Polls once a second to show a notification object when a skill point can be bought, an ability
 * upgrade exists or a new artifact is flagged. Each check counts only when its flag is set.
 */
using UnityEngine;
using UnityEngine.UI;

public class SkillPointAvailablePip : MonoBehaviour
{
    public GameObject targetGameobject;

    public bool showForSkill;
    public bool showForAbility;
    public bool showForArtifact;

    private void OnEnable()
    {
        // The method is invoked by name, so renaming CheckForEnable stops the polling.
        InvokeRepeating("CheckForEnable", 0f, 1f);
    }

    void CheckForEnable()
    {
        if (null == targetGameobject) return;

        bool skillAvail = showForSkill ? SkillController.Instance.CanPurchaseSkillPoint() : false;
        bool abilityAvail = showForAbility ? AbilityController.HasAbilityUpgrade() : false;
        bool artifactAvail = showForArtifact ? ArtifactController.instance.hasNewArtifact : false;

        bool showNotif = skillAvail || abilityAvail || artifactAvail;

        // A disabled Player menu button hides the notification whatever the checks say.
        bool menuStateLock = UIHUDController.Instance.IsMenuDisabled(UIHUDController.MenuButtonDisabledState.Player);
        if (menuStateLock)
        {
            showNotif = false;
        }

        if (showNotif != targetGameobject.activeSelf)
        {
            targetGameobject.SetActive(showNotif);
        }
    }
}
