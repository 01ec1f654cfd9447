using UnityEngine;

/// <summary>
/// The arrow that points at a zombie out of view; updated every frame by its ZombieItem.
/// </summary>
public class ZombieArrowManager : MonoBehaviour
{
    /// <summary>
    /// The arrow sits this far in front of the camera and this far off the centre of the view.
    /// </summary>
    private float distance = 2f;
    private float radius = 0.6f;

    /// <summary>
    /// Half the camera's field of view: a zombie within it is on screen and needs no arrow.
    /// </summary>
    private float viewAngle = 30f;

    private Transform zombieTran;
    private Transform cameraTran;

    public void Init(Transform zombieTran)
    {
        this.zombieTran = zombieTran;
        cameraTran = PlayerController.Instance.cameraTran;
    }

    public void OnUpdate(float deltaTime)
    {
        // The zombie as the camera sees it: x right, y up, z ahead.
        Vector3 dir = cameraTran.InverseTransformPoint(zombieTran.position);
        if (Vector3.Angle(Vector3.forward, dir) < viewAngle)
        {
            // On screen: parked far off, as ZombieItem.Init leaves it.
            transform.position = new Vector3(1000f, 0f, 0f);
            return;
        }
        // At the edge of the view on the zombie's side, its up turned toward the zombie.
        Vector3 screenDir = new Vector3(dir.x, dir.y, 0f).normalized;
        transform.position = cameraTran.TransformPoint(screenDir * radius + Vector3.forward * distance);
        transform.rotation = cameraTran.rotation * Quaternion.Euler(0f, 0f, -Mathf.Atan2(dir.x, dir.y) * Mathf.Rad2Deg);
    }
}
