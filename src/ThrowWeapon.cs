/*
 * When Die runs, it hides disableWeapon and shows otherObject. It moves weapon to this object's
 * position and activates it, and if applyForce is set and weapon has a Rigidbody, pushes it
 * forward with an impulse of 8. Any unassigned reference is skipped.
 */
using UnityEngine;

public class ThrowWeapon : MonoBehaviour
{
    public GameObject weapon;
    public GameObject otherObject;
    public GameObject disableWeapon;
    public bool applyForce;

    void Die()
    {
        if (disableWeapon)
        {
            disableWeapon.SetActive(false);
        }
        if (otherObject)
        {
            otherObject.SetActive(true);
        }
       
        if (weapon)
        {
            weapon.transform.position =  transform.position;
            weapon.SetActive(true);

            if (weapon.GetComponent<Rigidbody>() && applyForce)
            {
                weapon.GetComponent<Rigidbody>().AddForce(weapon.transform.forward * 8.0f, ForceMode.Impulse);
            }
        }
    }
}
