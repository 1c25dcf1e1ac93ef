/*
 * Runs a boss that shoots projectiles at the camera. A repeating timer raises OnTickEvent, whose
 * listeners can spawn a projectile that is held still at the spawn point, then launch it, then
 * clean it up. SpawnProjectile must run before ActivateProjectile, since it sets the two fields
 * that ActivateProjectile uses.
 */
using UnityEngine;
using UnityEngine.Events;
using TMPro;

public class QpidBossScript : BossScript
{
    private string qpidTimer = "QPIDTimer";
    public UnityEvent OnTickEvent;
    public Transform PositionToSpawnProjectile;
    public Transform CameraTransform;
    public GameObject ProjectileToSpawn;
    public BossInvulnerableHelper BossVulnerableInstance;
    private GameObject QPIDProjInstance;
    private ProjectileScript QPidProjScriptInstance;

    /// <summary>
    /// Implement what you do at Game Mode start/wave start, i.e.: starting timers, setting up logic...
    /// </summary>
    public void StartMainGamePlayLoop()
    {
        // Registers a repeating timer under the name in qpidTimer that calls OnTick, so each tick
        // reaches the inspector-wired OnTickEvent.
        TimerController.AddStartTimer(qpidTimer, 1f, 5f, true, OnTick);
    }

    private void OnTick()
    {
        OnTickEvent.Invoke();
    }
    public void SpawnProjectile(bool SpawnUsingPosRotation)
    {
        Quaternion dir = Quaternion.identity;
        if (SpawnUsingPosRotation)
        {
            // Faces the spawn point toward the camera, then turns it 90 degrees about its local X
            // axis; otherwise the identity rotation is used.
            dir = Quaternion.LookRotation((CameraTransform.position - PositionToSpawnProjectile.position).normalized);
            dir *= Quaternion.Euler(90, 0, 0);
        }

        // Parenting to the spawn point makes the projectile follow it until ActivateProjectile
        // detaches it.
        QPIDProjInstance = Instantiate(ProjectileToSpawn,
            PositionToSpawnProjectile.transform.position,
            dir,
            PositionToSpawnProjectile.transform);

        QPidProjScriptInstance = QPIDProjInstance.GetComponent<ProjectileScript>();

        QPidProjScriptInstance.BossInstance = this;
        QPidProjScriptInstance.MoveTowardsHelperInstance.TransformToMoveTowards = CameraTransform;
        // Movement stays off until activation, and the projectile's collision callback forwards
        // hits to BossVulnerableInstance.RegisterHit.
        QPidProjScriptInstance.MoveTowardsHelperInstance.enabled = false;
        QPidProjScriptInstance.OnCollisionEnterCallback.AddListener(BossVulnerableInstance.RegisterHit);
    }
    public void ActivateProjectile()
    {
        // Unparenting lets the projectile fly freely, and only now is its collider turned on.
        QPIDProjInstance.transform.parent = null;
        QPidProjScriptInstance.thisCollider.enabled = true;
        QPidProjScriptInstance.MoveTowardsHelperInstance.enabled = true;
    }
    public void CleanUpProjectile()
    {
        // Only the most recently spawned projectile is tracked, so this destroys at most that one.
        if (QPIDProjInstance != null)
            Destroy(QPIDProjInstance);
    }

}
