/*
 * Shoots when R is pressed: while ammo is above zero, it spawns the bullet prefab at the barrel's
 * position and rotation and spends one round.
 */
using UnityEngine;

public class SilverPistol : MonoBehaviour
{
    public int ammo;
    public int maxAmmo;
    public GameObject bullet;
    public Transform barrel;
    public int projectileSpeed;

    void Start()
    {
        maxAmmo = 7;
        ammo = 0;
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.R))
        {
            if (ammo > 0)
            {
                OnClickShoot();
            }
        }
    }
    /// <summary>
    /// The ammo check is made in Update, not here.
    /// </summary>
    public void OnClickShoot()
    {
        Instantiate(bullet, barrel.position, barrel.rotation);
        ammo = ammo - 1;
    }
}
